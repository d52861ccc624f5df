/*
 * Lets the user sign in through Facebook or continue to registration without it, and hands the
 * outcome to RegistrationActivity. A click on the login container opens an active Facebook session
 * with this activity as the status callback. Call reacts to session state changes: on error it
 * reports the exception and offers a retry, and once the session is open it sends a "me" request.
 * That request's result arrives in OnCompleted, which copies the user's picture URL, name, gender
 * and access token into CustomDeclaration, saves the token to clientStorage, then starts
 * registration and finishes. OnActivityResult must pass the login screen's result back to the
 * session, or Call would never learn the outcome.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Net;
using Android.Views.Animations;
using RestSharp;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using System.Net.Http.Headers;

using Microsoft.WindowsAzure.MobileServices;
using SolneNia.Droid.Classes.DataObject;
using SolneNia.Droid.Classes;

using Xamarin.Facebook;
using System.IO;



namespace SolneNia.Droid.Activities
{
    /// <summary>
    /// Uses the splash theme and is locked to portrait, like SplashActivity.
    /// </summary>
    [Activity(Theme = "@style/Theme.Splash", Label = "Welcome", ScreenOrientation=Android.Content.PM.ScreenOrientation.Portrait)]
    public class Sociallogin : Activity, Session.IStatusCallback, Request.IGraphUserCallback
    {
        #region Variable Declarations
        private string url;
        private string appId;
        private string extendedPermissions;
        #endregion

        #region Page Life Cycle
        //front page, either facebook login or consent
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Android requires this before SetContentView; it enables the title-bar spinner that
            // fbLogin_Click shows and OnCompleted hides.
            RequestWindowFeature(WindowFeatures.IndeterminateProgress);
            SetContentView(Resource.Layout.SocialLogin);
            LinearLayout clickOnSocialLogin = FindViewById<LinearLayout>(Resource.Id.socialloginContainer);
            TextView loginWithoutFb = FindViewById<TextView>(Resource.Id.txtLoginWithoutFb);
            // Html.FromHtml renders the text underlined so it reads as a link.
            loginWithoutFb.TextFormatted = Android.Text.Html.FromHtml("<u>Login without facebook</u>");
            loginWithoutFb.Click += loginWithoutFb_Click;
            TextView txtinformation = FindViewById<TextView>(Resource.Id.txtInformation);
            // Shows a one-button dialog explaining what is read from Facebook; the button only
            // dismisses it.
            txtinformation.Click += delegate
            {
                AlertDialog.Builder alert = new AlertDialog.Builder(this);
                alert.SetMessage("We ask for your basic details from Facebook e.g. Profile Pic, Name etc.\n\n\nSolneNia never posts anything on your wall without your consent.");
                alert.SetPositiveButton("Okay", (e, f) => { return; });
                var dialog = alert.Create();
                dialog.Show();
            };
            TextView txtTerms = FindViewById<TextView>(Resource.Id.txtTerms);
            txtTerms.TextFormatted = Android.Text.Html.FromHtml("By registering to the application you agree to the <u>terms</u>");
            txtTerms.Click += txtTerms_Click;

            // The whole container is the click target for Facebook login.
            clickOnSocialLogin.Click += fbLogin_Click;
        }

        protected override void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data)
        {
            base.OnActivityResult(requestCode, resultCode, data);
            try
            {
                // Passes the result of the Facebook login UI to the active session so it can
                // finish opening and then call Call.
                Session.ActiveSession.OnActivityResult(this, requestCode, (int)resultCode, data);
            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
        #region Events
        private void txtTerms_Click(object sender, EventArgs e)
        {
            // Opens the terms page in whatever app handles ActionView for this URI, normally a
            // browser.
            Android.Net.Uri uriUrl = Android.Net.Uri.Parse("http://terms-site.example/Terms.html");
            Intent launchBrowser = new Intent(Intent.ActionView, uriUrl);
            StartActivity(launchBrowser);
        }
        /// <summary>
        /// This method is called when user clicks on login without facebook button.
        /// </summary>
        private void loginWithoutFb_Click(object sender, EventArgs e)
        {
            // An empty but non-null FbToken is stored, so that key passes the all-not-null check
            // in SplashActivity.ReadUserID. Finish removes this screen from the back stack.
            StartActivity(typeof(RegistrationActivity));
            CustomDeclaration.isFirstSession = true;
            CustomDeclaration.clientStorage["FbToken"] = "";
            CustomDeclaration.clientStorage.Save();
            Finish();
        }

        /// <summary>
        /// This method is called when user clicks on button Login with facebook
        /// </summary>
        private void fbLogin_Click(object sender, EventArgs e)
        {
            // The spinner stays visible until OnCompleted receives a user.
            SetProgressBarIndeterminateVisibility(true);
            try
            {
                // The true argument allows the Facebook login UI to be shown, and passing this
                // routes every state change to Call.
                Session.OpenActiveSession(this, true, this);
            }
            catch (Exception)
            {
            }
        }
        #endregion

        /// <summary>
        /// This event is raised when the facebook session changes. On failure the error is reported and the user may retry,
        /// once the session is open the user's details are requested.
        /// </summary>
        public async void Call(Session session, SessionState state, Java.Lang.Exception exception)
        {
            // Because the method is async void, the dialog is built only after ReportBug has
            // finished. Retry reopens the session with the same callback, and cancel closes the
            // activity.
            if (exception != null)
            {
                var alert = new AlertDialog.Builder(this);
                alert.SetMessage("Facebook Login failed. Please check your internet connection & try again!");
                await CustomDeclaration.ReportBug(exception, null);
                alert.SetPositiveButton("retry", (s, ef) => { Session.OpenActiveSession(this, true, this); });
                alert.SetNegativeButton("cancel", (se, eargs) => { Finish(); });

                var dialog = alert.Create();
                dialog.Show();
            }
            // This check runs whether or not an exception was reported, so an open session still
            // requests the user's details.
            if (session.IsOpened)
            {
                // Passes this as the IGraphUserCallback, so the result arrives in OnCompleted.
                Request.NewMeRequest(session, this).ExecuteAsync();
            }
        }

        /// <summary>
        /// This event is raised, when the user's details are received from facebook
        /// </summary>
        /// <param name="user"></param>
        /// <param name="response"></param>
        public void OnCompleted(IGraphUser user, Response response)
        {
            if (user != null)
            {
                // Builds the Graph picture address from the user id, asking for a large 400 by 400
                // image.
                string profileImg = "https://graph.facebook.com/" + user.Id + "/picture?type=large&redirect=true&width=400&height=400";
                var profileUrl = new Java.Net.URL(profileImg); //url where profile image is stored.
                CustomDeclaration.fbPic = profileUrl.ToString();
                CustomDeclaration.fbName = user.Name; //name of the user.
                // The null-conditional leaves fbGender null when the profile has no gender
                // property.
                CustomDeclaration.fbGender = user.GetProperty("gender")?.ToString(); //gender of the user
                // The token is kept in memory for this run and also saved to clientStorage for
                // later launches.
                CustomDeclaration.fbToken = Session.ActiveSession.AccessToken;
                CustomDeclaration.clientStorage["FbToken"] = Session.ActiveSession.AccessToken;
                CustomDeclaration.clientStorage.Save();
                SetProgressBarIndeterminateVisibility(false);
                CustomDeclaration.isFirstSession = true;
                StartActivity(typeof(RegistrationActivity));
                Finish();
            }
            else
            {
                // A null user gets the same retry or cancel choice as a session error, but no bug
                // report.
                var alert = new AlertDialog.Builder(this);
                alert.SetMessage("Facebook Login failed. Please check your internet connection & try again!");
                alert.SetPositiveButton("retry", (s, ef) => { Session.OpenActiveSession(this, true, this); });
                alert.SetNegativeButton("cancel", (se, eargs) => { Finish(); });
                var dialog = alert.Create();
                dialog.Show();
            }
        }
    }
}
