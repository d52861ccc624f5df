// Stand-in for Android.Views, Android.Views.Animations/InputMethods and Android.Animation (no Android runtime
// here): views keep their state and raise their events; animations are stepped to their end on the UI loop.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Util;

namespace Android.Views
{
    public enum ViewStates
    {
        Visible = 0,
        Invisible = 4,
        Gone = 8
    }

    public enum WindowFeatures
    {
        IndeterminateProgress = 5,
        ActionBar = 8,
        ActionBarOverlay = 9
    }

    public class MotionEvent : Java.Lang.Object
    {
    }

    public class View : Java.Lang.Object
    {
        public const int NoId = -1;

        public View(Context context, IAttributeSet attrs = null)
        {
            Context = context;
        }

        protected View(IntPtr javaReference, JniHandleOwnership transfer)
        {
        }

        public Context Context { get; }
        public int Id { get; set; } = NoId;
        public ViewStates Visibility { get; set; }
        public Java.Lang.Object Tag { get; set; }
        public bool Enabled { get; set; } = true;
        public bool Focusable { get; set; } = true;
        public bool FocusableInTouchMode { get; set; }
        public bool HasTransientState { get; set; }
        public float Alpha { get; set; } = 1;
        public float Rotation { get; set; }
        public float ScaleX { get; set; } = 1;
        public float ScaleY { get; set; } = 1;
        public int ScrollX { get; private set; }
        public int ScrollY { get; private set; }
        /// <summary>
        /// Left and Top are only the margins in the layout parameters; on Android they are the
        /// view's position in its parent as found by layout.
        /// </summary>
        public int Left => (LayoutParameters as ViewGroup.MarginLayoutParams)?.LeftMargin ?? 0;
        public int Top => (LayoutParameters as ViewGroup.MarginLayoutParams)?.TopMargin ?? 0;
        /// <summary>
        /// Every view starts with match-parent by wrap-content margin parameters; an Android view
        /// has null layout parameters until they are set or it is added to a parent.
        /// </summary>
        public ViewGroup.LayoutParams LayoutParameters { get; set; } = new ViewGroup.MarginLayoutParams(-1, -2);
        public ViewGroup Parent { get; internal set; }
        /// <summary>
        /// The window token is always null here, even for a view on screen; Android returns one
        /// once the view is attached to a window.
        /// </summary>
        public IBinder WindowToken => null;
        public Android.Views.Animations.Animation Animation { get; private set; }
        // The drawable resource name set as background (shown on the screen dump for image-less views).
        public string BackgroundName { get; internal set; }

        public event EventHandler Click;
        public event EventHandler<TouchEventArgs> Touch;
        public event EventHandler<ScrollChangeEventArgs> ScrollChange;

        // A touch goes to the Touch handlers first; one that keeps Handled (the default) takes it from the click.
        internal bool TouchTaken()
        {
            var e = new TouchEventArgs(true, new MotionEvent());
            Touch?.Invoke(this, e);
            return Touch != null && e.Handled;
        }

        public virtual bool PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
            return Click != null;
        }

        public void ScrollTo(int x, int y)
        {
            int ox = ScrollX, oy = ScrollY;
            ScrollX = x;
            ScrollY = y;
            if (ox != x || oy != y)
            {
                OnScrollChanged(x, y, ox, oy);
                ScrollChange?.Invoke(this, new ScrollChangeEventArgs(x, y, ox, oy));
            }
        }

        protected internal virtual void OnScrollChanged(int l, int t, int oldl, int oldt) { }

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        public View FindViewById(int id) => id == NoId ? null : Find(v => v.Id == id);
        internal virtual View Find(Func<View, bool> match) => match(this) ? this : null;
        internal virtual IEnumerable<View> Children => Enumerable.Empty<View>();

        /// <summary>
        /// Only reports Focusable. No focus moves and visibility is not checked, unlike Android,
        /// which refuses hidden views and gives focus to the view.
        /// </summary>
        public bool RequestFocus() => Focusable;
        public void StartAnimation(Android.Views.Animations.Animation animation)
        {
            Animation = animation;
            // The animation's Duration is ignored: every animation runs over the same ten frames
            // posted to the UI loop.
            animation.Run(this);
        }

