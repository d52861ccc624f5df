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
            public const int White = 17170443;
            public const int Black = 17170444;
        }

        public class Id
        {
            public const int Home = 16908332;
            public const int Content = 16908290;
            public const int Text1 = 16908308;
        }

        public class Layout
        {
            public const int SimpleListItem1 = 17367043;
            public const int SimpleSpinnerItem = 17367048;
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
        public string Icon { get; set; }
        public string Name { get; set; }
        public bool Exported { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ServiceAttribute : Attribute
    {
        public string Name { get; set; }
        public bool Exported { get; set; }
        public string Permission { get; set; }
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

        public UsesPermissionAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
    }

    public enum Result
    {
        Canceled = 0,
        FirstUser = 1,
        Ok = -1
    }

    public class Application : Context
    {
        public static Application Instance { get; } = new Application();
    }

    public class Service : Context
    {
        public virtual void OnCreate()
        {
        }

    }

    public abstract class IntentService : Service
    {
        protected IntentService()
        {
        }

        protected IntentService(string name)
        {
        }

        protected virtual void OnHandleIntent(Intent intent)
        {
        }
    }

    public class ActionBar : Java.Lang.Object
    {
        public string Title { get; set; }
        public void SetIcon(int resId) { }
        public void SetBackgroundDrawable(Android.Graphics.Drawables.Drawable d) { }
        public void SetStackedBackgroundDrawable(Android.Graphics.Drawables.Drawable d) { }
        public void SetDisplayHomeAsUpEnabled(bool on) { }
        public void SetHomeButtonEnabled(bool on) { }
    }

    public class Activity : Context
    {
        internal readonly FrameLayout Content;
        internal Menu OptionsMenu;
        internal int State; // 0 created, 1 stopped, 2 started (paused), 3 resumed, -1 destroyed
        internal Activity Caller;
        internal int RequestCode = -1;
        internal Result ResultCode = Result.Canceled;
        internal Intent ResultData;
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
        public MenuInflater MenuInflater => new MenuInflater(this);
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
        public virtual void OnConfigurationChanged(Configuration newConfig) { }

        public virtual void SetContentView(int layoutResID)
        {
            Content.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, Content, true);
        }

        public virtual void SetContentView(View view)
        {
            Content.RemoveAllViews();
            Content.AddView(view);
        }

        public T FindViewById<T>(int id) where T : View => Content.FindViewById<T>(id);
        public View FindViewById(int id) => Content.FindViewById(id);
        public virtual void Finish() => Phone.FinishActivity(this);
        public void StartActivityForResult(Type type, int requestCode) => StartActivityForResult(new Intent(this, type), requestCode);
        public void StartActivityForResult(Intent intent, int requestCode) => Phone.StartActivity(this, intent, requestCode);
        public void SetResult(Result resultCode) => ResultCode = resultCode;

        public void SetResult(Result resultCode, Intent data)
        {
            ResultCode = resultCode;
            ResultData = data;
        }

        public void RunOnUiThread(Action action) => Phone.RunOnUiThread(action);
        public bool RequestWindowFeature(WindowFeatures featureId) => true;
        public void SetProgressBarIndeterminateVisibility(bool visible) => ProgressBarShown = visible;
        public void InvalidateOptionsMenu() => Phone.Post(() => Phone.BuildMenu(this));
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
        public void SetCancelable(bool flag) => Cancelable = flag;
        public void SetContentView(int layoutResID) => new LayoutInflater(Context).Inflate(layoutResID, Content, true);
        public void SetContentView(View view) => Content.AddView(view);
        public T FindViewById<T>(int id) where T : View => Content.FindViewById<T>(id);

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
        public IEnumerable<string> ButtonTexts => Buttons.Select(b => b.Text);
        internal EventHandler<DialogClickEventArgs> ItemsHandler;
        internal readonly List<(string Text, int Which, EventHandler<DialogClickEventArgs> Handler)> Buttons = new();

        protected AlertDialog(Context context) : base(context)
        {
        }

        public void SetMessage(string message) => Message = message;

        public class Builder
        {
            readonly AlertDialog dialog;

            public Builder(Context context)
            {
                dialog = new AlertDialog(context);
            }

            public Builder SetTitle(string title) => Do(() => dialog.SetTitle(title));
            public Builder SetMessage(string message) => Do(() => dialog.Message = message);
            public Builder SetIcon(int iconId) => this;
            public Builder SetCancelable(bool cancelable) => Do(() => dialog.SetCancelable(cancelable));
            public Builder SetView(View view) => Do(() => dialog.Content.AddView(view));
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, -1, handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, -2, handler);
            public Builder SetNeutralButton(string text, EventHandler<DialogClickEventArgs> handler) => Button(text, -3, handler);

            public Builder SetItems(string[] items, EventHandler<DialogClickEventArgs> handler) => Do(() =>
            {
                dialog.Items = items;
                dialog.ItemsHandler = handler;
            });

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
        public Bundle Arguments { get; set; }
        public View View { get; internal set; }
        public Resources Resources => Activity.Resources;
        public FragmentManager FragmentManager => Activity?.FragmentManager;
        public void StartActivity(Intent intent) => Activity.StartActivity(intent);
        public void StartActivity(Type type) => Activity.StartActivity(type);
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
        public bool ExecutePendingTransactions() => Phone.RunPending();
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        readonly FragmentManager manager;
        readonly List<Action> ops = new();

        internal FragmentTransaction(FragmentManager manager)
        {
            this.manager = manager;
        }

        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Add(containerViewId, fragment, null);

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

        public FragmentTransaction Remove(Fragment fragment) => Op(() => RemoveNow(fragment));
        public FragmentTransaction AddToBackStack(string name) => this;

        public int Commit()
        {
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
        public string Name { get; set; }
        public string Permission { get; set; }
        public bool Enabled { get; set; }
        public bool Exported { get; set; }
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
        SingleTop = 0x20000000,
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
        public virtual void OnReceive(Context context, Intent intent)
        {
        }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionSendto = "android.intent.action.SENDTO";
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
        public Intent PutExtra(string name, int value) => Put(name, value);
        public Intent PutExtra(string name, bool value) => Put(name, value);
        public Intent PutExtra(string name, string[] value) => Put(name, value);
        public Intent PutExtra(string name, Java.Lang.ICharSequence value) => Put(name, value);
        public Intent PutExtra(string name, Bundle value) => Put(name, value);
        public Intent PutExtra(string name, Intent value) => Put(name, value);
        public Intent PutExtras(Bundle extras) => Do(() => (Extras ??= new Bundle()).PutAll(extras));
        public string GetStringExtra(string name) => Extras?.GetString(name);
        public int GetIntExtra(string name, int defaultValue) => Extras == null ? defaultValue : Extras.GetInt(name, defaultValue);
        public bool GetBooleanExtra(string name, bool defaultValue) => Extras == null ? defaultValue : Extras.GetBoolean(name, defaultValue);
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
        Unspecified = -1,
        Landscape = 0,
        Portrait = 1,
        User = 2,
        Behind = 3,
        Sensor = 4,
        Nosensor = 5
    }
}

namespace Android.Content.Res
{
    public class Configuration : Java.Lang.Object
    {
    }

    public class Resources : Java.Lang.Object
    {
        public static Resources System { get; } = new Resources();
        public DisplayMetrics DisplayMetrics { get; } = new DisplayMetrics();
        public Configuration Configuration { get; } = new Configuration();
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

        public Bundle(Bundle b)
        {
            PutAll(b);
        }

        public bool ContainsKey(string key) => Map.ContainsKey(key);
        public ICollection<string> KeySet() => Map.Keys.ToList();
        public void PutAll(Bundle b) { foreach (var kv in b.Map) Map[kv.Key] = kv.Value; }
        public void PutString(string key, string value) => Map[key] = value;
        public void PutInt(string key, int value) => Map[key] = value;
        public void PutBoolean(string key, bool value) => Map[key] = value;
        public Java.Lang.Object Get(string key) => Java.Lang.Object.From(Map.GetValueOrDefault(key));
        public string GetString(string key) => Map.GetValueOrDefault(key) is object v && (v is string || v is Java.Lang.ICharSequence) ? v.ToString() : null;
        public string GetString(string key, string defaultValue) => GetString(key) ?? defaultValue;
        public int GetInt(string key, int defaultValue = 0) => Map.GetValueOrDefault(key) is int i ? i : defaultValue;
        public bool GetBoolean(string key, bool defaultValue = false) => Map.GetValueOrDefault(key) is bool b ? b : defaultValue;
    }

    // Posts work to the phone's one UI loop.
    public class Handler : Java.Lang.Object
    {
        public bool Post(Action action)
        {
            Phone.Post(action);
            return true;
        }

        public bool PostDelayed(Action action, long delayMillis) => Post(action);
    }
}
