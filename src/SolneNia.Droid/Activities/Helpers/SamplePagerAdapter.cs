/*
 * Supplies a view pager with one NearByQueriesFragment per entry of the shared
 * AllQuestionsActivity.list, passing each fragment only its page position.
 */
using Android.Support.V4.App;
using Fragment = Android.Support.V4.App.Fragment;
using FragmentManager = Android.Support.V4.App.FragmentManager;

namespace SolneNia.Droid.Activities.Helpers
{
    /// <summary>
    /// One page per question nearby (AllQuestionsActivity.list).
    /// </summary>
    public class SamplePagerAdapter : FragmentStatePagerAdapter
    {
        public SamplePagerAdapter(FragmentManager fm)
            : base(fm)
        {
        }

        public override int Count
        {
            // The page count is read from the static list on every call; a null list gives zero
            // pages instead of an exception.
            get { return AllQuestionsActivity.list == null ? 0 : AllQuestionsActivity.list.Count; }
        }

        public override Fragment GetItem(int position)
        {
            return Fragments.NearByQueriesFragment.NewInstance(position);
        }
    }
}
