/*
 * Builds ValueAnimators that run UI transitions without starting them, so the caller must call
 * Start. FadeButton runs for 1000 ms and lowers the button's alpha from its value at creation by
 * value/1000 × 0.5: with start 0, end 1000 and initial alpha 1, the alpha ends at 0.5.
 * FloatingHeaderLayout runs for 500 ms and expects values on a 0 to 10000 scale. It grows the top
 * container from half of finalHeight to all of it: with finalHeight 400, a value of 0 gives 200
 * and 10000 gives 200 + 200 = 400. It fades the headers in and the text out, shifts the button's
 * top margin by the missing height, and shrinks the text margins linearly to zero.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Animation;

using SolneNia.Droid.Activities;


namespace SolneNia.Droid.Classes
{
    public static class AnimationHelper
    {
        public static ValueAnimator FadeButton(int start,int end,ImageButton btn)
        {
            // Alpha is read once here, so the fade is relative to the button's alpha when the
            // animator was built, not when it starts.
            var inVal = btn.Alpha;
            var animator = ValueAnimator.OfInt(start,end);           
            animator.SetDuration(1000);
            animator.Update += (object sender, ValueAnimator.AnimatorUpdateEventArgs e) => {                
                var value = (int)animator.AnimatedValue;                
                btn.Alpha = inVal - (value / 1000f * 0.5f);                
            };
            return animator;
        }
        public static ValueAnimator FloatingHeaderLayout(int start, int end, RelativeLayout topcontainer, LinearLayout HeaderContainerTop, LinearLayout HeaderContainerBottom, ImageButton btnFrame, int finalHeight, int finalMrgin, TextView textContentNow,int textTopMargin,int textLeftMargin)
        {
            var animator = ValueAnimator.OfInt(start, end);
            animator.SetDuration(500);
            animator.Update += (object sender, ValueAnimator.AnimatorUpdateEventArgs e) =>
            {
                var value = (int)animator.AnimatedValue;

                ViewGroup.LayoutParams paramT = topcontainer.LayoutParameters;
                // Integer division, so the height moves in whole pixels. The button margin below
                // uses the same height, which keeps the two in step.
                paramT.Height = finalHeight / 2 + (finalHeight * value / 20000);                
                topcontainer.LayoutParameters = paramT;
                var animationUnit = value / 10000f;
                HeaderContainerTop.Alpha = animationUnit;
                HeaderContainerBottom.Alpha = animationUnit;
                textContentNow.Alpha = 1 - animationUnit;
                var btnFrameParams = new RelativeLayout.LayoutParams(btnFrame.LayoutParameters);
                // Offsets the button by the height still missing, so it reaches finalMrgin when
                // the container is full height.
                btnFrameParams.TopMargin = finalMrgin - (finalHeight - paramT.Height);
                btnFrameParams.LeftMargin = btnFrame.Left;                
                btnFrame.LayoutParameters = btnFrameParams;
                var textcmt = new RelativeLayout.LayoutParams(textContentNow.LayoutParameters);
                textcmt.TopMargin = (int)((1-(value/10000d))*textTopMargin);
                textcmt.LeftMargin = (int)((1 - (value / 10000d)) * textLeftMargin);
                textContentNow.LayoutParameters = textcmt;
            };
            return animator;
        }
    }
}
