/*
 * Posts the question the user typed and then moves to the points screen. A click disables the send
 * button and inserts a QuestionItem tagged with the current location, or the base location when
 * there is none. It then flags question lists for reload and asks the Cities API how many users
 * that city has. Finally it fills the shared points state on CustomDeclaration, starts
 * PointsUpdatedActivity and finishes MainActivity. If any step throws, the button is re-enabled
 * and the error is reported, so the user can retry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using BugSense;
using BugSense.Core.Model;
using Microsoft.WindowsAzure.MobileServices;
using RestSharp;
using SolneNia.Droid.Classes;
using SolneNia.Droid.Classes.DataObject;
using SolneNia.Droid.Activities;
namespace SolneNia.Droid
{
    partial class Fragments
    {
        public class NewQueryFragment : Fragment
        {
            IMobileServiceTable<QuestionItem> questionTable = CustomDeclaration.MobileService.GetTable<QuestionItem>();
            private EditText editTextNewQuery;

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                View view = inflater.Inflate(Resource.Layout.StartNewQueryView, null);
                editTextNewQuery = view.FindViewById<EditText>(Resource.Id.editText1);

                var button = view.FindViewById<Button>(Resource.Id.btnSendNewQuery);
                button.Click += button_Click;
                return view;
            }

            async void button_Click(object sender, EventArgs e)
            {

                MainActivity activity;
                try
                {
                    ((Button)sender).Enabled = false;
                    // The button is disabled just before this so that repeated taps during the
                    // awaits below cannot insert the question twice.
                    QuestionItem item = new QuestionItem();
                    item.ById = CustomDeclaration.LoggedInUseId;
                    item.Content = this.editTextNewQuery.Text;
                    item.IsAnswered = false;
                    // If both locations are null, ToString throws into the catch, which re-enables
                    // the button.
                    item.AtLocation = (CustomDeclaration.CurrentLocation ?? CustomDeclaration.UserBaseLocation).ToString();
                    item.Date = DateTime.Now;
                    await this.questionTable.InsertAsync(item);
                    // Set only after the insert succeeds, so a failed post does not force other
                    // screens to reload.
                    CustomDeclaration.QuestionNeedsReload = true;
                    //What the points screen tells: the place asked in and how many users it has
                    CustomDeclaration.CurrentLocation = item.AtLocation;
                    var listofCities = await CustomDeclaration.MobileService.InvokeApiAsync<List<CityUsers>>("Cities", HttpMethod.Get, new Dictionary<string, string>() { { "location", "location" } });
                    // Matching compares lowercased names, so "Paris" and "paris" match, and the
                    // first match wins.
                    var cityUser = listofCities.Where(x => x.City.ToLower() == item.AtLocation.ToLower()).FirstOrDefault();
                    // A city missing from the API result counts as 1 user, for example the first
                    // question from a new city.
                    CustomDeclaration.NumberOfUsersInLastQueryLocation = cityUser != null ? cityUser.NoOfUsers : 1;
                    activity = (MainActivity)this.Activity;
                    // Points for posting a question involve no other user, so the related user is
                    // cleared.
                    CustomDeclaration.RelatedUserForPoints = null;
                    CustomDeclaration.PointsUpdatedOfUser = CustomDeclaration.LoggendInUser;
                    CustomDeclaration.TypeOfPointsUpdated = PointsTypeEnum.QuestionPosted;
                    activity.StartActivity(typeof(PointsUpdatedActivity));
                    // Finishing MainActivity keeps Back from returning to the filled-in question
                    // form.
                    activity.Finish();
                }
                catch (Exception ex)
                {
                    ((Button)sender).Enabled = true;

                    LimitedCrashExtraDataList bugData = null;

                    await CustomDeclaration.ReportBug(ex, bugData);
                }

            }
        }
    }
}
