using System;
using Android.Views;
using Android.Widget;
using Com.Facebook.Rebound;

namespace SolneNia.Droid
{
    // Moves a view with its spring: "scrollonload" scrolls the page into place, "bounceontouch" bounces the
    // header image held in the scroll view's Tag, "click" bounces the view, "saving" spins it, and
    // "clickrotate" turns it and shows or hides the panel held in its Tag.
    public class SimpleSpringListener : Java.Lang.Object, ISpringListener
    {
        View view;
        string kind;
        string type;

        public SimpleSpringListener(View view, string kind, string type)
        {
            this.view = view;
            this.kind = kind;
            this.type = type;
        }

        public void OnSpringUpdate(Spring spring)
        {
            var value = spring.CurrentValue;
            switch (kind)
            {
                case "scrollonload":
                    ((ScrollView)view).ScrollTo(0, (int)Math.Max(0, (1 - value) * 100));
                    break;
                case "bounceontouch":
                    var image = view.Tag as View;
                    if (image != null)
                        image.ScaleX = image.ScaleY = (float)(1 + (1 - value) * 0.1);
                    break;
                case "click":
                    view.ScaleX = view.ScaleY = (float)(1 - Math.Abs(value - spring.EndValue) * 0.2);
                    break;
                case "saving":
                    view.Rotation = (float)(value * 360);
                    break;
                case "clickrotate":
                    view.Rotation = (float)(value * 90);
                    var panel = view.Tag as View;
                    if (panel != null)
                        panel.Visibility = value > 0.5 ? ViewStates.Visible : ViewStates.Gone;
                    break;
            }
        }

        public void OnSpringAtRest(Spring spring)
        {
            OnSpringUpdate(spring);
        }

        public void OnSpringActivate(Spring spring)
        {
        }

        public void OnSpringEndStateChange(Spring spring)
        {
        }
    }
}
