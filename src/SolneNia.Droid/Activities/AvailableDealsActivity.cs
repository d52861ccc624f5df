/*
 * Shows the coupon deals the logged-in user can still claim, loaded from an Azure Mobile Services
 * table, and opens a confirmation screen when one is tapped. OnCreate builds the list and adapter,
 * then awaits the first load; the "Refresh" menu item reruns the same load.
 * RefreshItemsFromTableAsync filters deals on the server, sorts them newest first, and shows a "no
 * deals" label instead of the list when nothing matches. The tapped deal reaches the next screen
 * through the shared CustomDeclaration.SelectedDeal field. Network failures show a connection
 * dialog, and other errors are reported through CustomDeclaration.ReportBug.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.WindowsAzure.MobileServices;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics.Drawables;
using SolneNia.Droid.Classes;
using SolneNia.Droid.Classes.DataObject;
using Android.Graphics;
using SolneNia.Droid.Activities.Helpers;
using BugSense.Core.Model;
using Newtonsoft.Json.Linq;
using System.Net;

namespace SolneNia.Droid.Activities
{
    [Activity(Label = "Available Deals", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class AvailableDealsActivity : Activity
    {
        MobileServiceCollection<CouponHeaderItem, CouponHeaderItem> deals;
        /// <summary>
        /// Both table handles come from the shared MobileService client when the activity is
        /// constructed, before OnCreate runs.
        /// </summary>
        IMobileServiceTable<CouponHeaderItem> dealsTable = CustomDeclaration.MobileService.GetTable<CouponHeaderItem>();
        IMobileServiceTable<CouponFooterItem> couponFooterTable = CustomDeclaration.MobileService.GetTable<CouponFooterItem>();
        AvailableDealsAdapter adapter;
        ListView dealsListView;
            
        protected async override void OnCreate(Bundle bundle)
        {
            LimitedCrashExtraDataList extraData = null;

            try
            {
                base.OnCreate(bundle);
                // RequestWindowFeature has to come before SetContentView, or Android throws. It
                // enables the title-bar spinner that SetProgressBarIndeterminateVisibility turns
                // on and off.
                RequestWindowFeature(WindowFeatures.IndeterminateProgress);
                SetContentView(Resource.Layout.LayoutAvailableDeals);


                ActionBar.SetBackgroundDrawable(new ColorDrawable(new Android.Graphics.Color(0, 128, 255)));

                dealsListView = FindViewById<ListView>(Resource.Id.listViewDeals);

                //Initialize adapter with the deal item layout
                adapter = new AvailableDealsAdapter(this, Resource.Layout.DealEachComponent);

                dealsListView.Adapter = adapter;

                //Register to the ListView Item click event
                dealsListView.ItemClick += new EventHandler<AdapterView.ItemClickEventArgs>(listViewQueries_ItemClick);

                SetProgressBarIndeterminateVisibility(true);
                // RefreshItemsFromTableAsync catches its own exceptions, so the catch blocks below
                // mainly guard the setup steps above.
                await RefreshItemsFromTableAsync();
                SetProgressBarIndeterminateVisibility(false);

            }
            catch (WebException webEx)
            {
                SetProgressBarIndeterminateVisibility(false);
                var message = "Please check your internet connection";
                var builder = new AlertDialog.Builder(this);
                builder.SetMessage(message);
                builder.SetPositiveButton("OK", (s, ef) => { });
                builder.Create().Show();
            }
            catch (Exception ex)
            {
                // No extra crash data is attached, and no dialog is shown for errors other than
                // network ones.
                await CustomDeclaration.ReportBug(ex, extraData);
            }

        }


        
        /// <summary>
        /// An async void event handler can't pass exceptions back to its caller, so every failure
        /// is caught and reported here.
        /// </summary>
        async void listViewQueries_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            LimitedCrashExtraDataList extraData = null;

            try
            {
                // This method is executed every time the item is tapped. 
                CouponHeaderItem deal = adapter.deals[e.Position];
                // The intent carries no extras, so the chosen deal travels to ConfirmDealActivity
                // only through this shared static field.
                CustomDeclaration.SelectedDeal = deal;

                Intent intentQuery = new Intent(this, typeof(ConfirmDealActivity));

                StartActivity(intentQuery);

            }
            catch (Exception ex)
            {
                await CustomDeclaration.ReportBug(ex, extraData);
            }


        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            // The item has no id, so OnMenuItemSelected matches it by its title text. Both strings
            // must change together.
            menu.Add("Refresh");
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            var itemTitle = item.TitleFormatted.ToString();
            switch (itemTitle)
            {
                case "Refresh":
                    // The reload is started without waiting for it, so the menu handler returns at
                    // once.
                    RefreshItems();                   
                    break;
            }

            // True is returned for every item, so every selection counts as handled.
            return true;
        }

        /// <summary>
        /// This async void wrapper lets the synchronous menu handler start the awaitable load.
        /// </summary>
        async void RefreshItems()
        {
            await RefreshItemsFromTableAsync();
        }

        async Task RefreshItemsFromTableAsync()
        {
            LimitedCrashExtraDataList extraData = null;

            try
            {
                // Local time is compared with the inclusive ValidFrom/ValidTo window.
                var today = DateTime.Now;
                // LoggendInUser and its BaseLocation must be set. If either is null, the general
                // catch below shows the error and reports it.
                var userBaseLocation = CustomDeclaration.LoggendInUser.BaseLocation.Trim().ToLower();
                SetProgressBarIndeterminateVisibility(true);
                // The filter keeps deals with coupons left, for example Quantity 10 with 9 used
                // passes but 10 used does not. It also keeps only deals valid today, and only
                // those that are global or whose trimmed, lower-cased city equals the user's
                // location.
                deals = await dealsTable
                    .Where(x => ( x.NumberOfUsedCoupons < x.Quantity ) && 
                                (x.ValidFrom <= today && x.ValidTo >= today) &&
                                (x.IsGlobalDeal || x.CouponCity.Trim().ToLower()== userBaseLocation)
                          )
                    .ToCollectionAsync();


                TextView noDeals = FindViewById<TextView>(Resource.Id.TextViewNoDeals);
                // Clearing first stops repeated refreshes from duplicating rows.
                adapter.Clear();

                if (deals.Count > 0)
                {
                    noDeals.Visibility = ViewStates.Gone;
                    dealsListView.Visibility = ViewStates.Visible;

                    // Sorting happens on the device after the filtered collection arrives.
                    foreach (CouponHeaderItem item in deals.OrderByDescending(x=>x.CreatedAt))
                    {
                        adapter.Add(item);
                    }
                }
                else
                {
                    noDeals.Visibility = ViewStates.Visible;

                    dealsListView.Visibility = ViewStates.Gone;
                }

                SetProgressBarIndeterminateVisibility(false);
            }
            catch (WebException webEx)
            {
                SetProgressBarIndeterminateVisibility(false);
                var message = "Please check your internet connection";
                var builder = new AlertDialog.Builder(this);
                builder.SetMessage(message);
                builder.SetPositiveButton("OK", (s, ef) => { });
                builder.Create().Show();
            }
            catch (Exception e)
            {
                // The spinner is hidden before the dialog so it doesn't keep spinning after a
                // failure.
                SetProgressBarIndeterminateVisibility(false);
                this.CreateAndShowDialog(e, "Error");
                await CustomDeclaration.ReportBug(e, extraData);
            }
        }

        /// <summary>
        /// This overload uses only the exception's Message as the dialog text.
        /// </summary>
        public void CreateAndShowDialog(Exception exception, String title)
        {
            CreateAndShowDialog(exception.Message, title);
        }

        public void CreateAndShowDialog(string message, string title)
        {
            AlertDialog.Builder builder = new AlertDialog.Builder(this);

            builder.SetMessage(message);
            builder.SetTitle(title);
            builder.Create().Show();
        }
    }




}
