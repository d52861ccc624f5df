// Stand-in for the phone's activity manager and its person (no device here): the activity stack and its
// lifecycle, system services, and the host API that stubs/Phone and the tests drive the app through.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content;
using Android.Locations;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;

namespace Android.Host
{
    public static partial class Phone
    {
        static readonly List<Activity> stack = new();
        static readonly List<Activity> started = new(); // since the last screen, to show the screens passed on the way
        static readonly LocationManager locationManager = new();
        static int toastsShown, intentsShown, exceptionsShown, logShown;
        internal static readonly List<Dialog> Dialogs = new();
        internal static readonly List<ILocationListener> LocationListeners = new();

        public static Activity Current => stack.LastOrDefault();
        public static IReadOnlyList<Activity> Stack => stack;
        public static AlertDialog Dialog => TopDialog as AlertDialog;
        static Dialog TopDialog => Dialogs.LastOrDefault(d => d.Context == Current || !(d.Context is Activity));

        internal static Location Fix(string provider) => Settings.Latitude is double lat && Settings.Longitude is double lng
            ? new Location(provider) { Latitude = lat, Longitude = lng } : null;

        internal static Java.Lang.Object SystemService(Context context, string name) => name switch
        {
            Context.ConnectivityService => new Android.Net.ConnectivityManager(),
            Context.TelephonyService => new Android.Telephony.TelephonyManager(),
            Context.LocationService => locationManager,
            Context.InputMethodService => new Android.Views.InputMethods.InputMethodManager(),
            Context.LayoutInflaterService => new LayoutInflater(context),
            _ => null
        };

        // An intent naming an activity of the app starts it (on the loop, as Android does); any other intent is
        // for another app and is recorded.
        internal static void StartActivity(Context from, Intent intent, int requestCode)
        {
            // An intent that no app activity handles is only recorded and the call returns;
            // Android opens another app for it or, when none matches, throws
            // ActivityNotFoundException.
            if (intent.Component == null || !typeof(Activity).IsAssignableFrom(intent.Component))
            {
                lock (Log)
                {
                    Intents.Add(intent.ToString());
                }
                return;
            }
            Post(() => Launch(intent, from as Activity, requestCode));
        }

        internal static void FinishActivity(Activity a)
        {
            if (!a.IsFinishing)
            {
                a.IsFinishing = true;
                Post(() => Destroy(a));
            }
        }

        internal static void BuildMenu(Activity a)
        {
            var menu = new Menu();
            a.OptionsMenu = a.OnCreateOptionsMenu(menu) && a.OnPrepareOptionsMenu(menu) ? menu : null;
        }

        static void Launch(Intent intent, Activity caller, int requestCode)
        {
            var prev = Current;
            if ((intent.Flags & ActivityFlags.ClearTask) != 0)
            {
                foreach (var old in stack.ToList())
                {
                    old.IsFinishing = true;
                    Destroy(old);
                }
            }
            if (prev != null && prev.State == 3)
            {
                prev.State = 2;
                Guard(prev.OnPause);
            }
            // ClearTop: the activity's open instance and all above it close once the new one is up.
            int at = (intent.Flags & ActivityFlags.ClearTop) != 0 ? stack.FindLastIndex(x => x.GetType() == intent.Component) : -1;
            var cleared = at >= 0 ? stack.Skip(at).Reverse().ToList() : new List<Activity>();
            Activity a;
            try
            {
                a = (Activity)Activator.CreateInstance(intent.Component);
            }
            catch (Exception e)
            {
                // An activity that cannot be created is reported here and the previous one is
                // resumed; on Android this failure crashes the app.
                Report(e);
                if (prev != null && stack.Contains(prev))
                {
                    Resume(prev);
                }
                return;
            }
            a.Intent = intent;
            a.Caller = caller;
            a.RequestCode = requestCode;
            stack.Add(a);
            started.Add(a);
            Guard(() => a.OnCreate(null));
            if (!a.IsFinishing)
            {
                Resume(a);
                // OnPostCreate runs here after both OnStart and OnResume; Android calls it after
                // OnStart but before OnResume, so code relying on that order behaves differently
                // in this stub.
                Guard(() => a.OnPostCreate(null));
                Post(() => Guard(() => BuildMenu(a)));
            }
            foreach (var old in cleared)
            {
                old.IsFinishing = true;
                Destroy(old);
            }
            if (prev != null && prev != Current && stack.Contains(prev) && !prev.IsFinishing)
            {
                prev.State = 1;
                Guard(prev.OnStop);
                var attr = prev.GetType().GetCustomAttribute<ActivityAttribute>();
                if (attr?.NoHistory == true || (prev.Intent?.Flags & ActivityFlags.NoHistory) != 0)
                {
                    prev.IsFinishing = true;
                    Destroy(prev);
                }
            }
        }

