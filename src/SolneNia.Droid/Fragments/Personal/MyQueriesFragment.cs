/*
 * Lists the logged-in user's own questions, newest first, and opens the one tapped. OnCreateView
 * inflates the layout and hands it to LoadView, which attaches a MyQueriesAdapter and row-click
 * handler and then awaits RefreshItemsFromTableAsync to fill the adapter from the questions table.
 * A tap stores that row's item in CustomDeclaration.SelectedQuery and starts
 * AnswerForAQueryActivity. The host activity must be MainActivity.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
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
using SolneNia.Droid.Helpers;

namespace SolneNia.Droid
{
    partial class Fragments
    {

        public class MyQueriesFragment : Fragment
        {

            private MyQueriesAdapter adapter;
            private IMobileServiceTable<QuestionItem> questionTable = CustomDeclaration.MobileService.GetTable<QuestionItem>();

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                MainActivity activty = (MainActivity)Activity;
                View view = inflater.Inflate(Resource.Layout.MyMessagesView, null);
                LoadView(activty, view);
                return view;
            }

            async void LoadView(MainActivity myActivity, View view)
            {
                #region LOGIC CODE

                this.adapter = new MyQueriesAdapter(myActivity, Resource.Layout.RowMyQueryLayout);
                var listViewQueries = view.FindViewById<ListView>(Resource.Id.listViewQueries);
                listViewQueries.Adapter = this.adapter;
                listViewQueries.ItemClick += listViewQueries_ItemClick;
                // The view is already returned before this query completes, so the list appears
                // empty until rows are added.
                await RefreshItemsFromTableAsync();
                #endregion

            }


            void listViewQueries_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
            {
                // e.Position indexes adapter.items, the same collection RefreshItemsFromTableAsync
                // fills in display order.
                var item = this.adapter.items[e.Position];

                
                CustomDeclaration.SelectedQuery = item;
                var activty = (MainActivity) this.Activity;
                
                var intent = new Intent(activty, typeof(AnswerForAQueryActivity));
                StartActivity(intent);
            }


            async Task RefreshItemsFromTableAsync()
            {
                try
                {
                    // Only questions whose ById matches the logged-in user are fetched; sorting by
                    // CreatedAt happens locally after download.
                    var list = await this.questionTable.Where(x => x.ById == CustomDeclaration.LoggedInUseId).ToListAsync();
                    // Clearing first means a repeated refresh replaces rows instead of appending
                    // duplicates.
                    adapter.Clear();
                    foreach (QuestionItem item in list.OrderByDescending(x => x.CreatedAt))
                    {
                        adapter.Add(item);
                    }
                }
                catch (Exception e)
                {
                    // The user sees an error dialog, and the exception is also sent to the bug
                    // reporter.
                    MainActivity activty = (MainActivity)this.Activity;
                    activty.CreateAndShowDialog(e, "Error");

                    LimitedCrashExtraDataList bugData = null;
                    await CustomDeclaration.ReportBug(e, bugData);

                }
            }
        }
    }
}