        // Shown on the phone: this view and all its parents visible.
        internal bool Shown => Visibility == ViewStates.Visible && (Parent == null || Parent.Shown);

        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e)
            {
                Handled = handled;
                Event = e;
            }

            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }

        public class ScrollChangeEventArgs : EventArgs
        {
            public ScrollChangeEventArgs(int scrollX, int scrollY, int oldScrollX, int oldScrollY)
            {
                ScrollX = scrollX;
                ScrollY = scrollY;
                OldScrollX = oldScrollX;
                OldScrollY = oldScrollY;
            }

            public int ScrollX { get; }
            public int ScrollY { get; }
            public int OldScrollX { get; }
            public int OldScrollY { get; }
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new();

        public ViewGroup(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }

        protected ViewGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        internal override IEnumerable<View> Children => children;
        public void AddView(View child) => AddView(child, -1);

        public virtual void AddView(View child, int index)
        {
            // A child that already has a parent is moved from it; Android throws
            // IllegalStateException until the child is removed from its old parent.
            child.Parent?.RemoveView(child);
            child.Parent = this;
            children.Insert(index < 0 || index > children.Count ? children.Count : index, child);
        }

        public virtual void RemoveView(View child)
        {
            if (children.Remove(child))
            {
                child.Parent = null;
            }
        }

        public virtual void RemoveAllViews()
        {
            foreach (var c in children.ToList())
            {
                RemoveView(c);
            }
        }

        /// <summary>
        /// Does nothing here, whereas Android passes the request up through the parents to stop
        /// them intercepting the touch.
        /// </summary>
        public void RequestDisallowInterceptTouchEvent(bool disallow) { }

        internal override View Find(Func<View, bool> match)
        {
            if (match(this))
            {
                return this;
            }
            foreach (var c in children.ToList())
            {
                var v = c.Find(match);
                if (v != null)
                {
                    return v;
                }
            }
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public LayoutParams(int width, int height)
            {
                Width = width;
                Height = height;
            }

            public LayoutParams(LayoutParams source) : this(source.Width, source.Height)
            {
            }

            public int Width { get; set; }
            public int Height { get; set; }
        }

        public class MarginLayoutParams : LayoutParams
        {
            public MarginLayoutParams(int width, int height) : base(width, height)
            {
            }

            public MarginLayoutParams(LayoutParams source) : base(source)
            {
                if (source is MarginLayoutParams m)
                {
                    SetMargins(m.LeftMargin, m.TopMargin, m.RightMargin, m.BottomMargin);
                }
            }

            public int LeftMargin { get; set; }
            public int TopMargin { get; set; }
            public int RightMargin { get; set; }
            public int BottomMargin { get; set; }

            public void SetMargins(int left, int top, int right, int bottom)
            {
                LeftMargin = left;
                TopMargin = top;
                RightMargin = right;
                BottomMargin = bottom;
            }
        }
    }

    // Builds views from the app's layout files (see Host/Layouts.cs).
    public class LayoutInflater : Java.Lang.Object
    {
        public LayoutInflater(Context context)
        {
            Context = context;
        }

        public Context Context { get; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);
        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        /// <summary>
        /// When the view is not attached, root is ignored; Android still uses root to give the
        /// inflated view layout parameters that match it.
        /// </summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Layouts.Inflate(Context, resource);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }
    }

    public interface IMenuItem
    {
        Java.Lang.ICharSequence TitleFormatted { get; }
    }

    public interface IMenu
    {
        IMenuItem Add(string title);
    }

    public class MenuItem : Java.Lang.Object, IMenuItem
    {
        internal MenuItem(int itemId, string title)
        {
            ItemId = itemId;
            Title = title;
        }

        public string Title { get; }
        public int ItemId { get; }
        public Java.Lang.ICharSequence TitleFormatted => new Java.Lang.String(Title);
    }

    public class Menu : Java.Lang.Object, IMenu
    {
        internal readonly List<MenuItem> Items = new();
        public IMenuItem Add(string title) => Add(0, 0, 0, title);

        public IMenuItem Add(int groupId, int itemId, int order, string title)
        {
            var item = new MenuItem(itemId, title);
            Items.Add(item);
            return item;
        }
    }

    // Steps an animation in frames (fraction 0.1 .. 1) on the UI loop, then calls done.
    static class Frames
    {
        internal const int Count = 10;

        internal static void Run(Action<float> frame, Action done, int i = 1)
        {
            Phone.Post(() =>
            {
                frame((float)i / Count);
                if (i < Count)
                {
                    Run(frame, done, i + 1);
                }
                else
                {
                    done?.Invoke();
                }
            });
        }
    }
}

namespace Android.Views.Animations
{
    public class Animation : Java.Lang.Object
    {
        public long Duration { get; set; }
        public bool FillAfter { get; set; }
        // Name of the animation resource it was loaded from (AnimationUtils).
        public string Name { get; internal set; }
        public bool HasEnded { get; private set; }
        public event EventHandler<AnimationStartEventArgs> AnimationStart;
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;

