// Splash routing, social login, registration and profile edit, the landing page menu, the introduction tour.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.Host;
using Android.Views;
using Android.Widget;
using Microsoft.WindowsAzure.MobileServices;
using Newtonsoft.Json;
using SolneNia.Droid.Activities;
using SolneNia.Droid.Classes;
using SolneNia.Droid.Classes.DataObject;
using Xunit;

namespace SolneNia.Droid.Tests
{
    public class StartTests
    {
        const string RavisPhone = "359881030000102";

        // A registered phone opens the landing page signed in, a new phone the social login.
        [Theory]
        [InlineData("u-asha", typeof(LandingPageActivity))]
        [InlineData(null, typeof(Sociallogin))]
        public void Splash_RoutesByStoredUser(string storedUser, Type screen)
        {
            App.Start(storedUser == null ? App.NewPhone : App.AshasPhone, storedUser);

            Assert.Empty(Phone.Exceptions);
            Assert.IsType(screen, Phone.Current);
            // When no one is signed in, the null-conditional gives null, which matches the null
            // case.
            Assert.Equal(storedUser, CustomDeclaration.LoggendInUser?.id);
        }

        // Offline, the splash stays with its dialog; retry opens the phone's Wi-Fi settings.
        [Fact]
        public void Splash_Offline_ShowsDialogAndRetryOpensWifiSettings()
        {
            App.Start(network: false);

            App.Screen<SplashActivity>();
            Assert.Equal("Your are not connected to internet. You need to connect to internet before proceeding.", Phone.Dialog.Message);
            Phone.DialogButton("retry");
            // Exactly one intent is expected, so retry must not also start anything else.
            Assert.Equal(new[] { "android.settings.WIFI_SETTINGS" }, Phone.Intents);
        }

        // A user row the app cannot read: the splash offers to retry instead of staying blank.
        [Fact]
        public void Splash_UnreadableUser_OffersRetry()
        {
            var settings = App.Start();
            // Age is a number in UserItem but a word in this row, so reading it fails. That makes
            // the splash's sign-in fail on restart.
            App.LoadWithRow("UserItem", "{ \"id\": \"u-new\", \"UserName\": \"Dev\", \"Age\": \"thirty\" }");

            // Restarting with the same settings keeps the stored keys, so the splash reads the row
            // saved before.
            App.Restart(settings);

            App.Screen<SplashActivity>();
            Assert.Equal("Something went wrong while signing you in. Please try again", Phone.Dialog.Message);
        }

        // The stored id wins: the splash does not look the phone up (this phone is Ravi's in the backend).
        [Fact]
        public void Splash_StoredId_SignsInTheStoredUserNotThePhonesOwner()
        {
            App.Start(RavisPhone, "u-asha");

            App.Screen<LandingPageActivity>();
            Assert.Equal("u-asha", CustomDeclaration.LoggedInUseId);
            // The name comes from the stored id's row, not from the row for this device.
            Assert.Equal("Asha Rao", CustomDeclaration.LoggendInUser.UserName);
        }

        // A phone the backend knows but which stored nothing (reinstalled): the code stores the user's id and still asks
        // for the social login, on this start and the next; registering then updates that user, adding none.
        [Fact]
        public void Splash_KnownPhoneWithNothingStored_AsksSocialLoginThenUpdatesThatUser()
        {
            var settings = App.Start(App.AshasPhone);
            App.Screen<Sociallogin>();
            // Stored values deserialize as objects, so JSON strings compare as strings here and
            // JSON booleans as booleans below.
            Assert.Equal("u-asha", Stored(settings)["UserID"]);

            App.Restart(settings);
            App.Screen<Sociallogin>();
            Phone.Click("txtLoginWithoutFb");
            App.Screen<RegistrationActivity>();
            Assert.Equal("Asha Rao", App.Text("editTextUserName"));
            Phone.Click("buttonSubmit");

            App.Screen<LandingPageActivity>();
            // The backend starts with three users. Still three means registering updated the
            // stored user's row instead of inserting a new one.
            Assert.Equal(3, Backend.Rows<UserItem>().Count());
        }

        // Signing in with Facebook opens the registration filled from the Facebook account; an account that
        // shares no gender leaves the registration's own choice.
        [Theory]
        [InlineData("female", true)]
        [InlineData(null, false)]
        public void SocialLogin_Facebook_PrefillsRegistration(string gender, bool female)
        {
            App.Start(facebookName: "Anita Desai");
            Phone.Settings.Facebook.Gender = gender;

            Phone.Click("socialloginContainer");

            App.Screen<RegistrationActivity>();
            Assert.Equal("Anita Desai", App.Text("editTextUserName"));
            // With no gender from Facebook, radioButton2 must stay unchecked rather than be forced
            // off or on.
            Assert.Equal(female, ((RadioButton)Phone.Find("radioButton2")).Checked);
            // The picture address is compared in full, so its size and redirect parameters are
            // part of the check.
            Assert.Equal("https://graph.facebook.com/100000000000042/picture?type=large&redirect=true&width=400&height=400", ((ImageView)Phone.Find("imageProfilePic")).Image);
        }

