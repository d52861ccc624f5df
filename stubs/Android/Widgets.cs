// Stand-in for Android.Widget (no Android runtime here): widgets keep their state and raise their events;
// list views and spinners ask their adapter for rows when it is set or changed (laid out on the UI loop).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Host;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;

namespace Android.Widget
{
    public class TextView : View
    {
        string text = "";

        public TextView(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }

        public TextView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs)
        {
        }

        protected TextView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public string Text
        {
            get => text;
            set
            {
                var before = text.Length;
                text = value ?? "";
                TextChanged?.Invoke(this, new TextChangedEventArgs(text, 0, before, text.Length));
            }
        }

        /// <summary>
        /// Spans are dropped here: the setter keeps only the sequence's ToString, and the getter
        /// gives plain text, where Android keeps the styling of a Spanned value.
        /// </summary>
        public Java.Lang.ICharSequence TextFormatted { get => new Java.Lang.String(text); set => Text = value?.ToString(); }
        public string Hint { get; set; }
        public string Error { get; set; }
        public float TextSize { get; set; } = 14;
        public Color TextColor { get; private set; }
        public Typeface Typeface { get; set; }
        public event EventHandler<TextChangedEventArgs> TextChanged;
        public void SetTextColor(Color color) => TextColor = color;
        /// <summary>
        /// The style argument is ignored here; Android applies it to the typeface, for example as
        /// bold or italic.
        /// </summary>
        public void SetTypeface(Typeface tf, TypefaceStyle style) => Typeface = tf;
    }

    public class EditText : TextView
    {
        public EditText(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }

        public EditText(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs)
        {
        }

        protected EditText(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public class Button : TextView
    {
        public Button(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }
    }

    public class CompoundButton : Button
    {
        bool isChecked;

        public CompoundButton(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }

        public bool Checked
        {
            get => isChecked;
            set
            {
                if (isChecked == value)
                {
                    return;
                }
                isChecked = value;
                CheckedChange?.Invoke(this, new CheckedChangeEventArgs(value));
                OnChecked();
            }
        }

        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public virtual void Toggle() => Checked = !Checked;
        internal virtual void OnChecked() { }

        public override bool PerformClick()
        {
            Toggle();
            return base.PerformClick();
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(bool isChecked)
            {
                IsChecked = isChecked;
            }

            public bool IsChecked { get; }
        }
    }

    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }
    }

    public class RadioButton : CompoundButton
    {
        public RadioButton(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }

        public override void Toggle() => Checked = true;

        internal override void OnChecked()
        {
            if (Checked && Parent is RadioGroup g)
            {
                g.Checked(this);
            }
        }
    }

    public class ImageView : View
    {
        public ImageView(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }

        // What the view shows: a drawable resource name, an image URL or "bitmap WxH".
        public string Image { get; set; }
        public void SetImageResource(int resId) => Image = Res.Name("Drawable", resId);
        public void SetImageBitmap(Bitmap bm) => Image = bm == null ? null : $"bitmap {bm.Width}x{bm.Height}";
    }

    public class ImageButton : ImageView
    {
        public ImageButton(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }
    }

    public class RatingBar : ProgressBar
    {
        float rating;

        public RatingBar(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }

        public int NumStars { get; set; } = 5;
        public float StepSize { get; set; } = 0.5f;
        public bool IsIndicator { get; set; }
        public float Rating { get => rating; set => SetRating(value, false); }
        public event EventHandler<RatingBarChangeEventArgs> RatingBarChange;

        internal void SetRating(float value, bool fromUser)
        {
            value = Math.Clamp((float)Math.Round(value / StepSize) * StepSize, 0, NumStars);
            if (value != rating)
            {
                rating = value;
                RatingBarChange?.Invoke(this, new RatingBarChangeEventArgs(this, value, fromUser));
            }
        }

        public class RatingBarChangeEventArgs : EventArgs
        {
            public RatingBarChangeEventArgs(RatingBar ratingBar, float rating, bool fromUser)
            {
                RatingBar = ratingBar;
                Rating = rating;
                FromUser = fromUser;
            }

            public RatingBar RatingBar { get; }
            public float Rating { get; }
            public bool FromUser { get; }
        }
    }

    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }
    }

    public class RadioGroup : LinearLayout
    {
        public RadioGroup(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }

        public int CheckedRadioButtonId => Children.OfType<RadioButton>().FirstOrDefault(r => r.Checked)?.Id ?? -1;
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        internal void Checked(RadioButton button)
        {
            foreach (var r in Children.OfType<RadioButton>().Where(r => r != button))
            {
                r.Checked = false;
            }
            CheckedChange?.Invoke(this, new CheckedChangeEventArgs(button.Id));
        }

        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(int checkedId)
            {
                CheckedId = checkedId;
            }

            public int CheckedId { get; }
        }
    }

    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }
        }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }

        protected FrameLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public new class LayoutParams : MarginLayoutParams
        {
            public LayoutParams(ViewGroup.LayoutParams source) : base(source)
            {
            }
        }
    }

    public class ScrollView : FrameLayout
    {
        public ScrollView(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }

        protected ScrollView(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
    }

    public interface IAdapter
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }

    public interface IListAdapter : IAdapter
    {
    }

    public interface ISpinnerAdapter : IAdapter
    {
    }

    public interface IFilterable
    {
        Filter Filter { get; }
    }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter, ISpinnerAdapter
    {
        internal event Action Changed;
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        public void NotifyDataSetChanged() => Changed?.Invoke();
    }

    public abstract class BaseAdapter<T> : BaseAdapter
    {
        public abstract T this[int position] { get; }
        public override Java.Lang.Object GetItem(int position) => Java.Lang.Object.From(this[position]);
    }

    // Rows of text: each item's ToString in the layout's TextView (or its textViewResourceId).
    public class ArrayAdapter : BaseAdapter
    {
        readonly Context context;
        readonly int resource, textViewId;
        internal readonly IList Items;

        public ArrayAdapter(Context context, int resource, IList objects) : this(context, resource, 0, objects)
        {
        }

        public ArrayAdapter(Context context, int resource, int textViewResourceId, IList objects)
        {
            this.context = context;
            this.resource = resource;
            textViewId = textViewResourceId;
            Items = objects;
        }

        public override int Count => Items.Count;
        public override Java.Lang.Object GetItem(int position) => Java.Lang.Object.From(Items[position]);
        public override long GetItemId(int position) => position;
        /// <summary>
        /// Ignored here, so drop-down rows use the same layout as the closed view; Android inflates
        /// this resource for the drop-down list.
        /// </summary>
        public void SetDropDownViewResource(int resource) { }
        public override View GetView(int position, View convertView, ViewGroup parent) => Row(resource, position, convertView);

        View Row(int res, int position, View convertView)
        {
            var row = convertView ?? (Layouts.IsFramework(res) ? new TextView(context) { Id = Android.Resource.Id.Text1 } : LayoutInflater.From(context).Inflate(res, null, false));
            // With no textViewResourceId, the first TextView found in the row is used here;
            // Android's ArrayAdapter requires the whole row to be a TextView in that case and
            // throws IllegalStateException otherwise.
            var text = textViewId != 0 ? row.FindViewById<TextView>(textViewId) : (TextView)row.Find(v => v is TextView);
            text.Text = Items[position]?.ToString();
            return row;
        }
    }

    public abstract class AdapterView : ViewGroup
    {
        public const int InvalidPosition = -1;
        bool layoutPending;
        internal IAdapter RawAdapter;
        internal readonly List<View> Rows = new();

        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public int Count => RawAdapter?.Count ?? 0;
        public int SelectedItemPosition { get; protected set; } = InvalidPosition;
        public Java.Lang.Object SelectedItem => SelectedItemPosition >= 0 && SelectedItemPosition < Count ? RawAdapter.GetItem(SelectedItemPosition) : null;
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemSelectedEventArgs> ItemSelected;
        public Java.Lang.Object GetItemAtPosition(int position) => RawAdapter?.GetItem(position);
        public virtual void SetSelection(int position) => SelectedItemPosition = position;

        internal void PerformItemClick(View row, int position) => ItemClick?.Invoke(this, new ItemClickEventArgs(this, row, position, RawAdapter.GetItemId(position)));
        internal void RaiseSelected(int position) => ItemSelected?.Invoke(this, new ItemSelectedEventArgs(this, Rows.FirstOrDefault(), position, RawAdapter.GetItemId(position)));

        internal void SetRawAdapter(IAdapter adapter)
        {
            if (RawAdapter is BaseAdapter old)
            {
                old.Changed -= Refresh;
            }
            RawAdapter = adapter;
            Rows.Clear(); // a new adapter gets no rows of the old one to reuse
            if (adapter is BaseAdapter b)
            {
                b.Changed += Refresh;
            }
            Refresh();
        }

        // Like a phone, the rows are asked for at the next layout pass on the UI loop; a row shown before comes back
        // for the same position as the adapter's convertView, unless a view in it has transient state.
        void Refresh()
        {
            if (layoutPending)
            {
                return;
            }
            layoutPending = true;
            Phone.Post(() =>
            {
                layoutPending = false;
                var old = Rows.Select(r => r.Find(v => v.HasTransientState) == null ? r : null).ToList();
                RemoveAllViews();
                Rows.Clear();
                if (RawAdapter != null)
                {
                    LayoutRows(old);
                }
            });
        }

        internal virtual void LayoutRows(List<View> old)
        {
            for (int i = 0; i < RawAdapter.Count; i++)
            {
                var row = RawAdapter.GetView(i, old.ElementAtOrDefault(i), this);
                Rows.Add(row);
                AddView(row);
            }
        }

        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id)
            {
                Parent = parent;
                View = view;
                Position = position;
                Id = id;
            }

            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }

        public class ItemSelectedEventArgs : ItemClickEventArgs
        {
            public ItemSelectedEventArgs(AdapterView parent, View view, int position, long id) : base(parent, view, position, id)
            {
            }
        }
    }

    public abstract class AdapterView<T> : AdapterView where T : IAdapter
    {
        protected AdapterView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public virtual T Adapter { get => (T)RawAdapter; set => SetRawAdapter(value); }
    }

    public abstract class AbsListView : AdapterView<IListAdapter>
    {
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Here scrolling sets SelectedItemPosition; on Android, smoothScrollToPosition only
        /// scrolls and leaves the selection as it was.
        /// </summary>
        public void SmoothScrollToPosition(int position) => SetSelection(position);
    }

    public class ListView : AbsListView
    {
        public ListView(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }
    }

    // Shows the selected item's row; selecting (first layout included) raises ItemSelected.
    public class Spinner : AdapterView<ISpinnerAdapter>
    {
        public Spinner(Context context, IAttributeSet attrs = null) : base(context, attrs)
        {
        }

        public override void SetSelection(int position)
        {
            if (position < 0 || position >= Count || position == SelectedItemPosition)
            {
                return;
            }
            SelectedItemPosition = position;
            RemoveAllViews();
            Rows.Clear();
            LayoutRows(null);
            RaiseSelected(position);
        }

        internal override void LayoutRows(List<View> old)
        {
            if (Count == 0)
            {
                SelectedItemPosition = InvalidPosition;
                return;
            }
            if (SelectedItemPosition < 0 || SelectedItemPosition >= Count)
            {
                SelectedItemPosition = 0;
                Phone.Post(() => RaiseSelected(0));
            }
            var row = RawAdapter.GetView(SelectedItemPosition, null, this);
            Rows.Add(row);
            AddView(row);
        }
    }

    // Filtering and publishing run on the UI loop, one after the other.
    public abstract class Filter : Java.Lang.Object
    {
        protected abstract FilterResults PerformFiltering(Java.Lang.ICharSequence constraint);
        protected abstract void PublishResults(Java.Lang.ICharSequence constraint, FilterResults results);
        public void InvokeFilter(string constraint) => InvokeFilter(constraint == null ? null : new Java.Lang.String(constraint));
        /// <summary>
        /// Android runs PerformFiltering on a background thread and only PublishResults on the UI
        /// thread; here both run in one posted action on the UI loop, so filtering code always sees
        /// the UI thread.
        /// </summary>
        public void InvokeFilter(Java.Lang.ICharSequence constraint) => Phone.Post(() => PublishResults(constraint, PerformFiltering(constraint)));

        public class FilterResults : Java.Lang.Object
        {
            public Java.Lang.Object Values { get; set; }
            public int Count { get; set; }
        }
    }

    public enum ToastLength
    {
        Short = 0,
        Long = 1
    }

    public class Toast : Java.Lang.Object
    {
        string text;

        // A toast needs a looper: made on a thread other than the UI thread it throws, as on a phone.
        public static Toast MakeText(Context context, string text, ToastLength duration) => Phone.OnUiThread ? new Toast { text = text }
            : throw new Java.Lang.Exception("Can't create handler inside thread that has not called Looper.prepare()");
        /// <summary>
        /// Nothing is drawn and the duration passed to MakeText is not kept; the text is only
        /// recorded in Phone.Toasts, which Android has no counterpart for.
        /// </summary>
        public void Show()
        {
            lock (Phone.Log)
            {
                Phone.Toasts.Add(text);
            }
        }
    }
}