        internal void Run(View view) => Frames.Run(f =>
        {
            if (f <= 1f / Frames.Count)
            {
                AnimationStart?.Invoke(this, new AnimationStartEventArgs(this));
            }
            Apply(view, f);
        }, () =>
        {
            HasEnded = true;
            AnimationEnd?.Invoke(this, new AnimationEndEventArgs(this));
        });

        // What the view shows at a fraction of the animation (alpha animations fade the drawn view).
        internal virtual void Apply(View view, float fraction) { }

        public class AnimationStartEventArgs : EventArgs
        {
            public AnimationStartEventArgs(Animation a)
            {
                Animation = a;
            }

            public Animation Animation { get; }
        }

        public class AnimationEndEventArgs : EventArgs
        {
            public AnimationEndEventArgs(Animation a)
            {
                Animation = a;
            }

            public Animation Animation { get; }
        }
    }

    public class AlphaAnimation : Animation
    {
        readonly float from, to;

        public AlphaAnimation(float fromAlpha, float toAlpha)
        {
            from = fromAlpha;
            to = toAlpha;
        }

        // The alpha the view is drawn with (kept after the end when FillAfter is set).
        public float CurrentAlpha { get; private set; } = 1;
        internal override void Apply(View view, float fraction) => CurrentAlpha = fraction < 1 || FillAfter ? from + (to - from) * fraction : 1;
    }

    public static class AnimationUtils
    {
        /// <summary>
        /// Returns a base Animation that changes nothing and only carries the resource name;
        /// Android builds the alpha, scale or other animation that the resource describes.
        /// </summary>
        public static Animation LoadAnimation(Context context, int id) => new Animation { Name = Res.Name("Animation", id) };
    }
}

namespace Android.Views.InputMethods
{
    [Flags]
    public enum HideSoftInputFlags
    {
    }

    // No on-screen keyboard here: showing or hiding it changes nothing the screen dump shows.
    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(IBinder windowToken, HideSoftInputFlags flags) => true;
    }
}

namespace Android.Animation
{
    public abstract class Animator : Java.Lang.Object
    {
        public long Duration { get; protected set; } = 300;
        public long StartDelay { get; set; }
        public bool IsRunning { get; protected set; }
        public event EventHandler AnimationStart;
        public event EventHandler AnimationEnd;
        public abstract void Start();
        protected void RaiseStart() => AnimationStart?.Invoke(this, EventArgs.Empty);
        protected void RaiseEnd() => AnimationEnd?.Invoke(this, EventArgs.Empty);
    }

    public class ValueAnimator : Animator
    {
        internal float[] values;
        internal bool ints;

        public Java.Lang.Object AnimatedValue { get; private set; }
        public float AnimatedFraction { get; private set; }
        public event EventHandler<AnimatorUpdateEventArgs> Update;

        public static ValueAnimator OfInt(params int[] values) => new ValueAnimator { values = values.Select(v => (float)v).ToArray(), ints = true };
        public static ValueAnimator OfFloat(params float[] values) => new ValueAnimator { values = values };

        public ValueAnimator SetDuration(long duration)
        {
            Duration = duration;
            return this;
        }

        /// <summary>
        /// Duration and StartDelay are ignored, and no interpolator is used. Values follow the
        /// fraction linearly over ten posted frames, with the first set at once. Android's
        /// ValueAnimator uses an accelerate-decelerate interpolator by default.
        /// </summary>
        public override void Start()
        {
            IsRunning = true;
            RaiseStart();
            Set(0);
            Android.Views.Frames.Run(f =>
            {
                if (IsRunning)
                {
                    Set(f);
                }
            }, () =>
            {
                if (IsRunning)
                {
                    IsRunning = false;
                    RaiseEnd();
                }
            });
        }

        void Set(float fraction)
        {
            AnimatedFraction = fraction;
            var pos = fraction * (values.Length - 1);
            int i = Math.Min((int)pos, values.Length - 2);
            float v = values.Length == 1 ? values[0] : values[i] + (values[i + 1] - values[i]) * (pos - i);
            AnimatedValue = ints ? (int)Math.Round(v) : v;
            Update?.Invoke(this, new AnimatorUpdateEventArgs(this));
        }

        public class AnimatorUpdateEventArgs : EventArgs
        {
            public AnimatorUpdateEventArgs(ValueAnimator animation)
            {
                Animation = animation;
            }

            public ValueAnimator Animation { get; }
        }
    }
}
