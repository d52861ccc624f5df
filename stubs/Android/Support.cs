// Stand-in for the Android support library v4 (no Android runtime here): FragmentActivity, support fragments,
// fragment pager adapters and ViewPager (shows the adapter's current page).
using System;
using Android.Content;
using Android.Host;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;

namespace Android.Support.V4.App
{
    public class FragmentActivity : Android.App.Activity
    {
        public FragmentManager SupportFragmentManager => (FragmentManager)FragmentManager;
        internal override Android.App.FragmentManager NewFragmentManager() => new FragmentManager(this);
    }

    public class Fragment : Android.App.Fragment
    {
        public new FragmentActivity Activity => (FragmentActivity)base.Activity;
    }

    public class FragmentManager : Android.App.FragmentManager
    {
        internal FragmentManager(Android.App.Activity host) : base(host)
        {
        }
    }

    // Makes each page's fragment as it is shown and destroys it when it leaves.
    public abstract class FragmentStatePagerAdapter : PagerAdapter
    {
        readonly FragmentManager manager;

        protected FragmentStatePagerAdapter(FragmentManager fm)
        {
            manager = fm;
        }

        public abstract Fragment GetItem(int position);
        /// <summary>
        /// The fragment is attached at once rather than through a fragment transaction committed in
        /// FinishUpdate. DestroyItem below keeps none of the fragment's state, while the support
        /// library's adapter saves it and restores it when the page comes back.
        /// </summary>
        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var f = GetItem(position);
            f.ContainerId = container.Id;
            manager.Added.Add(f);
            f.AttachTo(manager.Host, container);
            return f;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            var f = (Fragment)@object;
            manager.Added.Remove(f);
            f.DetachFrom(container);
        }
    }
}

namespace Android.Support.V4.View
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new Java.Lang.Exception("Required method instantiateItem was not overridden");
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) => throw new Java.Lang.Exception("Required method destroyItem was not overridden");
    }

    // Shows the adapter's current page (made at the next layout pass, as on a phone).
    public class ViewPager : ViewGroup
    {
        /// <summary>
        /// Only the current page ever exists here; the support ViewPager also keeps one page on
        /// each side of it by default.
        /// </summary>
        PagerAdapter adapter;
        Java.Lang.Object page;
        int current;

        public ViewPager(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }

        public int CurrentItem { get => current; set => SetCurrentItem(value, true); }
        public event EventHandler<PageSelectedEventArgs> PageSelected;

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                DestroyPage();
                adapter = value;
                current = 0;
                if (adapter != null)
                {
                    Phone.Post(Populate);
                }
            }
        }

        public void SetCurrentItem(int item, bool smoothScroll)
        {
            if (adapter == null || adapter.Count == 0)
            {
                return;
            }
            item = Math.Clamp(item, 0, adapter.Count - 1);
            if (item == current && page != null)
            {
                return;
            }
            DestroyPage();
            current = item;
            Populate();
            PageSelected?.Invoke(this, new PageSelectedEventArgs(item));
        }

        void Populate()
        {
            if (adapter == null || page != null && current < adapter.Count)
            {
                return;
            }
            DestroyPage();
            current = Math.Clamp(current, 0, Math.Max(0, adapter.Count - 1));
            if (adapter.Count > 0)
            {
                page = adapter.InstantiateItem(this, current);
            }
        }

        void DestroyPage()
        {
            if (page != null)
            {
                var p = page;
                page = null;
                adapter.DestroyItem(this, current, p);
            }
        }

        public class PageSelectedEventArgs : EventArgs
        {
            public PageSelectedEventArgs(int position)
            {
                Position = position;
            }

            public int Position { get; }
        }
    }
}

namespace Android.Support.V4.Widget
{
    // Only the type: the app names this namespace in its usings but never makes a drawer.
    public class DrawerLayout : ViewGroup
    {
        public DrawerLayout(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }
    }
}
