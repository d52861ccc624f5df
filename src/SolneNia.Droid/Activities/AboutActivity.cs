/*
 * Shows a portrait About screen with a blue action bar and a button that opens
 * IntroductionActivity. Before starting it, the button sets a static CustomDeclaration flag that
 * tells the introduction it was opened from here.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using SolneNia.Droid.Classes;
using Android.Graphics.Drawables;
using Android.Graphics;


namespace SolneNia.Droid.Activities
{
    [Activity(Label = "About SolneNia", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class AboutActivity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            // Color.Rgb(0, 128, 255) is opaque and has no alpha argument.
            ActionBar.SetBackgroundDrawable(new ColorDrawable(Color.Rgb(0, 128, 255)));

            SetContentView(Resource.Layout.Activity_about);

            TextView text = FindViewById<TextView>(Resource.Id.tv_goAnywhere);
            text.Click += text_Click;

            Button button = FindViewById<Button>(Resource.Id.btn_takeToTour);
            button.Click += button_Click;
        }

        void button_Click(object sender, EventArgs e)
        {
            // The flag is static shared state and nothing here resets it, so it stays true after
            // this call.
            CustomDeclaration.IsIntroductionActivityOpenedFromHelp = true;
            this.StartActivity(typeof(IntroductionActivity));
        }

        void text_Click(object sender, EventArgs e)
        {
            
        }
    }
}
