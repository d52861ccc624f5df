/*
 * Shows the portrait introduction tour as a view pager whose adapter creates an
 * IntroductionFragment for each of its eight positions, telling each fragment only its position.
 */
using Android.App;
using Android.OS;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentManager = Android.Support.V4.App.FragmentManager;

namespace SolneNia.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class IntroductionActivity : FragmentActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Introduction);

            var viewPager = FindViewById<ViewPager>(Resource.Id.viewPagerIntro);
            viewPager.Adapter = new IntroductionPagerAdapter(SupportFragmentManager);
        }

        class IntroductionPagerAdapter : FragmentStatePagerAdapter
        {
            public IntroductionPagerAdapter(FragmentManager fm)
                : base(fm)
            {
            }

            //Pages 1 to 6 show the tour images, pages 0 and 7 the get started page
            public override int Count
            {
                get { return 8; }
            }

            public override Fragment GetItem(int position)
            {
                // The adapter keeps no pages of its own: each page is built from its position
                // alone, so the fragment decides what that page shows.
                return Fragments.IntroductionFragment.NewInstance(position);
            }
        }
    }
}
