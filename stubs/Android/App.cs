// Stand-in for Android.App, Android.Content(.PM/.Res) and Android.OS (no Android runtime here): activities,
// fragments, dialogs, intents and bundles; the activity stack and UI loop behind them live in Host/.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Host;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Android
{
    public class Resource
    {
        public class Color
        {
            public const int Transparent = 17170445;
        }

        public class Id
        {
            public const int Home = 16908332;
            public const int Content = 16908290;
            public const int Text1 = 16908308;
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public string Theme { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions)
        {
            Actions = actions;
        }

        public string[] Actions { get; }
        public string[] Categories { get; set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class PermissionAttribute : Attribute
    {
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public class UsesPermissionAttribute : Attribute
    {
        public UsesPermissionAttribute()
        {
        }

        public string Name { get; set; }
    }

    public enum Result
    {
        Canceled = 0
    }

    public class Application : Context
    {
        public static Application Instance { get; } = new Application();
        public static System.Threading.SynchronizationContext SynchronizationContext => Phone.MainContext;
    }

    public class Service : Context
    {
    }

    public abstract class IntentService : Service
    {
        protected IntentService()
        {
        }
    }

    public class ActionBar : Java.Lang.Object
    {
        public string Title { get; set; }
        public void SetIcon(int resId) { }
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable d) { }
        public void SetStackedBackgroundDrawable(Android.Graphics.Drawables.Drawable d) { }
    }

    public class Activity : Context
    {
        internal readonly FrameLayout Content;
        internal Menu OptionsMenu;
        internal int State; // 0 created, 1 stopped, 2 started (paused), 3 resumed, -1 destroyed
        internal Activity Caller;
        internal int RequestCode = -1;
        FragmentManager fragments;

        public Activity()
        {
            Content = new FrameLayout(this) { Id = Android.Resource.Id.Content };
            Title = GetType().GetCustomAttributes(typeof(ActivityAttribute), true).Cast<ActivityAttribute>().FirstOrDefault()?.Label;
        }

        public Intent Intent { get; set; }
        public bool IsFinishing { get; internal set; }
        public bool ProgressBarShown { get; private set; }
        public ActionBar ActionBar { get; } = new ActionBar();
        public string Title { get => ActionBar.Title; set => ActionBar.Title = value; }
        public LayoutInflater LayoutInflater => new LayoutInflater(this);
        public FragmentManager FragmentManager => fragments ??= NewFragmentManager();
        internal virtual FragmentManager NewFragmentManager() => new FragmentManager(this);

        protected internal virtual void OnCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected internal virtual void OnStart() { }
        protected internal virtual void OnRestart() { }
        protected internal virtual void OnResume() { }
        protected internal virtual void OnPause() { }
        protected internal virtual void OnStop() { }
        protected internal virtual void OnDestroy() { }
        protected internal virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnBackPressed() => Finish();
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnPrepareOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual bool OnMenuItemSelected(int featureId, IMenuItem item) => OnOptionsItemSelected(item);
        public virtual void SetContentView(int layoutResID)
        {
            Content.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, Content, true);
        }

        public T FindViewById<T>(int id) where T : View => Content.FindViewById<T>(id);
        public virtual void Finish() => Phone.FinishActivity(this);
        public void StartActivityForResult(Intent intent, int requestCode) => Phone.StartActivity(this, intent, requestCode);

        public void RunOnUiThread(Action action) => Phone.RunOnUiThread(action);
        /// <summary>
        /// This stub returns true and changes nothing, whereas Android applies the feature to the
        /// window and requires the call before content is added.
        /// </summary>
        public bool RequestWindowFeature(WindowFeatures featureId) => true;
        /// <summary>
        /// The stub only records the flag in ProgressBarShown and draws nothing, unlike Android,
        /// which shows or hides the title bar spinner.
        /// </summary>
        public void SetProgressBarIndeterminateVisibility(bool visible) => ProgressBarShown = visible;
    }

    public class Dialog : Java.Lang.Object
    {
        internal readonly FrameLayout Content;

        public Dialog(Context context)
        {
            Context = context;
            Content = new FrameLayout(context);
        }

        public Context Context { get; }
        public string Title { get; private set; }
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;
        public event EventHandler DismissEvent;
        public void SetTitle(string title) => Title = title;
        public virtual void Show()
        {
            if (IsShowing)
            {
                return;
            }
            IsShowing = true;
            Phone.Dialogs.Add(this);
        }

        public void Dismiss()
        {
            if (!IsShowing)
            {
                return;
            }
            IsShowing = false;
            Phone.Dialogs.Remove(this);
            DismissEvent?.Invoke(this, EventArgs.Empty);
        }

        public void Cancel() => Dismiss();
    }

    public class AlertDialog : Dialog
    {
        public string Message { get; private set; }
        public string[] Items { get; private set; }
        internal EventHandler<DialogClickEventArgs> ItemsHandler;
        internal readonly List<(string Text, int Which, EventHandler<DialogClickEventArgs> Handler)> Buttons = new();

        protected AlertDialog(Context context) : base(context)
        {
        }

        public class Builder
        {
            readonly AlertDialog dialog;

            public Builder(Context context)
            {
                dialog = new AlertDialog(context);
            }

            public Builder SetTitle(string title) => Do(() => dialog.SetTitle(title));
            public Builder SetMessage(string message) => Do(() => dialog.Message = message);
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, -1, handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, -2, handler);
            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) => Do(() =>
            {
                dialog.Items = items;
                dialog.ItemsHandler = handler;
            });

            /// <summary>
            /// This stub hands back the same dialog object on every call, whereas Android's Builder
            /// creates a new dialog each time.
            /// </summary>
            public AlertDialog Create() => dialog;

            public AlertDialog Show()
            {
                dialog.Show();
                return dialog;
            }

            Builder Button(string text, int which, EventHandler<DialogClickEventArgs> handler) => Do(() =>
            {
                dialog.Buttons.RemoveAll(b => b.Which == which);
                dialog.Buttons.Add((text, which, handler));
            });

            Builder Do(Action a)
            {
                a();
                return this;
            }
        }
    }

    public class Fragment : Java.Lang.Object
    {
        internal int ContainerId;
        internal string FragmentTag;
        public Activity Activity { get; internal set; }
        public View View { get; internal set; }
        public void StartActivity(Intent intent) => Activity.StartActivity(intent);
        public virtual void OnAttach(Activity activity) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }

        // Runs the fragment up to resumed and puts its view into the container (as the fragment manager does).
        internal void AttachTo(Activity activity, ViewGroup container)
        {
            Activity = activity;
            OnAttach(activity);
            OnCreate(null);
            View = OnCreateView(activity.LayoutInflater, container, null);
            if (View != null)
            {
                OnViewCreated(View, null);
                container?.AddView(View);
            }
            OnActivityCreated(null);
            OnStart();
            OnResume();
        }

        internal void DetachFrom(ViewGroup container)
        {
            OnPause();
            OnStop();
            if (View != null)
            {
                container?.RemoveView(View);
                OnDestroyView();
            }
            OnDestroy();
            OnDetach();
            View = null;
            Activity = null;
        }
    }

    public class FragmentManager : Java.Lang.Object
    {
        internal readonly Activity Host;
        internal readonly List<Fragment> Added = new();

        internal FragmentManager(Activity host)
        {
            Host = host;
        }

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<Action> ops = new();

        internal FragmentTransaction(FragmentManager manager)
        {
            this.manager = manager;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Op(() =>
        {
            fragment.ContainerId = containerViewId;
            fragment.FragmentTag = tag;
            manager.Added.Add(fragment);
            fragment.AttachTo(manager.Host, manager.Host.FindViewById<ViewGroup>(containerViewId));
        });

        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            Op(() =>
            {
                foreach (var old in manager.Added.Where(f => f.ContainerId == containerViewId).ToList())
                {
                    RemoveNow(old);
                }
            });
            return Add(containerViewId, fragment, tag);
        }
        public int Commit()
        {
            // Like Android, the operations run later on the UI loop, but this stub always returns
            // 0, whereas Android returns a negative number unless the transaction was added to the
            // back stack.
            Phone.Post(() => ops.ForEach(o => o()));
            return 0;
        }

        void RemoveNow(Fragment fragment)
        {
            if (manager.Added.Remove(fragment))
            {
                fragment.DetachFrom(manager.Host.FindViewById<ViewGroup>(fragment.ContainerId));
            }
        }

        FragmentTransaction Op(Action a)
        {
            ops.Add(a);
            return this;
        }
    }
}