        // The info text explains what Facebook gives; the terms link opens the browser.
        [Fact]
        public void SocialLogin_InfoDialogAndTermsLink()
        {
            App.Start();

            Phone.Click("txtInformation");
            Assert.Contains("SolneNia never posts anything on your wall without your consent.", Phone.Dialog.Message);
            Phone.DialogButton("Okay");
            Phone.Click("txtTerms");

            App.Screen<Sociallogin>();
            Assert.Equal(new[] { "android.intent.action.VIEW http://terms-site.example/Terms.html" }, Phone.Intents);
        }

        // No Facebook account on the phone: the failure dialog; cancel leaves the app.
        [Fact]
        public void SocialLogin_FacebookFails_ShowsDialog()
        {
            App.Start(facebookName: null);

            Phone.Click("socialloginContainer");

            Assert.IsType<Sociallogin>(Phone.Current);
            Assert.Equal("Facebook Login failed. Please check your internet connection & try again!", Phone.Dialog.Message);
            Phone.DialogButton("cancel");
            // No current screen after cancel means the app finished.
            Assert.Null(Phone.Current);
        }

        // Backing out of the registration and starting again: either login choice still opens the registration.
        [Theory]
        [InlineData("socialloginContainer")]
        [InlineData("txtLoginWithoutFb")]
        public void SocialLogin_AgainAfterLeavingRegistration_OpensRegistration(string choice)
        {
            var settings = App.Start();
            Phone.Click(choice);
            Phone.Back();
            // An empty app after one Back means the login screen was not kept under the
            // registration.
            Assert.Null(Phone.Current);

            App.Restart(settings);
            Phone.Click(choice);

            App.Screen<RegistrationActivity>();
            // One screen on the stack: the second attempt does not pile a registration on a
            // leftover screen.
            Assert.Single(Phone.Stack);
        }

        // Login without Facebook, then an empty registration; the new user is stored with the phone's id and the
        // referral code's 50 points, the splash's keys are stored, the landing page opens.
        [Fact]
        public void Registration_NewUser_StoresUserAndOpensLanding()
        {
            var settings = App.Start();
            Phone.Click("txtLoginWithoutFb");
            Assert.True(string.IsNullOrEmpty(App.Text("editTextUserName")));
            Assert.Single(Phone.Stack);

            Phone.Type("editTextUserName", "Kiran Shah");
            Phone.Type("editTextAge", "31");
            Phone.Type("editTextBaseLocation", "Mysore");
            Phone.Type("registrationCode", "ASHA62");
            Phone.Click("buttonSubmit");

            App.Screen<LandingPageActivity>();
            var user = Backend.Rows<UserItem>().Single(u => u.UserName == "Kiran Shah");
            // No gender was chosen, so "Male" is the registration's default. The 50 points come
            // from entering the referral code.
            Assert.Equal((App.NewPhone, 31, "Mysore", "Male", 50), (user.DeviceUniqueId, user.Age, user.BaseLocation, user.Gender, user.Points));
            var stored = Stored(settings);
            // FbToken is stored as an empty string, not left out, when Facebook was not used.
            Assert.Equal((user.id, "Mysore", App.NewPhone, ""), (stored["UserID"], stored["BaseLocation"], stored["DeviceKey"], stored["FbToken"]));
        }

        /// <summary>
        /// Each case clears one required field after all three are filled. Only that field's error
        /// is checked, and no user row may be added.
        /// </summary>
        [Theory]
        [InlineData("editTextUserName", "Please enter your name before submitting")]
        [InlineData("editTextAge", "Please enter your age before submitting")]
        [InlineData("editTextBaseLocation", "Please enter your base location before submitting")]
        public void Registration_EmptyRequiredField_ShowsItsError(string field, string error)
        {
            App.Start();
            Phone.Click("txtLoginWithoutFb");
            Phone.Type("editTextUserName", "Kiran Shah");
            Phone.Type("editTextAge", "31");
            Phone.Type("editTextBaseLocation", "Mysore");
            // Typing an empty string overwrites the value typed just above.
            Phone.Type(field, "");

            Phone.Click("buttonSubmit");

            App.Screen<RegistrationActivity>();
            Assert.Equal(error, ((EditText)Phone.Find(field)).Error);
            Assert.Equal(3, Backend.Rows<UserItem>().Count());
        }

