/*
 * Shows the phone's contacts in a filterable list and sends an invite message to the ticked ones
 * by SMS, email or both. OnCreate attaches Rebound spring animations to the share, email, SMS and
 * all buttons. It then loads contacts on a background task into the static selectedContactList
 * before it builds the adapter. The share button opens and closes an options panel and dims the
 * main content while the panel is open; the shared flag CustomDeclaration.btnClickFlag records
 * that state. SendInvites does the sending and then closes the panel, so the flag and the
 * content's opacity return to their closed values after each send.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Telephony;
using Android.Views;
using Android.Views.Animations;
using Android.Views.InputMethods;
using Android.Widget;
using SolneNia.Droid.Classes;
using SolneNia.Droid.Helpers;
using Com.Facebook.Rebound;
using System.Collections.Generic;
using Xamarin.Contacts;
using System.Threading.Tasks;
using Android.Text;
using System.Linq;
using Android.Graphics.Drawables;
using Android.Graphics;

namespace SolneNia.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class ShareLinkActivity : Activity
    {
        string msg = string.Empty;

             string regCode = CustomDeclaration.LoggendInUser.RegistrationCode;

        SpringConfig SPRING_CONFIG = SpringConfig.FromOrigamiTensionAndFriction(40, 20);
        private ContactsSharingAdapter adapter;

        private ListView listViewContact;

        RelativeLayout mainContentSharing;
        /// <summary>
        /// Holds every loaded contact, not only the ticked ones; IsSelected marks which contacts
        /// receive invites. Because it is static, every instance of this activity shares it, and
        /// OnCreate clears it before reloading.
        /// </summary>
        public static List<EmailContacts> selectedContactList = new List<EmailContacts>();


        SpringSystem _springSystem;
        Spring _springSharing;
        Spring _springEmail;
        Spring _springSMS;
        Spring _springInviteAll;
   
        /// <summary>
        /// Window features must be requested before SetContentView, so the progress spinner and
        /// overlay action bar are set up first. The share button stays disabled until the contact
        /// load awaited below completes, so the panel cannot be opened before the list exists.
        /// </summary>
        protected async override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            RequestWindowFeature(WindowFeatures.IndeterminateProgress);
            RequestWindowFeature(WindowFeatures.ActionBarOverlay);
            ActionBar.SetIcon(global::Android.Resource.Color.Transparent);
            ActionBar.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#000000ff")));
            ActionBar.SetStackedBackgroundDrawable(new ColorDrawable(Color.ParseColor("#000000ff")));
            SetContentView(Resource.Layout.ShareLinkActivity);
            listViewContact = FindViewById<ListView>(Resource.Id.ListViewEmailContacts);

            var sharingIconLayout = FindViewById<ImageButton>(Resource.Id.imgShare);
            sharingIconLayout.Enabled = false;
            sharingIconLayout.Click += buttonSend_Click;

            var sharingMainLayout = FindViewById<LinearLayout>(Resource.Id.SharingMainLayout);
            var emailBtn = FindViewById<ImageButton>(Resource.Id.imgEmail);
            var smsBtn = FindViewById<ImageButton>(Resource.Id.imgSMS);
            var allBtn = FindViewById<ImageButton>(Resource.Id.imgAll);

            mainContentSharing = FindViewById<RelativeLayout>(Resource.Id.mainContentSharing);

            SetProgressBarIndeterminateVisibility(true);
           

            _springSystem = SpringSystem.Create();
            _springSharing = _springSystem.CreateSpring();
            _springEmail = _springSystem.CreateSpring();
            _springSMS = _springSystem.CreateSpring();
            _springInviteAll = _springSystem.CreateSpring();

            sharingIconLayout.Tag = sharingMainLayout;
            _springSharing.AddListener(new SimpleSpringListener(sharingIconLayout, "clickrotate", "image"));
            _springEmail.AddListener(new SimpleSpringListener(emailBtn, "click", "image"));
            _springSMS.AddListener(new SimpleSpringListener(smsBtn, "click", "image"));
            _springInviteAll.AddListener(new SimpleSpringListener(allBtn, "click", "image"));


            emailBtn.Click += (s, e) =>
            {
                // Each press restarts this spring from 0 toward 1 with tension 10 and friction 4,
                // so repeated taps replay the whole animation.
                _springEmail.SetSpringConfig(SpringConfig.FromOrigamiTensionAndFriction(10, 4));
                _springEmail.SetCurrentValue(0);
                _springEmail.SetEndValue(1);

                var thisButton = (ImageButton)s;
                thisButton.Enabled = false;
                // SendInvites runs synchronously on the UI thread, so the button is enabled again
                // as soon as the messages are passed to the SMS manager or the email intent is
                // started.
                SendInvites("email");
                thisButton.Enabled = true;
            };
            smsBtn.Click += (s, e) =>
            {
                _springSMS.SetSpringConfig(SpringConfig.FromOrigamiTensionAndFriction(10, 4));
                _springSMS.SetCurrentValue(0);
                _springSMS.SetEndValue(1);

                var thisButton = (ImageButton)s;
                thisButton.Enabled = false;
                SendInvites("sms");
                thisButton.Enabled = true;
            };
            allBtn.Click += (s, e) =>
            {
                _springInviteAll.SetSpringConfig(SpringConfig.FromOrigamiTensionAndFriction(10, 4));
                _springInviteAll.SetCurrentValue(0);
                _springInviteAll.SetEndValue(1);

                var thisButton = (ImageButton)s;
                thisButton.Enabled = false;
                // "both" sends SMS to the selected numbers and then opens the email composer for
                // the selected addresses.
                SendInvites("both");
                thisButton.Enabled = true;
            };

            // Clearing first makes the count check in GetContactsFromPhone pass, so contacts are
            // read again each time the activity is created.
            selectedContactList.Clear();
            
            await GetContactsFromPhone();

            sharingIconLayout.Enabled = true;
            SetProgressBarIndeterminateVisibility(false);
            // The adapter starts empty; the select-all handler below is what adds contacts to it.
            adapter = new ContactsSharingAdapter(this, Resource.Layout.ContactSharingRow);
            listViewContact.Adapter = adapter;

            //Select/Deselect all check
            var checkSelectAll = FindViewById<CheckBox>(Resource.Id.CheckSelectAll);
            // Rebuilds the whole list sorted by name and sets every loaded contact's IsSelected to
            // the box's state, so one toggle selects or clears all contacts at once.
            checkSelectAll.CheckedChange += (s, e) =>
            {
                adapter.Clear();
                foreach (EmailContacts ec in selectedContactList.OrderBy(x => x.ContactName))
                {
                    ec.IsSelected = checkSelectAll.Checked;
                    adapter.Add(ec);
                }
            };
            // CheckedChange fires only when the state actually changes; if the layout starts the
            // box unchecked, this line is what first fills the adapter, with every contact
            // selected.
            checkSelectAll.Checked = true;

            var txtSearchContacts = FindViewById<EditText>(Resource.Id.txtSearchContacts);
            txtSearchContacts.TextChanged += txtSearchContacts_TextChanged;

            InputMethodManager imm = (InputMethodManager)GetSystemService(Context.InputMethodService);
            // Hides the soft keyboard that the search box could otherwise bring up over the list.
            imm.HideSoftInputFromWindow(txtSearchContacts.WindowToken, 0);

        }

        /// <summary>
        /// Runs on a worker thread through GetContactsFromPhone, so it touches no views and posts
        /// its failure toast through RunOnUiThread. Each contact keeps only its first email address
        /// and first phone number, with an empty string when one is missing, and starts selected.
        /// An exception ends the loop, and the contacts read up to that point stay in the list.
        /// </summary>
        public void GetContacts()
        {
            try
            {
                AddressBook actualBook;
                actualBook = new AddressBook(this) { PreferContactAggregation = true };

                foreach (Contact contact in actualBook)
                {
                    EmailContacts newContact = new EmailContacts();
                    newContact.Id = contact.Id;
                    newContact.ContactName = contact.DisplayName != null ? contact.DisplayName : "";
                    newContact.IsSelected = true;
                    newContact.EmailContact = contact.Emails.FirstOrDefault() != null ? contact.Emails.FirstOrDefault().Address : "";

                    if (contact.Phones.Count() > 0 && contact.Phones.FirstOrDefault() != null)
                    {
                        newContact.PhoneNumber = contact.Phones.FirstOrDefault() != null ? contact.Phones.FirstOrDefault().Number : "";
                    }
                    else
                    {
                        newContact.PhoneNumber = "";
                    }
                    selectedContactList.Add(newContact);
                }
            }
            catch (Exception)
            {
                RunOnUiThread(() => Toast.MakeText(this, "Unable to read your contacts", ToastLength.Short).Show());
            }
        }

        /// <summary>
        /// type is "both", "email" or "sms"; any other value sends nothing but still closes the
        /// panel. Only contacts that are selected and have a non-empty number or address are used
        /// for the matching channel.
        /// </summary>
        private void SendInvites(string type)
        {
            if (type == "both")
            {

                foreach (var number in selectedContactList.Where(x => x.IsSelected && !String.IsNullOrEmpty(x.PhoneNumber)).Select(x => x.PhoneNumber))
                {
                    // In this path a new random message is drawn for each number, while the "sms"
                    // path sends one message to every number.
                    var msg = CustomDeclaration.GetRandomMessage();
                    SmsManager smsManager = SmsManager.Default;
                    smsManager.SendTextMessage(number, null, msg, null, null);
                }

                var randomMessage = CustomDeclaration.GetRandomMessage();

                var intent = new Intent(Intent.ActionSend);
                intent.PutExtra(Intent.ExtraSubject, "This is a very handy app you should download");
                intent.PutExtra(Intent.ExtraText, Android.Text.Html.FromHtml(randomMessage));
                // The message/rfc822 type limits the chooser to apps that handle email; the body
                // is the random message parsed as HTML.
                intent.SetType("message/rfc822");
                intent.PutExtra(Intent.ExtraEmail, selectedContactList.Where(x => x.IsSelected && !String.IsNullOrEmpty(x.EmailContact)).Select(x => x.EmailContact).ToArray());
                StartActivity(intent);
            }

            if (type == "email")
            {
                try
                {
                    var message = CustomDeclaration.GetRandomMessage();

                    var intent = new Intent(Intent.ActionSend);
                    intent.PutExtra(Intent.ExtraSubject, "This is a very handy app you should download");
                    intent.PutExtra(Intent.ExtraText, Android.Text.Html.FromHtml(message));
                    intent.SetType("message/rfc822");
                    intent.PutExtra(Intent.ExtraEmail, selectedContactList.Where(x => !String.IsNullOrEmpty(x.EmailContact) && x.IsSelected).Select(x => x.EmailContact).ToArray());
                    StartActivity(intent);
                }
                catch (Exception ex)
                {
                    // If building or starting the send intent throws, a chooser over mailto:
                    // handlers opens instead, with no recipients or body filled in.
                    Intent emailClientIntent = new Intent(Intent.ActionView);
                    emailClientIntent.SetData(Android.Net.Uri.Parse("mailto:"));
                    StartActivity(Intent.CreateChooser(emailClientIntent, "Send invite"));
                }
            }

            if (type== "sms")
            {
                var msg = CustomDeclaration.GetRandomMessage();
                SmsManager smsManager = SmsManager.Default;

                // Each number is sent on its own, and a failure only shows a toast for that
                // number, so sending continues with the rest.
                foreach (var number in selectedContactList.Where(x => x.IsSelected && !String.IsNullOrEmpty(x.PhoneNumber)).Select(x => x.PhoneNumber))
                {
                    try
                    {
                        smsManager.SendTextMessage(number, null, msg, null, null);
                    }
                    catch (Exception)
                    {
                        Toast.MakeText(this, "Unable to send the invite to " + number, ToastLength.Short).Show();
                    }
                }

            }



            // After any send the panel closes: the share spring runs from 1 back to 0 and the flag
            // is reset, the same as the closing branch of buttonSend_Click.
            _springSharing.SetSpringConfig(SpringConfig.FromOrigamiTensionAndFriction(1, 6));
            _springSharing.SetCurrentValue(1);
            _springSharing.SetEndValue(0);

            CustomDeclaration.btnClickFlag = false;
            // An AlphaAnimation with the same start and end value, zero duration and FillAfter
            // holds the content at that opacity; 1 restores full opacity.
            AlphaAnimation animZoomTo = new AlphaAnimation(1f, 1f);
            animZoomTo.Duration = 0;
            animZoomTo.FillAfter = true;
            mainContentSharing.StartAnimation(animZoomTo);
        }

        private async Task GetContactsFromPhone()
        {
            // Loads only when the list is empty; Task.Run keeps the address-book query off the UI
            // thread while OnCreate awaits it.
            if (selectedContactList.Count <= 0)
            {
                await Task.Run(() => GetContacts());
            }
        }

        void txtSearchContacts_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // The text is lower-cased before filtering; how it is matched depends on the adapter's
            // filter.
            string s = ((EditText)sender).Text.ToLower();
            adapter.Filter.InvokeFilter(s);
        }

        /// <summary>
        /// Toggles the share panel. When btnClickFlag is not set, the share spring goes from 0 to 1
        /// and the content is dimmed to 0.3 opacity. Otherwise the spring runs from 1 back to 0 and
        /// opacity returns to 1.
        /// </summary>
        void buttonSend_Click(object sender, System.EventArgs e)
        {
            _springEmail.SetCurrentValue(0);
            _springSMS.SetCurrentValue(0);
            _springInviteAll.SetCurrentValue(0);
           

            if (CustomDeclaration.btnClickFlag != true)
            {
                _springSharing.SetSpringConfig(SpringConfig.FromOrigamiTensionAndFriction(40, 5));
                _springSharing.SetCurrentValue(0);
                _springSharing.SetEndValue(1);
                
                CustomDeclaration.btnClickFlag = true;
                AlphaAnimation animZoomTo = new AlphaAnimation(0.3f, 0.3f);
                animZoomTo.Duration = 0;
                animZoomTo.FillAfter = true;
                mainContentSharing.StartAnimation(animZoomTo);
            }
            else
            {
                _springSharing.SetSpringConfig(SpringConfig.FromOrigamiTensionAndFriction(40, 5));
                _springSharing.SetCurrentValue(1);
                _springSharing.SetEndValue(0);

                CustomDeclaration.btnClickFlag = false;
                AlphaAnimation animZoomTo = new AlphaAnimation(1f, 1f);
                animZoomTo.Duration = 0;
                animZoomTo.FillAfter = true;
                mainContentSharing.StartAnimation(animZoomTo);
            }
            
        }
    }
}
