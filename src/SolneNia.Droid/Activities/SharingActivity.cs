/*
 * Offers three ways to share an invite message: an SMS composer, the contact-picking
 * ShareLinkActivity, and a plain-text send intent pinned to a single messaging app's package. Each
 * tappable layout has its own Rebound spring, which runs from 1 back to 0 on a click before the
 * matching intent or activity starts. Messages come from CustomDeclaration.GetRandomMessage, so
 * each tap can send different text.
 */
using System;

using Android.App;
using Android.OS;
using Android.Content;
using Android.Views;
using Android.Widget;
using SolneNia.Droid.Classes;
using Com.Facebook.Rebound;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Content.PM;
using Android.Text;

namespace SolneNia.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
    public class SharingActivity : Activity
    {
        LinearLayout whatsAppLayout;
        LinearLayout emailLayout;
        LinearLayout smsLayout;

        TextView whatsAppTxt;
        TextView emailTxt;
        TextView smsTxt;


        /// <summary>
        /// The shared tension of 40 and friction of 20 that all three click springs use.
        /// </summary>
        SpringConfig SPRING_CONFIG = SpringConfig.FromOrigamiTensionAndFriction(40, 20);

        SpringSystem _springSystem;
        Spring _springWhatsapp;
        Spring _springEmail;
        Spring _springSMS;

        /// <summary>
        /// Holds the last random message drawn by the SMS or app-share handler.
        /// </summary>
        string msg = string.Empty;

             string regCode = CustomDeclaration.LoggendInUser.RegistrationCode;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Any exception during setup is caught and ignored, so the views and handlers after
            // the failing step are left unset.
            try
            {
                this.RequestWindowFeature(WindowFeatures.ActionBarOverlay);
                // set content view AFTER ABOVE sequence (to avoid crash)
                ActionBar.SetIcon(global::Android.Resource.Color.Transparent);
                ActionBar.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#000000ff")));
                ActionBar.SetStackedBackgroundDrawable(new ColorDrawable(Color.ParseColor("#000000ff")));
                SetContentView(Resource.Layout.SharingActivity);

                whatsAppLayout = FindViewById<LinearLayout>(Resource.Id.WhatsAppsSharingLayout);
                emailLayout = FindViewById<LinearLayout>(Resource.Id.EmailSharingLayout);
                smsLayout = FindViewById<LinearLayout>(Resource.Id.SmsSharingLayout);

                whatsAppTxt = FindViewById<TextView>(Resource.Id.textWhatsApp);
                emailTxt = FindViewById<TextView>(Resource.Id.textEmail);
                smsTxt = FindViewById<TextView>(Resource.Id.textSms);
                // Underline markup makes the three labels look like links.
                whatsAppTxt.TextFormatted = Html.FromHtml("<u>WhatsApp</u>");
                emailTxt.TextFormatted = Html.FromHtml("<u>Contacts</u>");
                smsTxt.TextFormatted = Html.FromHtml("<u>SMS</u>");

                whatsAppLayout.Click += whatsAppTxt_Click;
                emailLayout.Click += emailTxt_Click;
                smsLayout.Click += smsTxt_Click;


                _springSystem = SpringSystem.Create();
                _springWhatsapp = _springSystem.CreateSpring();
                _springWhatsapp.AddListener(new SimpleSpringListener(whatsAppLayout, "click", "other"));
                _springEmail = _springSystem.CreateSpring();
                _springEmail.AddListener(new SimpleSpringListener(emailLayout, "click", "other"));
                _springSMS = _springSystem.CreateSpring();
                _springSMS.AddListener(new SimpleSpringListener(smsLayout, "click", "other"));
            }
            catch (Exception)
            {
            }
        }

        void smsTxt_Click(object sender, EventArgs e)
        {
            _springSMS.SetSpringConfig(SPRING_CONFIG);
            _springSMS.SetCurrentValue(1);
            _springSMS.SetEndValue(0);

            msg = CustomDeclaration.GetRandomMessage();
            // ACTION_VIEW with the type vnd.android-dir/mms-sms opens a messaging composer with
            // the text from the sms_body extra, and the user picks the recipients there.
            Intent sendIntent = new Intent(Intent.ActionView);
            sendIntent.PutExtra("sms_body", msg);
            sendIntent.SetType("vnd.android-dir/mms-sms");
            this.StartActivity(sendIntent);
        }

        void emailTxt_Click(object sender, EventArgs e)
        {
            _springEmail.SetSpringConfig(SPRING_CONFIG);
            _springEmail.SetCurrentValue(1);
            _springEmail.SetEndValue(0);

            // Email sharing goes through ShareLinkActivity, which lets the user pick contacts and
            // send by email, by SMS or by both.
            StartActivity(typeof(ShareLinkActivity));
        }

        void whatsAppTxt_Click(object sender, EventArgs e)
        {
            _springWhatsapp.SetSpringConfig(SPRING_CONFIG);
            _springWhatsapp.SetCurrentValue(1);
            _springWhatsapp.SetEndValue(0);

            msg = CustomDeclaration.GetRandomMessage();

            // SetPackage limits the send to that one package, and the chooser is still shown with
            // the title "Share with".
            Intent whatsappIntent = new Intent(Intent.ActionSend);
            whatsappIntent.SetType("text/plain");
            whatsappIntent.SetPackage("com.whatsapp");
            if (whatsappIntent != null)
            {
                whatsappIntent.PutExtra(Intent.ExtraText, msg);
                StartActivity(Intent.CreateChooser(whatsappIntent, "Share with"));
            }
            else
            {
                Toast.MakeText(this, "WhatsApp not Installed", ToastLength.Short).Show();
            }
        }
    }
}
