/*
 * Shows one deal in full and lets the user redeem it. OnCreate copies the deal picked in a list
 * from the shared CustomDeclaration.SelectedDeal into SelectedDeal, fills the layout from it and
 * wires the confirm button. confirmDeal_Click posts the user id, deal id and point cost to the
 * "Deal" mobile-service API and turns the reply into a message. On success it swaps the button for
 * the returned coupon text. Unexpected errors are held and reported after the request ends.
 */
using System;
using System.Collections.Generic;
using System.Net;

using Android.App;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.Widget;
using Android.Views;
using Android.Widget;
using SolneNia.Droid.Activities.Helpers;
using SolneNia.Droid.Classes;
using Newtonsoft.Json;


namespace SolneNia.Droid.Activities
{
    [Activity(Label = "Confirm Deal",ScreenOrientation=Android.Content.PM.ScreenOrientation.Portrait)]
    public class ConfirmDealActivity : Activity
    {
        /// <summary>
        /// Set in OnCreate from the shared selection; every later step on this page reads the deal
        /// from here.
        /// </summary>
        public Classes.DataObject.CouponHeaderItem SelectedDeal { get; set; }

        /// <summary>
        /// Made visible and given the result text once a redemption succeeds.
        /// </summary>
        TextView dealCouponCode;
        Button confirmDeal;

        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Android only accepts window features requested before SetContentView, so this comes
            // first; the click handler later turns this spinner on and off around the network
            // call.
            RequestWindowFeature(WindowFeatures.IndeterminateProgress);
            
            if (CustomDeclaration.SelectedDeal != null)
            {
                SelectedDeal = CustomDeclaration.SelectedDeal;
            }

            SetContentView(Resource.Layout.ConfirmDeal);

            var actionBarColor = new ColorDrawable(new Android.Graphics.Color(0, 128, 255));
            ActionBar.SetBackgroundDrawable(actionBarColor);

            FindViewById<TextView>(Resource.Id.deals_item_textBusinessName).Text = SelectedDeal.ForBusiness.BusinessName;
            FindViewById<TextView>(Resource.Id.deals_item_PointsRequired).Text = "Points Required : " + SelectedDeal.PointsRequired.ToString();
            FindViewById<TextView>(Resource.Id.deals_item_textDealName).Text = SelectedDeal.Name;

            // Type is compared case-insensitively: a Value of 20 shows as "20% off" for
            // "percentage" or "Percentage", and as "Rs. 20" for any other type.
            if (SelectedDeal.Type.ToLower() == "percentage")
            {
                FindViewById<TextView>(Resource.Id.deals_item_textValue).Text = SelectedDeal.Value.ToString() + "% off";
            }
            else
            {
                FindViewById<TextView>(Resource.Id.deals_item_textValue).Text = "Rs. "+SelectedDeal.Value.ToString() ;
            }
            FindViewById<TextView>(Resource.Id.deals_item_MinPurchaseValue).Text = "At a minimum purchase of Rs. " + SelectedDeal.MinPurchaseValue.ToString();
            FindViewById<TextView>(Resource.Id.deals_item_textDealName).Text = SelectedDeal.Name;
            FindViewById<TextView>(Resource.Id.deals_item_textDealsDesc).Text = SelectedDeal.Remarks;
            FindViewById<TextView>(Resource.Id.deals_item_textExpiryDate).Text = "Valid upto: " + SelectedDeal.ValidTo.ToShortDateString();

            // Tapping the terms text opens a dialog with the deal's terms; OK only closes it.
            FindViewById<TextView>(Resource.Id.deals_item_tandC).Click += delegate(object sen, EventArgs rec)
                {
                    Android.App.AlertDialog.Builder message = new AlertDialog.Builder(this);
                    message.SetTitle("Terms and Conditions");
                    message.SetMessage(SelectedDeal.TermsNConditions);
                    message.SetPositiveButton("OK", (s, ef) => { return; });
                    message.Create().Show();
                };


            UrlImageViewHelper.ExtensionMethods.SetUrlDrawable(FindViewById<ImageView>(Resource.Id.deals_item_Logo),
                SelectedDeal.ForBusiness.LogoPath);

            dealCouponCode = FindViewById<TextView>(Resource.Id.dealCouponCode);
            confirmDeal = FindViewById<Button>(Resource.Id.deals_item_ButtonConfirmDeal);
            confirmDeal.Text = "Accept Terms and Confirm Deal?";

            confirmDeal.Click += confirmDeal_Click;
        }

        /// <summary>
        /// Sends the redemption request; each path turns the progress spinner off again, and any
        /// failure other than WebException is reported after the try/catch ends.
        /// </summary>
        async void confirmDeal_Click(object sender, EventArgs e)
        {
            // The API call gets these three pairs as its parameters; the point cost goes as text,
            // so 150 is sent as "150".
            Dictionary<string, string> props = new Dictionary<string,string>();
            props.Add("Userid", CustomDeclaration.LoggedInUseId);
            props.Add("CouponHeaderId", SelectedDeal.Id);
            props.Add("PointsToDeduct", SelectedDeal.PointsRequired.ToString());

            Exception error = null;
            BugSense.Core.Model.LimitedCrashExtraDataList extraData = null;

            try
            {
                SetProgressBarIndeterminateVisibility(true);
                string response = await CustomDeclaration.MobileService.InvokeApiAsync<string>("Deal",
                    System.Net.Http.HttpMethod.Post, props);

                SetProgressBarIndeterminateVisibility(false);

                // The reply is turned into display text whatever the outcome; it becomes the
                // coupon text on success or the dialog body on failure.
                string resultString = CustomDeclaration.FormErrorMessageBasedOnTheInput(response);

                if (CustomDeclaration.CheckIfCouponIsSuccessfullyCached(response))
                {
                    // Hiding the button once the coupon is issued keeps the same deal from being
                    // confirmed twice on this screen.
                    confirmDeal.Visibility = Android.Views.ViewStates.Gone;

                    dealCouponCode.Visibility = Android.Views.ViewStates.Visible;
                    dealCouponCode.Text = resultString;

                    Android.App.AlertDialog.Builder message = new AlertDialog.Builder(this);
                    message.SetTitle("Awesome!");
                    message.SetMessage("Your Coupon is cashed sucessfully. A mail has been sent to you with all the details. \n\n Thanks for using SolneNia. \n\n Have a nice Day!");
                    message.SetPositiveButton("OK", (s, ef) => { return; });
                    message.Create().Show();
                }
                else
                {
                    Android.App.AlertDialog.Builder message = new AlertDialog.Builder(this);
                    message.SetMessage(resultString);
                    message.SetPositiveButton("OK", (s, ef) => { return; });
                    message.Create().Show();
                }

            }
            catch (WebException)
            {
                // Network failures get a connection hint and are not reported as bugs.
                SetProgressBarIndeterminateVisibility(false);
                Android.App.AlertDialog.Builder message = new AlertDialog.Builder(this);
                message.SetMessage("Please check your internet connection");
                message.SetPositiveButton("OK", (s, ef) => { return; });
                message.Create().Show();
            }
            catch (Exception se)
            {
                // Other errors are only stored here and reported once the handler has left the
                // catch block; extraData stays null.
                error = se;
                SetProgressBarIndeterminateVisibility(false);
                
            }

            if (error != null)
            {
                await CustomDeclaration.ReportBug(error, extraData);
            }
        }
    }
}
