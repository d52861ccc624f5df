using Android.Widget;

namespace SolneNia.Droid.Activities.Helpers
{
    // The views of a deal row, kept in the row's Tag.
    class ViewHolderDeals : Java.Lang.Object
    {
        /// <summary>
        /// Derives from Java.Lang.Object because View.Tag holds only Java objects.
        /// </summary>
        public TextView dealsitemTextBusinessName, dealsItemTextValue, dealsItemTextDealName, dealsItemTextExpiryDate;
        public TextView dealsItemMinPurchaseValue, dealsItemPointsRequired;
        public ImageView dealItemLogo;
    }
}
