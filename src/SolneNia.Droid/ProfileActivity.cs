/*
 * Shows a user profile screen. OnCreate picks which user to show: the shared SelectedUser, or, if
 * none is set, the logged-in user's record fetched from the mobile service table. It then fills
 * the labels and picture, and shows or hides the owner-only controls. Spring animations drive the
 * initial scroll and the edit button's click feedback. The edit button opens RegistrationActivity
 * and closes this screen.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SolneNia.Droid.Classes;
using SolneNia.Droid.Classes.DataObject;
using Com.Facebook.Rebound;
using Microsoft.WindowsAzure.MobileServices;
using Android.Graphics.Drawables;
using UrlImageViewHelper;
using Android.Content.PM;
using SolneNia.Droid.Activities.Helpers;

namespace SolneNia.Droid
{
    [Activity(Label = "Profile", ScreenOrientation= ScreenOrientation.Portrait)]
    public class ProfileActivity : Activity
    {

        /// <summary>
        /// Typed table from the shared mobile service client. OnCreate queries it only when no user
        /// was selected beforehand.
        /// </summary>
        IMobileServiceTable<UserItem> userTable =
            CustomDeclaration.MobileService.GetTable<UserItem>();
      
        InteractiveScrollView scrollView1;

        SpringSystem _springSystem;
        Spring _springClickEditProfile;
        Spring _springInitialScrollUp;

        /// <summary>
        /// Tension and friction settings shared by the initial scroll spring.
        /// </summary>
        SpringConfig SPRING_CONFIG = SpringConfig.FromOrigamiTensionAndFriction(40, 20);

        /// <summary>
        /// The method is async void, so the Android lifecycle continues while the user query is
        /// awaited. The views stay as laid out until the result arrives.
        /// </summary>
        protected async override void OnCreate(Bundle bundle)
        {
            Exception ex = null; BugSense.Core.Model.LimitedCrashExtraDataList errData = null;
            base.OnCreate(bundle);
            // Window features must be requested before SetContentView, which runs later inside the
            // try block.
            RequestWindowFeature(WindowFeatures.IndeterminateProgress);
            RequestWindowFeature(WindowFeatures.ActionBarOverlay);

            ActionBar.SetIcon(Android.Resource.Color.Transparent);
            // Android reads this as AARRGGBB, and the alpha byte 00 makes the action bar fully
            // transparent.
            ActionBar.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#000000ff")));
            ActionBar.SetStackedBackgroundDrawable(new ColorDrawable(Color.ParseColor("#000000ff")));
            try
            {
                SetContentView(Resource.Layout.UserProfile);

                //SET UP CONTROLS ON SCREEN
                UserItem SelectedUser = null;
                var profileName = this.FindViewById<TextView>(Resource.Id.textView1);
                var profileGender = this.FindViewById<TextView>(Resource.Id.textView2);
                var profileLocation = this.FindViewById<TextView>(Resource.Id.textView4);
                var profileAge = this.FindViewById<TextView>(Resource.Id.textView6);
                var profilePoints = this.FindViewById<TextView>(Resource.Id.leftValue);
                var profileTicketCount = this.FindViewById<TextView>(Resource.Id.ticketCount);
                var ticketContainer = this.FindViewById<RelativeLayout>(Resource.Id.ticketContainer);
                var queriesCount = this.FindViewById<TextView>(Resource.Id.statValue1);
                var answersCount = this.FindViewById<TextView>(Resource.Id.statValue2);
                var profileLastActive = this.FindViewById<TextView>(Resource.Id.profileLastActive);
                var profilePicture = this.FindViewById<ImageView>(Resource.Id.profilePicture);

                var profileEditButton = FindViewById<ImageButton>(Resource.Id.profileEditButton);
                profileEditButton.Click += editProfileButton_Click;

                //ANIMATIONS
                _springSystem = SpringSystem.Create();
                
                scrollView1 = this.FindViewById<InteractiveScrollView>(Resource.Id.scrollView1);
                
                // Attaches the picture as the scroll view's tag, so code that holds only the
                // scroll view can reach it.
                scrollView1.Tag = profilePicture;
                _springSystem = SpringSystem.Create();
                _springInitialScrollUp = _springSystem.CreateSpring();
                _springInitialScrollUp.AddListener(new SimpleSpringListener(scrollView1, "scrollonload", "scroll"));
                _springInitialScrollUp.SetSpringConfig(SPRING_CONFIG);
                // Setting the end value to 1 starts the spring moving from its current value,
                // which the scroll listener follows.
                _springInitialScrollUp.SetEndValue(1);
                _springInitialScrollUp.Dispose();
                
                _springClickEditProfile = _springSystem.CreateSpring();
                _springClickEditProfile.AddListener(new SimpleSpringListener(profileEditButton, "click", "image"));

                // With no preselected user, the logged-in user's row is loaded by id. The progress
                // spinner is visible only while the query runs.
                if (CustomDeclaration.SelectedUser == null)
                {
                    SetProgressBarIndeterminateVisibility(true);
                    var users = await userTable.Where(x => x.id == CustomDeclaration.LoggedInUseId).ToListAsync();
                    SetProgressBarIndeterminateVisibility(false);
                    // FirstOrDefault gives null when no row matches, and then every field is left
                    // unset.
                    SelectedUser = users.FirstOrDefault();
                }
                else
                {
                    SelectedUser = CustomDeclaration.SelectedUser;
                }
                
                if (SelectedUser != null)
                {
                    // The owner sees the edit button and ticket count but not "Last Active".
                    // Anyone else sees the reverse.
                    if (SelectedUser.id != CustomDeclaration.LoggedInUseId)
                    {
                        profileEditButton.Visibility = Android.Views.ViewStates.Gone;
                        ticketContainer.Visibility = Android.Views.ViewStates.Gone;
                    }
                    else
                    {
                        profileLastActive.Visibility = Android.Views.ViewStates.Gone;
                    }


                    profileName.Text = SelectedUser.UserName;

                    // Equals is an exact, case-sensitive match, so any value other than "Male"
                    // shows "F".
                    if (SelectedUser.Gender.Equals("Male"))
                    {
                        profileGender.Text = "M";
                    }
                    else
                    {
                        profileGender.Text = "F";
                    }
                    profileAge.Text = SelectedUser.Age.ToString();
                    profileLocation.Text = SelectedUser.BaseLocation;
                    profilePoints.Text = SelectedUser.Points.ToString();
                    queriesCount.Text = SelectedUser.NumberOfQueries.ToString();
                    answersCount.Text = SelectedUser.NumberOfAnswers.ToString();

                    // If either operand is null, the subtraction yields null and its ToString is
                    // empty, so the label falls back to Points. For example, Points 120 and
                    // PointsCashed 20 show "100", while Points 120 with PointsCashed null shows
                    // "120".
                    int? ticketPoints = SelectedUser.Points - SelectedUser.PointsCashed;
                    var s = ticketPoints.ToString();
                    profileTicketCount.Text = string.IsNullOrEmpty(s) ? SelectedUser.Points.ToString() : s;
                    // A user with no recorded activity time has the label hidden, even when
                    // viewing another user.
                    if (SelectedUser.LastActiveTime != null)
                    {
                        profileLastActive.Text = "Last Active: " + SelectedUser.LastActiveTime.Value.Convert();
                    }
                    else
                    {
                        profileLastActive.Visibility = Android.Views.ViewStates.Gone;
                    }

                    // The picture loads from its URL only when one is set, so blank values keep
                    // the layout's default image.
                    if (!string.IsNullOrWhiteSpace(SelectedUser.ImageUri))
                    {
                        profilePicture.SetUrlDrawable(SelectedUser.ImageUri);
                    }
                }
            }
            catch (System.Net.WebException)
            {
                // Network failures show a dialog and return early, so they are never passed to the
                // bug reporter.
                var builder = new AlertDialog.Builder(this);
                builder.SetMessage("Please check your internet connection");
                builder.SetPositiveButton("OK", (s, ef) => { return; });
                Dialog dialog = builder.Create();
                dialog.Show();
                return;
            }
            catch (Exception e)
            {
                // Other exceptions are kept here and reported after the try block, so the report
                // is awaited outside the catch.
                ex = e;
            }

            if (ex != null)
            {
                await CustomDeclaration.ReportBug(ex, errData);
            }
        }

        void editProfileButton_Click(object sender, EventArgs e)
        {
            // A softer config than the scroll spring. Moving from 1 back to 0 plays the button's
            // click animation through its listener.
            _springClickEditProfile.SetSpringConfig(SpringConfig.FromOrigamiTensionAndFriction(10, 4));
            _springClickEditProfile.SetCurrentValue(1);
            _springClickEditProfile.SetEndValue(0);
            StartActivity(typeof (RegistrationActivity));
            // Finishing removes this profile from the back stack, so Back from registration does
            // not return here.
            Finish();
        }
    }
}
