/*
 * Fetches questions for the user's base location from a Mobile Services custom API, sorts them
 * newest first and shows them in a ViewPager. OnCreate and the "Refresh" menu item both use
 * RefreshItemsFromTableAsync. That method reports unexpected errors itself but lets WebException
 * through to its caller, which hides the spinner and shows a connection alert. An empty result
 * shows a placeholder whose button opens NewQueryActivity. The result is kept in a public static
 * list that each fetch replaces whole.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.WindowsAzure.MobileServices;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V4.View;
using Android.Views;
using Android.Widget;
using SolneNia.Droid.Activities.Helpers;
using SolneNia.Droid.Classes;
using SolneNia.Droid.Classes.DataObject;
using System;
using RestSharp;
using Android.Locations;
using System.Threading.Tasks;
using System.Net.Http;
using BugSense;
using BugSense.Core.Model;


namespace SolneNia.Droid.Activities
{
    [Activity(Label = "", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class AllQuestionsActivity : FragmentActivity
    {
        /// <summary>
        /// Null until the first successful fetch, and shared by all instances of this activity.
        /// </summary>
        public static List<QuestionItem> list;
        private ViewPager _viewPager;

        IMobileServiceTable<QuestionItem> questionTable = CustomDeclaration.MobileService.GetTable<QuestionItem>();

        /// <summary>
        /// Because this is async void, Android gets control back at the first await, so the layout
        /// is on screen before the pager is set up.
        /// </summary>
        protected async override void OnCreate(Bundle bundle)
        {
            try
            {


                base.OnCreate(bundle);

                // Window features must be requested before SetContentView, otherwise Android
                // throws.
                RequestWindowFeature(WindowFeatures.IndeterminateProgress);
                SetProgressBarIndeterminateVisibility(true);

                this.RequestWindowFeature(WindowFeatures.ActionBarOverlay);

                this.ActionBar.SetIcon(Android.Resource.Color.Transparent);

                // "#000000ff" is #AARRGGBB with alpha 00, so the bar is fully transparent and,
                // with the overlay feature, sits over the content.
                this.ActionBar.SetBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.ParseColor("#000000ff")));

                ActionBar.SetStackedBackgroundDrawable(new ColorDrawable(Android.Graphics.Color.ParseColor("#000000ff")));
                SetContentView(Resource.Layout.Activity_all_questions);


                // Awaited first so the list is filled before the pager and its adapter are
                // created.
                await RefreshItemsFromTableAsync();


                _viewPager = FindViewById<ViewPager>(Resource.Id.vp_pager);


                _viewPager.Adapter = new SamplePagerAdapter(SupportFragmentManager);

                SetProgressBarIndeterminateVisibility(false);
            }
            catch (System.Net.WebException)
            {
                // The spinner is hidden here because the fetch leaves it showing when the API call
                // throws.
                SetProgressBarIndeterminateVisibility(false);
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                builder.SetMessage("Please check your internet connection");
                builder.SetPositiveButton("OK", delegate { });
                builder.Create().Show();
            }
            catch (Exception ex)
            {
                await CustomDeclaration.ReportBug(ex);
            }

        }

        private async void RefreshItems()
        {
            try
            {
                await RefreshItemsFromTableAsync();
                // Clearing the adapter first detaches the old pages before a new adapter is built
                // over the refreshed list.
                _viewPager.Adapter = null;
                _viewPager.Adapter = new SamplePagerAdapter(SupportFragmentManager);
            }
            catch (System.Net.WebException)
            {
                SetProgressBarIndeterminateVisibility(false);
                AlertDialog.Builder builder = new AlertDialog.Builder(this);
                builder.SetMessage("Please check your internet connection");
                builder.SetPositiveButton("OK", delegate { });
                builder.Create().Show();
            }
            catch (Exception ex)
            {
                await CustomDeclaration.ReportBug(ex);
            }
        }


        /// <summary>
        /// Divides by density and truncates toward zero. For example, 300 px at density 2.0 gives
        /// 150, and 5 px at 1.5 gives 3.
        /// </summary>
        private int ConvertPixelsToDp(float pixelValue)
        {
            var dp = (int)((pixelValue) / Resources.DisplayMetrics.Density);

            return dp;
        }

        public override bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            // Items are matched by title text, so this case must match the string added in
            // OnCreateOptionsMenu. Every item returns true, which marks it as handled.
            switch (item.TitleFormatted.ToString())
            {
                case "Refresh":
                    this.RefreshItems();
                    break;
            }

            return true;
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            menu.Add("Refresh");

            return base.OnCreateOptionsMenu(menu);
        }

        private async Task RefreshItemsFromTableAsync()
        {
            try
            {
                Dictionary<string, string> parameter = new Dictionary<string, string>();
                // With HttpMethod.Get the parameters are sent in the query string of the
                // "QuestionApi" call.
                parameter.Add("location", CustomDeclaration.UserBaseLocation);
                SetProgressBarIndeterminateVisibility(true);
                list = await CustomDeclaration.MobileService.InvokeApiAsync<List<QuestionItem>>("QuestionApi", HttpMethod.Get, parameter);
                // Items are sorted by CreatedAt, newest first. OrderByDescending is stable, so
                // items with equal times keep the order the server sent.
                list = list.OrderByDescending(x => x.CreatedAt).ToList();
                SetProgressBarIndeterminateVisibility(false);

                LinearLayout ll_NothingToShow = FindViewById<LinearLayout>(Resource.Id.ll_nothing_to_show);
                if (list.Count > 0)
                {
                    SetProgressBarIndeterminateVisibility(false);
                    ll_NothingToShow.Visibility = ViewStates.Gone;
                }
                else
                {
                    ll_NothingToShow.Visibility = ViewStates.Visible;

                    ImageButton ib_refresh = FindViewById<ImageButton>(Resource.Id.ib_refresh_empty);
                    ib_refresh.Focusable = false;
                    ib_refresh.FocusableInTouchMode = false;
                    // Removing the handler before adding it keeps a single handler on the button
                    // even after several empty refreshes.
                    ib_refresh.Click -= ib_refresh_Click;
                    ib_refresh.Click += ib_refresh_Click;
                }
            }
            catch (Exception ex) when (!(ex is System.Net.WebException))
            {
                //A lost connection goes on to the caller, which tells the user
                await CustomDeclaration.ReportBug(ex);
            }
        }

        /// <summary>
        /// Despite the refresh button it is wired to, this handler opens NewQueryActivity and does
        /// not fetch again.
        /// </summary>
        void ib_refresh_Click(object sender, EventArgs args)
        {
            this.StartActivity(typeof(NewQueryActivity));
        }
    }
}