        static void Resume(Activity a)
        {
            if (a.State == 1)
            {
                Guard(a.OnRestart);
            }
            if (a.State <= 1)
            {
                a.State = 2;
                Guard(a.OnStart);
            }
            if (a.State == 2)
            {
                a.State = 3;
                Guard(a.OnResume);
            }
        }

        static void Destroy(Activity a)
        {
            if (!stack.Contains(a))
            {
                return;
            }
            bool wasTop = a == Current;
            if (a.State == 3)
            {
                a.State = 2;
                Guard(a.OnPause);
            }
            stack.Remove(a);
            if (a.RequestCode >= 0 && a.Caller != null && stack.Contains(a.Caller))
            {
                // The caller always receives Result.Canceled with null data here, whatever the
                // finishing activity set; Android passes the result code and data given to
                // SetResult, and Canceled only when none was set.
                Guard(() => a.Caller.OnActivityResult(a.RequestCode, Result.Canceled, null));
            }
            if (wasTop && Current != null)
            {
                Resume(Current);
            }
            if (a.State == 2)
            {
                Guard(a.OnStop);
            }
            a.State = -1;
            Guard(a.OnDestroy);
            foreach (var d in Dialogs.Where(d => d.Context == a).ToList())
            {
                d.Dismiss();
            }
        }

        // ---- host API: each call runs the loop until the app is idle before it returns ----

        public static void Start(Assembly app, PhoneSettings settings) => Do(() =>
        {
            stack.Clear();
            started.Clear();
            Dialogs.Clear();
            LocationListeners.Clear();
            lock (Log)
            {
                Toasts.Clear();
                Intents.Clear();
                Log.Clear();
                Exceptions.Clear();
            }
            toastsShown = intentsShown = exceptionsShown = logShown = 0;
            pendingOps = stuckOps = 0;
            PushReceiver = null;
            Settings = settings ?? new PhoneSettings();
            Res.Use(app);
            var main = app.GetTypes().FirstOrDefault(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true)
                ?? throw new InvalidOperationException("the app has no MainLauncher activity");
            Launch(new Intent(Application.Instance, main), null, -1);
        });

        public static void Run(Action action) => Do(action);

        // The view with that id: in the open dialog first, then in the current activity (shown or not).
        public static View Find(string idName)
        {
            int id = Res.Id("Id", idName);
            return id == -1 ? null : TopDialog?.Content.FindViewById(id) ?? Current?.Content.FindViewById(id);
        }

        public static void Click(string id)
        {
            var v = Touchable<View>(id);
            Do(() =>
            {
                if (!v.TouchTaken())
                {
                    v.PerformClick();
                }
            });
        }

        public static void Type(string id, string text)
        {
            var v = Touchable<EditText>(id);
            Do(() =>
            {
                v.Error = null; // typing clears the error shown on the field, as on a phone
                v.Text = text;
            });
        }

        public static void Check(string id)
        {
            var v = Touchable<CompoundButton>(id);
            Do(() => v.PerformClick());
        }

        public static void Select(string id, int position)
        {
            var v = Touchable<View>(id);
            if (v is Spinner s && position >= 0 && position < s.Count)
            {
                Do(() => s.SetSelection(position));
            }
            else if (v is RadioGroup g && g.Children.OfType<RadioButton>().ElementAtOrDefault(position) is RadioButton r)
            {
                Do(() => r.PerformClick());
            }
            else
            {
                throw new ArgumentException($"{id} ({v.GetType().Name}) has no choice {position}");
            }
        }

        public static void Rate(string id, float rating)
        {
            var v = Touchable<RatingBar>(id);
            if (v.IsIndicator)
            {
                throw new InvalidOperationException($"{id} only shows a rating");
            }
            Do(() => v.SetRating(rating, true));
        }

        public static void Item(string listId, int row, string viewId = null)
        {
            var list = Touchable<AdapterView>(listId);
            var r = list.Rows.ElementAtOrDefault(row) ?? throw new ArgumentException($"{listId} has no row {row} ({list.Rows.Count} rows)");
            if (viewId == null)
            {
                Do(() => list.PerformItemClick(r, row));
                return;
            }
            var v = r.FindViewById(Res.Id("Id", viewId)) ?? throw new ArgumentException($"row {row} of {listId} has no view '{viewId}'");
            Check(v, viewId);
            Do(() => v.PerformClick());
        }

        public static void Page(string pagerId, int index)
        {
            var v = Touchable<ViewPager>(pagerId);
            if (v.Adapter == null || index < 0 || index >= v.Adapter.Count)
            {
                throw new ArgumentException($"{pagerId} has no page {index}");
            }
            Do(() => v.CurrentItem = index);
        }

