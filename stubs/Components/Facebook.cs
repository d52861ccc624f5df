// Stand-in for the Facebook SDK's sign-in (no Facebook here): signs in the Facebook account in the phone's
// settings; with none, or offline, the sign-in fails. Answers come after the caller's current step.
using System.Threading;
using Android.App;
using Android.Content;
using Android.Host;

namespace Xamarin.Facebook
{
    public enum SessionState
    {
        Opening,
        Opened,
        ClosedLoginFailed
    }

    public class Session
    {
        internal FacebookAccount Account;

        public interface IStatusCallback
        {
            void Call(Session session, SessionState state, Java.Lang.Exception exception);
        }

        public static Session ActiveSession { get; set; }
        public SessionState State { get; private set; } = SessionState.Opening;
        public bool IsOpened => State == SessionState.Opened;
        public string AccessToken { get; private set; }

        /// <summary>
        /// allowLoginUI is ignored and no login screen is shown; the result depends only on the
        /// phone settings.
        /// </summary>
        public static Session OpenActiveSession(Activity activity, bool allowLoginUI, IStatusCallback callback)
        {
            var session = ActiveSession = new Session();
            var account = Phone.Settings.Facebook;
            var error = account == null ? new Java.Lang.Exception("No Facebook account on this phone")
                : !Phone.Settings.Network ? new Java.Lang.Exception("Network is unreachable") : null;
            if (error == null)
            {
                session.Account = account;
                // The token is made up locally from the account id and random hex, not issued by
                // Facebook.
                session.AccessToken = "fb-" + account.Id + "-" + System.Guid.NewGuid().ToString("N").Substring(0, 12);
            }
            Components.UiLoop.Later(() =>
            {
                session.State = error == null ? SessionState.Opened : SessionState.ClosedLoginFailed;
                callback.Call(session, session.State, error);
            });
            return session;
        }

        /// <summary>
        /// Returns true without reading the result; the SDK would pass it on to the pending login.
        /// </summary>
        public bool OnActivityResult(Activity activity, int requestCode, int resultCode, Intent data) => true;
    }

    public interface IGraphUser
    {
        string Id { get; }
        string Name { get; }
        object GetProperty(string name);
    }

    public class Response
    {
    }

    public class Request
    {
        Session session;
        IGraphUserCallback callback;

        public interface IGraphUserCallback
        {
            void OnCompleted(IGraphUser user, Response response);
        }

        public static Request NewMeRequest(Session session, IGraphUserCallback callback) => new Request { session = session, callback = callback };

        public void ExecuteAsync()
        {
            var user = session.IsOpened && Phone.Settings.Network ? new GraphUser(session.Account) : null;
            Components.UiLoop.Later(() => callback.OnCompleted(user, new Response()));
        }

        class GraphUser : IGraphUser
        {
            readonly FacebookAccount account;

            public GraphUser(FacebookAccount account)
            {
                this.account = account;
            }

            public string Id => account.Id;
            public string Name => account.Name;
            public object GetProperty(string name) => name == "gender" ? account.Gender : name == "name" ? account.Name : name == "id" ? account.Id : null;
        }
    }
}

namespace Components
{
    static class UiLoop
    {
        // Runs the action on the caller's UI loop after its current step (inline when there is no loop).
        public static void Later(System.Action action, SynchronizationContext loop = null)
        {
            loop = loop ?? SynchronizationContext.Current;
            if (loop != null)
                loop.Post(_ => action(), null);
            else
                action();
        }
    }
}
