// Stand-in for the Android support library v4 (no Android runtime here): FragmentActivity, support fragments,
// fragment pager adapters, ViewPager (shows the adapter's current page) and DrawerLayout with its toggle.
using System;
using System.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Host;
using Android.Support.V4.View;
using Android.Support.V4.Widget;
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

        public new FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
    }

    public class FragmentTransaction : Android.App.FragmentTransaction
    {
        internal FragmentTransaction(FragmentManager manager) : base(manager)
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
        public override bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;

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

    public abstract class FragmentPagerAdapter : FragmentStatePagerAdapter
    {
        protected FragmentPagerAdapter(FragmentManager fm) : base(fm)
        {
        }
    }

    public class ActionBarDrawerToggle : Java.Lang.Object, DrawerLayout.IDrawerListener
    {
        readonly DrawerLayout drawer;

        public ActionBarDrawerToggle(Android.App.Activity activity, DrawerLayout drawerLayout, int drawerImageRes, int openDrawerContentDescRes, int closeDrawerContentDescRes)
        {
            drawer = drawerLayout;
        }

        public bool DrawerIndicatorEnabled { get; set; } = true;
        public virtual void OnDrawerOpened(Android.Views.View drawerView) { }
        public virtual void OnDrawerClosed(Android.Views.View drawerView) { }
        public virtual void OnDrawerSlide(Android.Views.View drawerView, float slideOffset) { }
        public virtual void OnDrawerStateChanged(int newState) { }
        public void SyncState() { }
        public void OnConfigurationChanged(Configuration newConfig) { }

        // The home (app icon) item opens or closes the drawer.
        public bool OnOptionsItemSelected(IMenuItem item)
        {
            if (item == null || item.ItemId != Android.Resource.Id.Home || !DrawerIndicatorEnabled)
            {
                return false;
            }
            if (drawer.IsDrawerOpen(GravityCompat.Start))
            {
                drawer.CloseDrawer(GravityCompat.Start);
            }
            else
            {
                drawer.OpenDrawer(GravityCompat.Start);
            }
            return true;
        }
    }
}

namespace Android.Support.V4.View
{
    public static class GravityCompat
    {
        public const int Start = 8388611;
        public const int End = 8388613;
    }

    public abstract class PagerAdapter : Java.Lang.Object
    {
        internal event Action Changed;
        public abstract int Count { get; }
        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object @object);
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new Java.Lang.Exception("Required method instantiateItem was not overridden");
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object) => throw new Java.Lang.Exception("Required method destroyItem was not overridden");
        public void NotifyDataSetChanged() => Changed?.Invoke();
    }

    // Shows the adapter's current page (made at the next layout pass, as on a phone).
    public class ViewPager : ViewGroup
    {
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
                if (adapter != null)
                {
                    adapter.Changed -= Populate;
                }
                adapter = value;
                current = 0;
                if (adapter != null)
                {
                    adapter.Changed += Populate;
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
    // The first child is the content, the next one the drawer.
    public class DrawerLayout : ViewGroup
    {
        IDrawerListener listener;

        public DrawerLayout(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }

        public event EventHandler<DrawerOpenedEventArgs> DrawerOpened;
        public event EventHandler<DrawerClosedEventArgs> DrawerClosed;
        internal Android.Views.View OpenDrawerView { get; private set; }
        public void SetDrawerListener(IDrawerListener l) => listener = l;
        public void AddDrawerListener(IDrawerListener l) => listener = l;
        public bool IsDrawerOpen(Android.Views.View drawer) => drawer != null && OpenDrawerView == drawer;
        public bool IsDrawerOpen(int gravity) => OpenDrawerView != null;
        public void OpenDrawer(int gravity) => OpenDrawer(GetChildAt(1));
        public void CloseDrawer(int gravity) => CloseDrawers();
        public void CloseDrawer(Android.Views.View drawer) => CloseDrawers();

        public void OpenDrawer(Android.Views.View drawer)
        {
            if (drawer == null || OpenDrawerView == drawer)
            {
                return;
            }
            OpenDrawerView = drawer;
            listener?.OnDrawerOpened(drawer);
            DrawerOpened?.Invoke(this, new DrawerOpenedEventArgs(drawer));
        }

        public void CloseDrawers()
        {
            var d = OpenDrawerView;
            if (d == null)
            {
                return;
            }
            OpenDrawerView = null;
            listener?.OnDrawerClosed(d);
            DrawerClosed?.Invoke(this, new DrawerClosedEventArgs(d));
        }

        public interface IDrawerListener
        {
            void OnDrawerClosed(Android.Views.View drawerView);
            void OnDrawerOpened(Android.Views.View drawerView);
            void OnDrawerSlide(Android.Views.View drawerView, float slideOffset);
            void OnDrawerStateChanged(int newState);
        }

        public class DrawerOpenedEventArgs : EventArgs
        {
            public DrawerOpenedEventArgs(Android.Views.View drawerView)
            {
                DrawerView = drawerView;
            }

            public Android.Views.View DrawerView { get; }
        }

        public class DrawerClosedEventArgs : EventArgs
        {
            public DrawerClosedEventArgs(Android.Views.View drawerView)
            {
                DrawerView = drawerView;
            }

            public Android.Views.View DrawerView { get; }
        }
    }
}