        public static void Scroll(string id, int y)
        {
            var v = Touchable<View>(id);
            Do(() =>
            {
                v.TouchTaken();
                v.ScrollTo(v.ScrollX, y);
            });
        }

        // An options menu item by title ("home" is the action bar's app icon).
        public static void Menu(string title)
        {
            var a = Current ?? throw new InvalidOperationException("no activity is open");
            IMenuItem item = a.OptionsMenu?.Items.FirstOrDefault(i => i.Title == title)
                ?? (title == "home" ? new Menu().Add(0, Android.Resource.Id.Home, 0, "home") : throw new ArgumentException($"the menu has no item '{title}'"));
            Do(() => a.OnMenuItemSelected(0, item));
        }

        public static void DialogButton(string text)
        {
            var d = Dialog ?? throw new InvalidOperationException("no dialog is open");
            var b = d.Buttons.FirstOrDefault(x => x.Text == text);
            if (b.Text == null)
            {
                throw new ArgumentException($"the dialog has no button '{text}'");
            }
            Do(() =>
            {
                b.Handler?.Invoke(d, new DialogClickEventArgs(b.Which));
                d.Dismiss();
            });
        }

        public static void DialogItem(int index)
        {
            var d = Dialog ?? throw new InvalidOperationException("no dialog is open");
            if (d.Items == null || index < 0 || index >= d.Items.Length)
            {
                throw new ArgumentException($"the dialog has no item {index}");
            }
            Do(() =>
            {
                d.ItemsHandler?.Invoke(d, new DialogClickEventArgs(index));
                d.Dismiss();
            });
        }

        // Back: closes an open dialog, else the activity's OnBackPressed (by default it finishes).
        public static void Back() => Do(() =>
        {
            var d = TopDialog;
            if (d != null)
            {
                if (d.Cancelable)
                {
                    d.Cancel();
                }
            }
            else
            {
                Current?.OnBackPressed();
            }
        });

        public static void Location(double lat, double lng)
        {
            Settings.Latitude = lat;
            Settings.Longitude = lng;
            Do(() =>
            {
                foreach (var l in LocationListeners.ToList())
                {
                    // Every listener gets a fix from the network provider, whatever provider it
                    // registered for; Android delivers each listener fixes from its own provider.
                    l.OnLocationChanged(Fix(LocationManager.NetworkProvider));
                }
            });
        }

        public static void Push(IDictionary<string, string> message)
        {
            var receiver = PushReceiver ?? throw new InvalidOperationException("the app has not registered for push messages");
            Do(() => receiver(message));
        }

        public static void Network(bool on)
        {
            Settings.Network = on;
            // Only the setting changes and the loop runs; no connectivity-change broadcast is
            // sent, as Android would send one.
            Do(() => { });
        }

        static T Touchable<T>(string id) where T : View
        {
            var v = Find(id) ?? throw new ArgumentException($"no view '{id}' on this screen");
            var t = v as T ?? throw new ArgumentException($"{id} is a {v.GetType().Name}, not a {typeof(T).Name}");
            Check(v, id);
            return t;
        }

        static void Check(View v, string id)
        {
            if (!v.Shown)
            {
                throw new InvalidOperationException($"{id} is not shown");
            }
            // Touching a disabled view throws here, whereas a tap on a disabled view on a device
            // is simply ignored.
            if (!v.Enabled)
            {
                throw new InvalidOperationException($"{id} is disabled");
            }
            var root = v;
            while (root.Parent != null)
            {
                root = root.Parent;
            }
            if (TopDialog is Dialog d && root != d.Content)
            {
                throw new InvalidOperationException($"{id} is under the open dialog");
            }
        }

        // ---- the screen as text ----

