/*
 * A ScrollView that reacts to its own scroll position. When scrolled back to the very top it
 * creates a Rebound spring with a listener, sets its end value to 1 and releases it. At any other
 * position it moves the image kept in its Tag upward by a sixth of the scroll distance.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Facebook.Rebound;

namespace SolneNia.Droid
{
    public class InteractiveScrollView : ScrollView
    {
        private SpringSystem _springSystem = SpringSystem.Create();

        private ImageView bgImage;

        private Spring _spring;

        protected InteractiveScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {}

        public InteractiveScrollView(Context context) : base(context, null)
        {}

        public InteractiveScrollView(Context context, IAttributeSet attrs) : base(context, attrs)
        {}

        protected override void OnScrollChanged(int l, int t, int oldl, int oldt)
        {
            try
            {
                if (t == 0)
                {
                    if (_spring == null)
                    {
                        _spring = _springSystem.CreateSpring();
                        _spring.AddListener(new SimpleSpringListener(this, "bounceontouch", "scroll"));
                        _spring.SetSpringConfig(SpringConfig.FromOrigamiTensionAndFriction(10, 4));
                        _spring.SetEndValue(1);
                        _spring.Dispose();
                        _spring = null;
                    }
                }
                else
                {
                    if (bgImage == null)
                    {
                        // The image is read from Tag once and then cached in bgImage.
                        bgImage = (ImageView) Tag;
                    }
                    // Integer division: t of 60 gives a top margin of -10, and any t below 6 gives
                    // 0.
                    var imageTopMargin = -(t/6);
                    if (bgImage != null)
                    {
                        var lp = new FrameLayout.LayoutParams(bgImage.LayoutParameters);
                        lp.TopMargin = imageTopMargin;
                        bgImage.LayoutParameters = lp;
                    }
                }
            }
            catch (System.Exception)
            {
            }
            // Errors in the effect are caught above, so the base scroll handling still runs.
            base.OnScrollChanged(l, t, oldl, oldt);
        }
    }
}
