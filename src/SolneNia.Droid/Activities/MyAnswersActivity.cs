/*
 * Shows the signed-in user's own answers in a list, newest first, loaded from the remote answer
 * table by filtering on the user's id. OnCreate sets up the action bar and layout, then LoadView
 * wires the adapter, list handlers and a spring on the scroll view before calling
 * RefreshItemsFromTableAsync, which the Refresh menu item also calls. Tapping an answer fetches
 * its question by ForQuestionId and hands it to AnswerForAQueryActivity through the shared
 * CustomDeclaration.SelectedQuery. Caught exceptions are kept in a local and passed to
 * CustomDeclaration.ReportBug once the try/catch has finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using UrlImageViewHelper;
using Android.Graphics.Drawables;
using SolneNia.Droid.Classes.DataObject;
using Android.Content.PM;
using SolneNia.Droid.Classes;
using SolneNia.Droid.Activities.Helpers;
using SolneNia.Droid.Helpers;
using BugSense.Core.Model;
using Com.Facebook.Rebound;
using Microsoft.WindowsAzure.MobileServices;
using System.Net;
using RestSharp;

namespace SolneNia.Droid.Activities
{
	[Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
	public class MyAnswersActivity : Activity
	{
		/// <summary>
		/// Both tables come from the shared CustomDeclaration.MobileService client when the
		/// activity is constructed, and every query on this screen goes through them.
		/// </summary>
		private IMobileServiceTable<QuestionItem> questionTable = CustomDeclaration.MobileService.GetTable<QuestionItem>();
		private IMobileServiceTable<AnswerItem> answerTable = CustomDeclaration.MobileService.GetTable<AnswerItem>();
		private AnswersAdapter adapter;

		//Reference to the scroll view control
		private InteractiveScrollView scrollView1;

		private SpringSystem _springSystem;
		private Spring _spring;
		/// <summary>
		/// Tension 40 and friction 20 in Origami units, applied to the spring built in LoadView.
		/// </summary>
		private SpringConfig SPRING_CONFIG = SpringConfig.FromOrigamiTensionAndFriction(40, 20);

		protected override async void OnCreate(Bundle bundle)
		{
			// Only Java.Lang.Exception is caught in OnCreate; other exception types are not
			// handled here.
			Java.Lang.Exception ex = null;
			LimitedCrashExtraDataList extra = null;
			base.OnCreate(bundle);

			// Android requires window features to be requested before SetContentView, so this call
			// must stay ahead of the layout being set.
			RequestWindowFeature(WindowFeatures.ActionBarOverlay);
			ActionBar.SetIcon(Android.Resource.Color.Transparent);
			ActionBar.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#000000ff")));
			ActionBar.SetStackedBackgroundDrawable(new ColorDrawable(Color.ParseColor("#000000ff")));
			try
			{
				SetContentView(Resource.Layout.QueriesUsersAnswer);
				var actionBarTextView = FindViewById<TextView>(Resource.Id.AppTitle);

				var btnback = FindViewById<ImageButton>(Resource.Id.BtnBack);
				btnback.Visibility = ViewStates.Gone;
				var lblUserName = FindViewById<TextView>(Resource.Id.AppBarTitle);
				lblUserName.Visibility = ViewStates.Gone;
				if (CustomDeclaration.LoggendInUser != null)
				{
					actionBarTextView.Text = CustomDeclaration.LoggendInUser.UserName.ToString();
										
				}
				// LoadView is async void, so OnCreate does not wait for the data load, and
				// exceptions raised after its first await do not reach this catch.
				LoadView();
				
			}
			catch (Java.Lang.Exception exc) 
			{
				ex = exc;			
			}	

			if (ex !=null)
				await CustomDeclaration.ReportBug(ex, extra);
		}

		private async void LoadView()
		{
			var ImgProf = FindViewById<ImageView>(Resource.Id.profpic);
			if (!string.IsNullOrEmpty(CustomDeclaration.LoggendInUser.ImageUri))
			{
				ImgProf.SetUrlDrawable(CustomDeclaration.LoggendInUser.ImageUri);
			}
						
			adapter = new AnswersAdapter(this, Resource.Layout.MyAnswersListItem);
			var lvQueries = FindViewById<ListView>(Resource.Id.containerAnswer);
			// SetMargins takes pixels, so the list gets a 20 px top margin regardless of screen
			// density.
			var qparams = (ViewGroup.MarginLayoutParams)lvQueries.LayoutParameters;
			qparams.SetMargins(0, 20, 0, 0);
			lvQueries.Adapter = adapter;
			//Add event handle to list view view


			lvQueries.ItemClick += listViewQueries_ItemClick;
			//Add touch event
			lvQueries.Touch += listViewQueries_Touch;

			var preLoadBar = FindViewById<ImageView>(Resource.Id.ProgressLoadAnswer);
			preLoadBar.Visibility = ViewStates.Invisible;

			var NoAnswerData = FindViewById<TextView>(Resource.Id.NoAnswerData);
			NoAnswerData.Text = "The answeres you have shared are listed below. Click on an item to see the original question.";
			NoAnswerData.TextSize = 15;
			NoAnswerData.SetTextColor(Color.ParseColor("#A8A8A8"));

			var containerLstAns = FindViewById<LinearLayout>(Resource.Id.containerLstAswer);
			containerLstAns.Visibility = ViewStates.Gone;

			//Get the instance of the scroll view ocntrol
			scrollView1 = FindViewById<InteractiveScrollView>(Resource.Id.scrollView1);
			scrollView1.Tag = ImgProf;

			_springSystem = SpringSystem.Create();
			_spring = _springSystem.CreateSpring();
			// The listener receives the scroll view and two string keys; setting the end value to
			// 1 starts the spring moving toward its target.
			_spring.AddListener(new SimpleSpringListener(scrollView1, "scrollonload", "scroll"));
			_spring.SetSpringConfig(this.SPRING_CONFIG);

			//Used to simulate scroll up
			_spring.SetEndValue(1);

			//We do not need the spring object right now so destroy it so it will stop updating the listeners
			_spring.Dispose();

			// The load runs last so the adapter and list handlers exist before any rows are added.
			await RefreshItemsFromTableAsync();
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			menu.Add("Refresh");
			return base.OnCreateOptionsMenu(menu);
		}

		public override bool OnMenuItemSelected(int featureId, IMenuItem item)
		{
			// Items are matched by title text, so each case string must equal the title added in
			// OnCreateOptionsMenu.
			switch (item.TitleFormatted.ToString())
			{
				case "Refresh":
					RefreshItems();
					break;
				
			}
			return true;
		}

		private async void RefreshItems()
		{
			await RefreshItemsFromTableAsync();
		}

		private void listViewQueries_Touch(object sender, View.TouchEventArgs e)
		{

			// Stops the scroll view from taking over the gesture so the nested list can scroll;
			// Handled = false lets the ListView still process the touch.
			scrollView1.RequestDisallowInterceptTouchEvent(true);
			e.Handled = false;
		}

		private async void listViewQueries_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			Exception ex = null;
			LimitedCrashExtraDataList extra = null;
			try
			{
				// Position indexes adapter.items, which holds answers in the newest-first order
				// set by the refresh.
				AnswerItem selectedItem = adapter.items[e.Position];

				List<QuestionItem> queries = await questionTable.Where(x => x.id == selectedItem.ForQuestionId).ToListAsync();
				// If no question has that id, FirstOrDefault yields null and SelectedQuery is set
				// to null before the next activity opens.
				CustomDeclaration.SelectedQuery = queries.FirstOrDefault();

				StartActivity(typeof(AnswerForAQueryActivity));
			}
			catch (WebException) 
			{
				var builder = new AlertDialog.Builder(this);
				builder.SetMessage("Please check your internet connection");
				builder.SetPositiveButton("okay", delegate{
				});
				builder.Create().Show();
				
			}
			catch (Exception exc) 
			{
				ex = exc;
			}

			if (ex != null)
				await CustomDeclaration.ReportBug(ex, extra);
		}

		private async Task RefreshItemsFromTableAsync()
		{
			Exception ex = null;
			LimitedCrashExtraDataList extra = null;
			try
			{

				// Filtering by user id runs on the server, while sorting is done afterwards in
				// memory.
				List<AnswerItem> lstAnswers = await answerTable.Where(x => x.ById == CustomDeclaration.LoggedInUseId).ToListAsync();
				TextView NoAnswerData = FindViewById<TextView>(Resource.Id.NoAnswerText);
				if (lstAnswers != null && lstAnswers.Count == 0)
				{
					NoAnswerData.Text = "You haven't answered any query as of now, start by answering some interesting queries.";
					NoAnswerData.Visibility = ViewStates.Visible;
				}
				else
				{
					NoAnswerData.Visibility = ViewStates.Gone;
				}
				// Clearing first means repeated refreshes replace the rows instead of appending
				// duplicates; answers created at 09:00, 11:00 and 10:00 appear as 11:00, 10:00,
				// 09:00.
				adapter.Clear();
				foreach (var answer in lstAnswers.OrderByDescending(x => x.CreatedAt))
				{
					adapter.Add(answer);
				}
			}
			catch (Exception exc)
			{
				ex = exc;
			}

			if (ex != null)
				await CustomDeclaration.ReportBug(ex, extra);
		}
	}
}