        // The screen; with passed, first the screens of activities that opened since the last screen and are
        // no longer on top (the splash on its way to the next screen).
        public static string Screen(bool passed = false)
        {
            OnLoop(() => { });
            var sb = new StringBuilder();
            var a = Current;
            foreach (var p in passed ? started.Where(x => x != a).ToList() : new List<Activity>())
            {
                sb.AppendLine($"== {p.GetType().Name}" + (string.IsNullOrEmpty(p.Title) ? "" : $" \"{p.Title}\"") + (stack.Contains(p) ? " (covered)" : " (closed)"));
                Dump(sb, p.Content, "  ");
            }
            started.Clear();
            if (a == null)
            {
                sb.AppendLine("(no activity: the app is closed)");
            }
            else
            {
                sb.AppendLine($"== {a.GetType().Name}" + (string.IsNullOrEmpty(a.Title) ? "" : $" \"{a.Title}\"") + (a.ProgressBarShown ? " (busy)" : ""));
                Dump(sb, a.Content, "  ");
                if (a.OptionsMenu?.Items.Count > 0)
                {
                    sb.AppendLine("  menu: " + string.Join(" | ", a.OptionsMenu.Items.Select(i => i.Title)));
                }
            }
            var d = TopDialog;
            if (d != null)
            {
                sb.AppendLine("[dialog]" + (d.Title == null ? "" : $" \"{d.Title}\""));
                if (d is AlertDialog ad)
                {
                    if (ad.Message != null)
                    {
                        sb.AppendLine("  " + One(ad.Message));
                    }
                    if (ad.Items != null)
                    {
                        sb.AppendLine("  items: " + string.Join("  ", ad.Items.Select((s, i) => $"{i}) {s}")));
                    }
                    if (ad.Buttons.Count > 0)
                    {
                        sb.AppendLine("  buttons: " + string.Join(" ", ad.Buttons.OrderBy(b => -b.Which).Select(b => $"[{b.Text}]")));
                    }
                }
                Dump(sb, d.Content, "  ");
            }
            lock (Log)
            {
                foreach (var t in Toasts.Skip(toastsShown))
                {
                    sb.AppendLine("toast: " + One(t));
                }
                foreach (var i in Intents.Skip(intentsShown))
                {
                    sb.AppendLine("intent: " + One(i));
                }
                foreach (var e in Exceptions.Skip(exceptionsShown))
                {
                    sb.AppendLine("exception: " + e.Split('\n')[0].Trim());
                }
                // The log (crash reports the app sent, Android.Util.Log, timeouts); escaped exceptions are above.
                foreach (var l in Log.Skip(logShown).Where(l => !l.StartsWith("EXCEPTION ")))
                {
                    sb.AppendLine("log: " + One(l));
                }
                logShown = Log.Count;
                toastsShown = Toasts.Count;
                intentsShown = Intents.Count;
                exceptionsShown = Exceptions.Count;
            }
            return sb.ToString();
        }

        static string One(string s) => s?.Replace("\r", "").Replace("\n", "\\n");

        static void Dump(StringBuilder sb, View v, string indent)
        {
            var name = v.Id == View.NoId ? null : Res.Name("Id", v.Id);
            bool named = name != null && !char.IsDigit(name[0]) && name[0] != '-';
            if (named)
            {
                sb.Append(indent).AppendLine(name + " " + v.GetType().Name + Describe(v));
            }
            if (v is AdapterView list && !(v is Spinner))
            {
                for (int i = 0; i < list.Rows.Count; i++)
                {
                    sb.Append(indent).AppendLine($"    [{i}] " + string.Join(" | ", Texts(list.Rows[i])));
                }
                return;
            }
            if (v is Spinner)
            {
                return;
            }
            foreach (var c in v.Children)
            {
                Dump(sb, c, named ? indent + "  " : indent);
            }
        }

        static string Describe(View v)
        {
            var s = "";
            if (v is CompoundButton cb)
            {
                s += cb.Checked ? " [x]" : " [ ]";
            }
            if (v is TextView t)
            {
                s += t.Text != "" ? $" \"{One(t.Text)}\"" : t.Hint != null ? $" hint=\"{One(t.Hint)}\"" : "";
                s += t.Error != null ? $" error=\"{One(t.Error)}\"" : "";
                s += t.Typeface != null ? " font=" + t.Typeface.Name : "";
            }
            if (v is RatingBar rb)
            {
                s += $" rating={rb.Rating}";
            }
            if (v is ImageView iv && (iv.Image ?? iv.BackgroundName) != null)
            {
                s += " image=" + (iv.Image ?? iv.BackgroundName);
            }
            if (v is Spinner sp)
            {
                s += $" selected=\"{sp.SelectedItem}\" items: " + string.Join(" | ", Enumerable.Range(0, sp.Count).Select(i => sp.GetItemAtPosition(i)?.ToString()));
            }
            else if (v is AdapterView list)
            {
                s += $" rows={list.Rows.Count}";
            }
            if (v is ViewPager vp && vp.Adapter != null)
            {
                s += $" page={vp.CurrentItem}/{vp.Adapter.Count}";
            }
            s += v.ScrollY != 0 ? $" scrollY={v.ScrollY}" : "";
            s += v.Visibility != ViewStates.Visible ? $" ({v.Visibility.ToString().ToLowerInvariant()})" : "";
            return s + (v.Enabled ? "" : " (disabled)");
        }

        // The texts a row shows (check boxes as [x] / [ ]).
        static IEnumerable<string> Texts(View v)
        {
            if (v.Visibility != ViewStates.Visible)
            {
                yield break;
            }
            if (v is CompoundButton cb)
            {
                yield return (cb.Checked ? "[x] " : "[ ] ") + One(cb.Text);
            }
            else if (v is TextView t && t.Text != "")
            {
                yield return One(t.Text);
            }
            foreach (var s in v.Children.SelectMany(Texts))
            {
                yield return s;
            }
        }
    }
}