        // Profile edit: from her profile Asha edits her details; her row is updated, none is added, and the
        // points she cashed since signing in stay counted.
        [Fact]
        public void Profile_Edit_UpdatesTheUser()
        {
            var settings = App.Start(App.AshasPhone, "u-asha");
            Phone.Item("left_drawer", 5);
            Phone.Item("listViewDeals", 1);
            Phone.Click("deals_item_ButtonConfirmDeal");
            Phone.DialogButton("OK");
            // The two Backs leave the deal list and the deals screen, so the drawer is used from
            // the landing page again.
            Phone.Back();
            Phone.Back();
            Phone.Item("left_drawer", 7);
            Phone.Click("profileEditButton");
            App.Screen<RegistrationActivity>();
            Assert.Equal("Asha Rao", App.Text("editTextUserName"));

            Phone.Type("editTextUserName", "Asha R. Rao");
            Phone.Type("editTextAge", "29");
            Phone.Type("editTextBaseLocation", "Mysore");
            Phone.Click("buttonSubmit");

            App.Screen<LandingPageActivity>();
            var asha = Backend.Rows<UserItem>().Single(u => u.id == "u-asha");
            // 62 and 30 are the values after the deal cashed above. A submit that wrote back the
            // copy loaded at sign-in would lose that cash, so the edit must keep both counts as
            // the backend now holds them.
            Assert.Equal(("Asha R. Rao", 29, "Mysore", "Female", 62, 30), (asha.UserName, asha.Age, asha.BaseLocation, asha.Gender, asha.Points, asha.PointsCashed));
            Assert.Equal(3, Backend.Rows<UserItem>().Count());
            Assert.Equal("Mysore", Stored(settings)["BaseLocation"]);
        }

        // Each landing menu entry opens its screen.
        [Theory]
        [InlineData(0, "Questions nearby", typeof(AllQuestionsActivity))]
        [InlineData(1, "Ask a question", typeof(NewQueryActivity))]
        [InlineData(2, "Answered near you", typeof(MainActivity))]
        [InlineData(3, "My queries", typeof(MyQueries))]
        [InlineData(4, "My answers", typeof(MyAnswersActivity))]
        [InlineData(5, "Deals", typeof(AvailableDealsActivity))]
        [InlineData(6, "Invite friends", typeof(SharingActivity))]
        [InlineData(7, "Profile", typeof(ProfileActivity))]
        [InlineData(8, "About", typeof(AboutActivity))]
        public void Landing_MenuEntryOpensItsScreen(int row, string text, Type screen)
        {
            App.StartAsAsha();
            // The menu renders each entry as "[row] text"; the row is the index passed to
            // Phone.Item.
            Assert.Contains($"[{row}] {text}", Phone.Screen());

            Phone.Item("left_drawer", row);

            Assert.Empty(Phone.Exceptions);
            Assert.IsType(screen, Phone.Current);
        }

        // About → take the tour: the pages show the tour images, the last page has no skip (opened from help).
        [Fact]
        public void About_TakeTheTour_ShowsPages()
        {
            App.StartAsAsha();
            Phone.Item("left_drawer", 8);
            Phone.Click("btn_takeToTour");
            App.Screen<IntroductionActivity>();

            Phone.Page("viewPagerIntro", 3);
            Assert.Equal("Intro3", ((ImageView)Phone.Find("introImage")).Image);
            Phone.Page("viewPagerIntro", 7);
            Assert.Equal(ViewStates.Visible, Phone.Find("loginLayout").Visibility);
            Assert.Equal(ViewStates.Gone, Phone.Find("skipIntroduction").Visibility);
        }

        // The tour opened by the app itself (not from help) offers "Get started", which skips to the registration.
        [Fact]
        public void Introduction_Skip_OpensRegistration()
        {
            var settings = App.Start();
            // Starting the tour directly, not from About, is what makes the skip button appear.
            Phone.Run(() => Phone.Current.StartActivity(typeof(IntroductionActivity)));

            Phone.Click("skipIntroduction");

            App.Screen<RegistrationActivity>();
            // Skipping stores ShowIntroduction as false.
            Assert.Equal(false, Stored(settings)["ShowIntroduction"]);
        }

        // The app's stored key/values as the phone keeps them.
        static Dictionary<string, object> Stored(PhoneSettings settings) =>
            JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(Path.Combine(settings.DataFolder, "settings.json")));
    }
}