namespace Android.Content
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BroadcastReceiverAttribute : Attribute
    {
        public string Permission { get; set; }
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which)
        {
            Which = which;
        }

        public int Which { get; }
    }

    [Flags]
    public enum ActivityFlags
    {
        ClearTask = 0x8000,
        NewTask = 0x10000000,
        ClearTop = 0x4000000,
        NoHistory = 0x40000000
    }

    public abstract class Context : Java.Lang.Object
    {
        public const string ConnectivityService = "connectivity";
        public const string TelephonyService = "phone";
        public const string LocationService = "location";
        public const string InputMethodService = "input_method";
        public const string LayoutInflaterService = "layout_inflater";

        public virtual Context ApplicationContext => Android.App.Application.Instance;
        public Resources Resources => Resources.System;
        public AssetManager Assets { get; } = new AssetManager();
        public Java.Lang.Object GetSystemService(string name) => Phone.SystemService(this, name);
        public virtual void StartActivity(Intent intent) => Phone.StartActivity(this, intent, -1);
        public void StartActivity(Type type) => StartActivity(new Intent(this, type));
        public TypedArray ObtainStyledAttributes(IAttributeSet set, int[] attrs) => new TypedArray(set, attrs);
    }

    public abstract class BroadcastReceiver : Java.Lang.Object
    {
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraEmail = "android.intent.extra.EMAIL";
        public const string ExtraIntent = "android.intent.extra.INTENT";
        public const string ExtraTitle = "android.intent.extra.TITLE";

        public Intent()
        {
        }

        public Intent(string action)
        {
            Action = action;
        }

        public Intent(string action, Android.Net.Uri uri) : this(action)
        {
            Data = uri;
        }

        public Intent(Context packageContext, System.Type type)
        {
            // The context argument is ignored here; Android uses it to name the package of the
            // component.
            Component = type;
        }

        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public string Package { get; set; }
        public ActivityFlags Flags { get; set; }
        public System.Type Component { get; set; }
        public Bundle Extras { get; private set; }

        public Intent SetType(string type) => Do(() => Type = type);
        public Intent SetPackage(string package) => Do(() => Package = package);
        public Intent SetData(Android.Net.Uri data) => Do(() => Data = data);
        public Intent AddFlags(ActivityFlags flags) => Do(() => Flags |= flags);
        public Intent PutExtra(string name, string value) => Put(name, value);
        public Intent PutExtra(string name, string[] value) => Put(name, value);
        public Intent PutExtra(string name, Java.Lang.ICharSequence value) => Put(name, value);
        public Intent PutExtra(string name, Intent value) => Put(name, value);
        public static Intent CreateChooser(Intent target, string title) => new Intent(ActionChooser).PutExtra(ExtraIntent, target).PutExtra(ExtraTitle, title);

        // One line saying what was asked of another app (the phone records it).
        public override string ToString()
        {
            var s = Component != null ? Component.Name : Action;
            s += Data != null ? " " + Data : "";
            s += Type != null ? " type=" + Type : "";
            s += Package != null ? " package=" + Package : "";
            foreach (var key in Extras?.KeySet() ?? new List<string>())
            {
                var v = Extras.Map[key];
                s += " " + key.Replace("android.intent.extra.", "") + "=" + (v is string[] a ? "[" + string.Join(", ", a) + "]" : v is Intent i ? "{" + i + "}" : v);
            }
            return s;
        }

        Intent Put(string name, object value) => Do(() => (Extras ??= new Bundle()).Map[name] = value);

        Intent Do(Action a)
        {
            a();
            return this;
        }
    }
}

namespace Android.Content.PM
{
    public enum ScreenOrientation
    {
        Portrait = 1
    }
}

namespace Android.Content.Res
{
    public class Resources : Java.Lang.Object
    {
        public static Resources System { get; } = new Resources();
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
    }

    public class AssetManager : Java.Lang.Object
    {
    }

    // Styled attributes read from a layout element: the styleable's attribute ids are named through the app's
    // Resource.Attribute class and looked up among the element's attributes by that name.
    public class TypedArray : Java.Lang.Object
    {
        readonly IAttributeSet set;
        readonly int[] attrs;

        public TypedArray(IAttributeSet set, int[] attrs)
        {
            this.set = set;
            this.attrs = attrs;
        }

        public string GetString(int index) => set == null ? null : set.GetAttributeValue(null, Android.Host.Res.Name("Attribute", attrs[index]));
        public void Recycle() { }
    }
}

namespace Android.OS
{
    public interface IBinder
    {
    }

    public class Bundle : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Map = new();

        public Bundle()
        {
        }
        public ICollection<string> KeySet() => Map.Keys.ToList();
        public string GetString(string key) => Map.GetValueOrDefault(key) is object v && (v is string || v is Java.Lang.ICharSequence) ? v.ToString() : null;
    }
}
