/*
 * Serves as the launcher screen and decides where the user goes next. It starts BugSense crash
 * reporting, animates the logo and checks the network. When offline, it offers Wi-Fi settings and
 * goes no further. Otherwise it reads the cached location, registers for GCM push, and routes the
 * user. A cached user id that needs no social registration goes straight to LandingPageActivity.
 * Any other case looks the device id up in the Azure user table, caches a match, and opens
 * Sociallogin or LandingPageActivity. The first network failure is retried silently; later
 * failures, and any other error, show a retry dialog. Only the non-network errors are reported to
 * BugSense.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Net;
using Android.Telephony;
using Android.Views.Animations;
using Microsoft.WindowsAzure.MobileServices;

using SolneNia.Droid.Classes;
using SolneNia.Droid.Classes.DataObject;
using Gcm.Client;
using ByteSmith.WindowsAzure.Messaging;


namespace SolneNia.Droid.Activities
{
    /// <summary>
    /// MainLauncher makes this the entry point, and NoHistory keeps it off the back stack, so Back
    /// from the next screen does not return here.
    /// </summary>
    [Activity(Theme = "@style/Theme.Splash", MainLauncher = true, NoHistory = true, ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class SplashActivity : Activity
    {
        /// <summary>
        /// The table handle is taken from the shared MobileService client when the activity is
        /// constructed.
        /// </summary>
        private IMobileServiceTable<UserItem> userTable = CustomDeclaration.MobileService.GetTable<UserItem>();
        /// <summary>
        /// Counts silent retries after a WebException. It is raised once and never reset, so only
        /// the first network failure retries without a dialog.
        /// </summary>
        private int trialCounter = 0;
        protected override void OnCreate(Bundle bundle)
        {
            try
            {
                BugSense.BugSenseHandler.Instance.InitAndStartSession(new BugSense.Model.ExceptionManager(), this.ApplicationContext, "YOUR_BUGSENSE_API_KEY");
                base.OnCreate(bundle);

                SetContentView(Resource.Layout.Splash);
                ConnectivityManager connectivityManager = (ConnectivityManager)GetSystemService(Context.ConnectivityService);
                Animation rampAnimation = AnimationUtils.LoadAnimation(this, Resource.Animation.SplashRotate);

                //We use the ImageView from the layout and call StartAnimation() 
                ImageView logo = FindViewById<ImageView>(Resource.Id.SplashImageView);
                // Starts the logo animation only if the layout contains the view.
                if (logo != null)
                {
                    logo.StartAnimation(rampAnimation);
                }
                NetworkInfo activeConnection = connectivityManager.ActiveNetworkInfo;
                // A null ActiveNetworkInfo means there is no network at all, and a non-null one
                // may still be disconnected.
                if (activeConnection == null || !activeConnection.IsConnected)
                {
                    var alert = new AlertDialog.Builder(this);
                    alert.SetMessage("Your are not connected to internet. You need to connect to internet before proceeding.");
                    // Retry opens Wi-Fi settings and cancel only closes the dialog, leaving the
                    // splash screen on display.
                    alert.SetPositiveButton("retry", (s, e) => { this.StartActivityForResult(new Intent(Android.Provider.Settings.ActionWifiSettings),0); });
                    alert.SetNegativeButton("cancel", (s, e) => { return; });
                    var dialog = alert.Create();
                    dialog.Show();
                    // Stops before location, GCM registration and navigation, so none of them run
                    // while offline.
                    return;
                }
                // Null when storage is empty, has no Location value, or the read throws.
                CustomDeclaration.CurrentLocation = ReadLocation();
                RegisterWithGCM();
                OpenScreensAfterSplash();
            }
            catch (Exception)
            {
            }
        }

        private void OpenScreensAfterSplash()
        {
            try
            {
                // Sets LoggedInUseId only when all four cached keys are present. Otherwise the id
                // stays as it was and the else branch below falls back to the device lookup.
                ReadUserID();
            }
            catch (KeyNotFoundException)
            {
                OpenRegistrationIfDeviceNotRegistered();
                return;
            }

            if (!String.IsNullOrEmpty(CustomDeclaration.LoggedInUseId))
            {

                // A cached user who still needs social registration goes through the device
                // lookup, which sends that user to Sociallogin.
                if (CustomDeclaration.SocialregistrationNeeded())
                {
                    OpenRegistrationIfDeviceNotRegistered();
                    return;
                }
                else
                {
                        StartActivity(typeof(LandingPageActivity));
                        Finish();

                }
            }
            else
            {
                OpenRegistrationIfDeviceNotRegistered();
                return;
            }
        }
        /// <summary>
        /// Finds the user registered on this device and opens the matching screen. It also caches
        /// that user's id and base location for the next launch through ReadUserID.
        /// </summary>
        private async void OpenRegistrationIfDeviceNotRegistered()
        {
            Exception objEx = null;
            BugSense.Core.Model.LimitedCrashExtraDataList extras = null;
            
            try
            {
                //Find the user based on unique id
                TelephonyManager mTelephonyManager = (TelephonyManager)GetSystemService(Context.TelephonyService);
                // Stores the telephony device id before the query, because SaveUserID persists
                // CustomDeclaration.DeviceUniqueId as DeviceKey.
                String uniqueID = mTelephonyManager.DeviceId;
                CustomDeclaration.DeviceUniqueId = uniqueID;
                // The filter is applied by the mobile service. If several users share the device
                // id, the first one returned is used.
                List<UserItem> currentUser = await userTable.Where(x => x.DeviceUniqueId == uniqueID).ToListAsync();

                var user = currentUser.FirstOrDefault();
                if (user != null)
                {
                    CustomDeclaration.LoggedInUseId = user.id;
                    CustomDeclaration.UserBaseLocation = user.BaseLocation;
                    CustomDeclaration.LoggendInUser = user;
                    // Writes UserID, BaseLocation and DeviceKey but not FbToken, which Sociallogin
                    // stores.
                    this.SaveUserID(user);
                    //If any user had registered from this device, open main page else open registration page
                    if (CustomDeclaration.SocialregistrationNeeded())
                    {
                        StartActivity(typeof(Sociallogin));
                        Finish();
                    }
                    else
                    {
                            StartActivity(typeof(LandingPageActivity));
                            Finish();
                    }
                }
                else
                {
                    // No user is registered with this device id, so the new user starts at
                    // Sociallogin.
                    StartActivity(typeof(Sociallogin));
                    Finish();
                }
            }
            catch (System.Net.WebException ex)
            {
                // The first network failure reruns the whole routing, with trialCounter going from
                // 0 to 1. A second failure, and any failure after that, shows the dialog instead.
                if (trialCounter == 0)
                {
                    trialCounter++;
                    OpenScreensAfterSplash();
                }
                else
                {
                    var alert = new AlertDialog.Builder(this);
                    alert.SetMessage("Please check your internet connection & try again");
                    alert.SetPositiveButton("retry", (s, e) => { OpenScreensAfterSplash(); });
                    alert.SetNegativeButton("cancel", (s, e) => { Finish(); });
                    var dialog = alert.Create();
                    dialog.Show();
                }
            }
            catch (Exception e)
            {
                // Only this branch sets objEx, so network failures are never passed to ReportBug.
                objEx = e;
                var alert = new AlertDialog.Builder(this);
                alert.SetMessage("Something went wrong while signing you in. Please try again");
                alert.SetPositiveButton("retry", (s, ev) => { OpenScreensAfterSplash(); });
                alert.SetNegativeButton("cancel", (s, ev) => { Finish(); });
                alert.Create().Show();
            }
            finally
            {
                // Runs after the dialog is shown. extras is never assigned, so the report always
                // gets null extra data.
                if (objEx != null)
                {
                    await CustomDeclaration.ReportBug(objEx, extras);
                }
            }
        }

        /// <summary>
        /// Copies UserID, BaseLocation, DeviceKey and FbToken into CustomDeclaration only when none
        /// of them is null. A partial set leaves every one of them unchanged.
        /// </summary>
        private void ReadUserID()
        {
            try
            {
                // Empty storage skips the key reads entirely.
                if (CustomDeclaration.clientStorage.Count > 0)
                {
                    Object uid = CustomDeclaration.clientStorage["UserID"];
                    Object baseLoc = CustomDeclaration.clientStorage["BaseLocation"];
                    Object deviceKey = CustomDeclaration.clientStorage["DeviceKey"];
                    Object fbToken = CustomDeclaration.clientStorage["FbToken"];

                    if (uid != null && baseLoc != null && deviceKey != null && fbToken != null)
                    {
                        CustomDeclaration.LoggedInUseId = uid.ToString();
                        CustomDeclaration.UserBaseLocation = baseLoc.ToString();
                        CustomDeclaration.DeviceUniqueId = deviceKey.ToString();
                        CustomDeclaration.fbToken = fbToken.ToString();
                    }
                }


            }
            catch (Exception)
            {

            }
        }
        /// <summary>
        /// Returns the stored Location as a string, or null when storage is empty, the value is
        /// null, or a read throws.
        /// </summary>
        private String ReadLocation()
        {
            try
            {
                if (CustomDeclaration.clientStorage.Count > 0)
                {
                    if (CustomDeclaration.clientStorage["Location"] != null)
                    {
                        return CustomDeclaration.clientStorage["Location"].ToString();
                    }
                }

                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Must run after DeviceUniqueId is set, because it saves that value as DeviceKey. Save
        /// persists all three keys together.
        /// </summary>
        private void SaveUserID(UserItem user)
        {
            CustomDeclaration.clientStorage["DeviceKey"] = CustomDeclaration.DeviceUniqueId;
            CustomDeclaration.clientStorage["UserID"] = user.id;
            CustomDeclaration.clientStorage["BaseLocation"] = user.BaseLocation;
            CustomDeclaration.clientStorage.Save();


        }


        /// <summary>
        /// Checks device support and the manifest setup, then registers with the sender id. Any
        /// exception is caught, so navigation continues even if push registration fails.
        /// </summary>
        private void RegisterWithGCM()
        {
            try
            {
                GcmClient.CheckDevice(this);
                GcmClient.CheckManifest(this);
                GcmClient.Register(this, new string[] {"YOUR_GCM_SENDER_ID"});
            }
            catch (Exception)
            {

            }
        }

        
    }
}
