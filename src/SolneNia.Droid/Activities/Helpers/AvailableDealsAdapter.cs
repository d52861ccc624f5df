/*
 * Feeds a list view with available deals, one row per CouponHeaderItem in the public deals list.
 * GetView reuses a recycled row when its Tag holds a ViewHolderDeals, otherwise inflates the
 * layout, caches its child views and attaches the confirm button's click handler once. Each bind
 * stamps the row's position on that button, so a tap picks the matching deal, stores it in
 * CustomDeclaration.SelectedDeal and opens ConfirmDealActivity, which reads it from there.
 */
using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Util;
using Android.Views.Animations;
using SolneNia.Droid.Classes;
using SolneNia.Droid.Classes.DataObject;

namespace SolneNia.Droid.Activities.Helpers
{
    class AvailableDealsAdapter: BaseAdapter<CouponHeaderItem>
    {
        Activity activity;
        int layoutResourceId;

        /// <summary>
        /// Add and Clear change this list and notify the view.
        /// </summary>
        public List<CouponHeaderItem> deals = new List<CouponHeaderItem>();

        public AvailableDealsAdapter(Activity activity, int layoutResourceId)
        {
            this.activity = activity;
            this.layoutResourceId = layoutResourceId;
        }

        public override CouponHeaderItem this[int position]
        {
            get { return deals[position]; }
        }
        public override int Count
        {
            // A null list counts as zero rows.
            get { return deals != null ? deals.Count : 0; }
        }        
        public void Add(CouponHeaderItem item)
        {
            deals.Add(item);
            NotifyDataSetChanged();
        }
        

        public override long GetItemId(int position)
        {
            return position;
        }
        
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            CouponHeaderItem currentItem = this[position];

            ViewHolderDeals holder = null;

            if (row != null)
            {
                holder = row.Tag as ViewHolderDeals;
            }

            // Runs for a new row or a recycled view without a holder; only here is the layout
            // inflated and the click handler added, so a reused row never gets a second handler.
            if (holder == null)
            {
                holder = new ViewHolderDeals();
                LayoutInflater inflater = activity.LayoutInflater;
                row = inflater.Inflate(layoutResourceId, parent, false);
                holder.dealsitemTextBusinessName = row.FindViewById<TextView>(Resource.Id.deals_item_textBusinessName);
                holder.dealsItemTextValue = row.FindViewById<TextView>(Resource.Id.deals_item_textValue);
                holder.dealsItemTextDealName = row.FindViewById<TextView>(Resource.Id.deals_item_textDealName);
                // The terms link and the description are hidden in list rows; ConfirmDealActivity
                // shows both.
                row.FindViewById<TextView>(Resource.Id.deals_item_tandC).Visibility = Android.Views.ViewStates.Gone;
                holder.dealsItemTextExpiryDate = row.FindViewById<TextView>(Resource.Id.deals_item_textExpiryDate);
                holder.dealItemLogo = row.FindViewById<ImageView>(Resource.Id.deals_item_Logo);
                holder.dealsItemMinPurchaseValue = row.FindViewById<TextView>(Resource.Id.deals_item_MinPurchaseValue);
                holder.dealsItemPointsRequired = row.FindViewById<TextView>(Resource.Id.deals_item_PointsRequired);
                row.FindViewById<TextView>(Resource.Id.deals_item_textDealsDesc).Visibility = Android.Views.ViewStates.Gone;

                row.Tag = holder;

                var dealsItemButtonConfirmDeal = row.FindViewById<Button>(Resource.Id.deals_item_ButtonConfirmDeal);
                // A focusable child in a list row would take focus and clicks from the row, so the
                // button is made non-focusable.
                dealsItemButtonConfirmDeal.Focusable = false;
                dealsItemButtonConfirmDeal.FocusableInTouchMode = false;
                dealsItemButtonConfirmDeal.Click += delegate(object sender, EventArgs args)
                {                        
                    
                    // The position is read from the button's Tag when it is tapped, because the
                    // row may have been rebound to another item since it was built.
                    CustomDeclaration.SelectedDeal = deals[(int)((Button)sender).Tag];

                    Intent confirmDeal = new Intent(activity, typeof(ConfirmDealActivity));
                    activity.StartActivity(confirmDeal);
                };
            }

            // Set on every bind, including reused rows: a row rebound from position 2 to 9 now
            // selects deals[9].
            row.FindViewById<Button>(Resource.Id.deals_item_ButtonConfirmDeal).Tag = position;

            holder.dealsItemPointsRequired.Text = "Points Required : " + currentItem.PointsRequired.ToString();
            holder.dealsItemMinPurchaseValue.Text = "At a minimum purchase of Rs. " + currentItem.MinPurchaseValue.ToString();
            holder.dealsitemTextBusinessName.Text = currentItem.ForBusiness.BusinessName;

            // Same rule as the confirm screen: Value 15 shows "15% off" for percentage deals, else
            // "Rs. 15".
            if (currentItem.Type.ToLower() == "percentage")
            {
                holder.dealsItemTextValue.Text = currentItem.Value + "% off";
            }
            else
            {
                holder.dealsItemTextValue.Text = "Rs. " + currentItem.Value;
            }

            holder.dealsItemTextDealName.Text = currentItem.Name;
            holder.dealsItemTextExpiryDate.Text = "Valid upto: " + currentItem.ValidTo.ToShortDateString();

            // The logo loads only when a path is present; otherwise the image view is left as it
            // is.
            if (!String.IsNullOrEmpty(currentItem.ForBusiness.LogoPath))
            {
                UrlImageViewHelper.ExtensionMethods.SetUrlDrawable(holder.dealItemLogo,
                    currentItem.ForBusiness.LogoPath);
            }

            return row;
        }

        public void Clear()
        {
            deals.Clear();
            NotifyDataSetChanged();
        }
    }
}
