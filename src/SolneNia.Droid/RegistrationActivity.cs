/*
 * Form for creating or editing the user's profile. OnCreate fills the fields from the signed-in
 * user and then from the Facebook values in CustomDeclaration. The submit handler checks name, age
 * and base location, then merges the form into the server's current copy of the user. It inserts
 * or updates that user in the mobile service table, stores the user id, base location and device
 * key in clientStorage, and opens the landing page. The Facebook values are cleared after a
 * successful save.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Telephony;
using Android.Views;
using Android.Widget;
using Microsoft.WindowsAzure.MobileServices;
using SolneNia.Droid.Activities;
using SolneNia.Droid.Classes;
using SolneNia.Droid.Classes.DataObject;
using UrlImageViewHelper;

namespace SolneNia.Droid
{
    [Activity(Label = "Registration", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class RegistrationActivity : Activity
    {
        /// <summary>
        /// Taken from CustomDeclaration.MobileService when the activity is constructed, so that
        /// service must already exist.
        /// </summary>
        IMobileServiceTable<UserItem> userTable = CustomDeclaration.MobileService.GetTable<UserItem>();

        EditText editTextUserName, editTextAge, editTextBaseLocation, editTextEmail, editTextReferralCode;
        RadioButton radioMale, radioFemale;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            RequestWindowFeature(WindowFeatures.IndeterminateProgress);
            SetContentView(Resource.Layout.Registration);

            editTextUserName = FindViewById<EditText>(Resource.Id.editTextUserName);
            editTextAge = FindViewById<EditText>(Resource.Id.editTextAge);
            editTextBaseLocation = FindViewById<EditText>(Resource.Id.editTextBaseLocation);
            editTextEmail = FindViewById<EditText>(Resource.Id.editTextEmail);
            editTextReferralCode = FindViewById<EditText>(Resource.Id.registrationCode);
            radioMale = FindViewById<RadioButton>(Resource.Id.radioButton1);
            radioFemale = FindViewById<RadioButton>(Resource.Id.radioButton2);
            var imageProfilePic = FindViewById<ImageView>(Resource.Id.imageProfilePic);

            //Editing the profile (or a phone already registered): start from the signed-in user
            UserItem user = CustomDeclaration.LoggendInUser;
            // Gender falls back to Male when neither the stored user nor Facebook supplies one.
            string gender = "Male";
            string imageUri = null;
            // The current location is only a starting value: an existing user's BaseLocation
            // replaces it even when that is empty.
            editTextBaseLocation.Text = CustomDeclaration.CurrentLocation;
            if (user != null)
            {
                editTextUserName.Text = user.UserName;
                // An age of zero or less shows as an empty field, so the submit check asks for it
                // again.
                editTextAge.Text = user.Age > 0 ? user.Age.ToString() : "";
                editTextBaseLocation.Text = user.BaseLocation;
                editTextEmail.Text = user.Email;
                editTextReferralCode.Text = user.ReferalCode;
                gender = user.Gender ?? gender;
                imageUri = user.ImageUri;
            }

            //Just signed in with facebook: take the facebook details
            if (!string.IsNullOrEmpty(CustomDeclaration.fbName))
            {
                // Applied after the stored user, so the Facebook name, gender and picture win over
                // the saved ones; a null Facebook gender keeps the earlier value.
                editTextUserName.Text = CustomDeclaration.fbName;
                gender = CustomDeclaration.fbGender ?? gender;
                imageUri = CustomDeclaration.fbPic;
            }

            // Any value other than "Female" (in any letter case) checks Male, so exactly one
            // button starts checked; for example, "female" checks Female.
            radioFemale.Checked = gender.Equals("Female", StringComparison.OrdinalIgnoreCase);
            radioMale.Checked = !radioFemale.Checked;
            if (!string.IsNullOrEmpty(imageUri))
            {
                // UrlImageViewHelper loads the picture from the URL into the view.
                imageProfilePic.SetUrlDrawable(imageUri);
            }

            FindViewById<Button>(Resource.Id.buttonSubmit).Click += buttonSubmit_Click;
        }

        /// <summary>
        /// Validates the form, then saves the user and moves to the landing page; errors leave the
        /// form open with the button enabled again.
        /// </summary>
        async void buttonSubmit_Click(object sender, EventArgs e)
        {
            var button = (Button)sender;
            int age;
            // Checks stop at the first failing field and mark only that field; for example, age
            // "abc" fails TryParse and age "0" fails the positive test.
            if (string.IsNullOrWhiteSpace(editTextUserName.Text))
            {
                editTextUserName.Error = "Please enter your name before submitting";
                return;
            }
            if (!int.TryParse(editTextAge.Text, out age) || age <= 0)
            {
                editTextAge.Error = "Please enter your age before submitting";
                return;
            }
            if (string.IsNullOrWhiteSpace(editTextBaseLocation.Text))
            {
                editTextBaseLocation.Error = "Please enter your base location before submitting";
                return;
            }

            try
            {
                // Disabled while the save is awaited; it is re-enabled only on failure, because
                // success finishes the activity.
                button.Enabled = false;
                // With no signed-in user a new UserItem is made, and its empty id later selects
                // insert instead of update.
                UserItem user = CustomDeclaration.LoggendInUser ?? new UserItem();
                if (!string.IsNullOrEmpty(user.id))
                {
                    //Start from the user as the server holds it now, so points, counts and cashed points stay as counted there
                    string userId = user.id;
                    // If the server returns no row for this id, the local object is kept and the
                    // form is written onto it.
                    user = (await userTable.Where(x => x.id == userId).ToListAsync()).FirstOrDefault() ?? user;
                }
                user.UserName = editTextUserName.Text.Trim();
                user.Gender = radioFemale.Checked ? "Female" : "Male";
                user.Age = age;
                user.BaseLocation = editTextBaseLocation.Text.Trim();
                // A blank email is stored as null, not as an empty string.
                user.Email = string.IsNullOrWhiteSpace(editTextEmail.Text) ? null : editTextEmail.Text.Trim();
                // A blank referral code keeps the user's existing code, so a code cannot be
                // cleared from this form.
                if (!string.IsNullOrWhiteSpace(editTextReferralCode.Text))
                {
                    user.ReferalCode = editTextReferralCode.Text.Trim();
                }
                // Only a Facebook picture changes ImageUri; otherwise the existing picture stays.
                if (!string.IsNullOrEmpty(CustomDeclaration.fbPic))
                {
                    user.ImageUri = CustomDeclaration.fbPic;
                }

                // The device id is read from the telephony service once and kept in
                // CustomDeclaration for later saves.
                if (string.IsNullOrEmpty(CustomDeclaration.DeviceUniqueId))
                {
                    TelephonyManager mTelephonyManager = (TelephonyManager)GetSystemService(Context.TelephonyService);
                    CustomDeclaration.DeviceUniqueId = mTelephonyManager.DeviceId;
                }

                SetProgressBarIndeterminateVisibility(true);
                // DeviceUniqueId is written only when inserting, and InsertAsync fills user.id
                // from the server's reply, which the steps below store.
                if (string.IsNullOrEmpty(user.id))
                {
                    user.DeviceUniqueId = CustomDeclaration.DeviceUniqueId;
                    await userTable.InsertAsync(user);
                }
                else
                {
                    await userTable.UpdateAsync(user);
                }
                SetProgressBarIndeterminateVisibility(false);

                // Updated before navigating, so the landing page finds LoggendInUser matching
                // LoggedInUseId and skips its reload.
                CustomDeclaration.LoggedInUseId = user.id;
                CustomDeclaration.LoggendInUser = user;
                CustomDeclaration.UserBaseLocation = user.BaseLocation;
                //The facebook details are taken: a later profile edit starts from the saved user
                CustomDeclaration.fbName = CustomDeclaration.fbGender = CustomDeclaration.fbPic = null;

                //What the splash reads on the next start
                CustomDeclaration.clientStorage["UserID"] = user.id;
                CustomDeclaration.clientStorage["BaseLocation"] = user.BaseLocation;
                CustomDeclaration.clientStorage["DeviceKey"] = CustomDeclaration.DeviceUniqueId;
                CustomDeclaration.clientStorage.Save();

                var intent = new Intent(this, typeof(LandingPageActivity));
                // ClearTop brings back an existing landing page with the screens above it closed,
                // and Finish removes this form so Back does not return to it.
                intent.AddFlags(ActivityFlags.ClearTop);
                StartActivity(intent);
                Finish();
            }
            catch (System.Net.WebException)
            {
                // On a network error the spinner goes off, the button is enabled again, and a
                // dialog asks the user to check the connection.
                SetProgressBarIndeterminateVisibility(false);
                button.Enabled = true;
                var builder = new AlertDialog.Builder(this);
                builder.SetMessage("Please check your internet connection");
                builder.SetPositiveButton("OK", (s, ef) => { return; });
                builder.Create().Show();
            }
            catch (Exception ex)
            {
                // Any other failure is reported, and the form stays open for another try.
                SetProgressBarIndeterminateVisibility(false);
                button.Enabled = true;
                await CustomDeclaration.ReportBug(ex);
            }
        }
    }
}
