using Android.Widget;

namespace SolneNia.Droid.Helpers
{
    // The views of a list row, kept in the row's Tag so a reused row needs no new look-ups.
    class ViewHolder : Java.Lang.Object
    {
        public TextView TextContent, TextSubContent1, TextSubContent2, TextNumberOfAnswers;
        public ImageView userImage;
    }

    /// <summary>
    /// Same idea for answer rows, adding the rating and discuss images.
    /// </summary>
    class ViewHolderAnswers : Java.Lang.Object
    {
        public TextView TextContent, TextSubContent1, TextSubContent2;
        public ImageView imageRate, discussMore, userImage;
    }

    /// <summary>
    /// Same idea for chat rows: message text, time and sender picture.
    /// </summary>
    class ViewHolderChat : Java.Lang.Object
    {
        public TextView TextContent, TextSubContent1;
        public ImageView userImage;
    }
}
