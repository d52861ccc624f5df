// Stand-in for Koush's UrlImageViewHelper (downloads an image into an ImageView): the view shows the URL.
using Android.Widget;

namespace UrlImageViewHelper
{
    public static class ExtensionMethods
    {
        public static void SetUrlDrawable(this ImageView imageView, string url)
        {
            imageView.Image = url;
        }
    }
}
