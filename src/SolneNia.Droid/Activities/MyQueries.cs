/*
 * Lists the questions posted by the signed-in user, newest first, and opens the answer screen for
 * a tapped question. OnCreate sets up the action bar and header. LoadView then wires the list
 * adapter, the touch and click handlers and a spring on the scroll view before loading data. Both
 * the first load and the Refresh menu item go through RefreshItemsFromTableAsync, which refills
 * the shared adapter. A tapped question reaches the next activity through
 * CustomDeclaration.SelectedQuery rather than through the intent.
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
using SolneNia.Droid.Classes;
using SolneNia.Droid.Classes.DataObject;
using SolneNia.Droid.Helpers;
using Microsoft.WindowsAzure.MobileServices;
using UrlImageViewHelper;
using Android.Graphics;
using Android.Graphics.Drawables;
using Com.Facebook.Rebound;
using BugSense.Core.Model;

namespace SolneNia.Droid.Activities
{
	[Activity (Label = "", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]			
	public class MyQueries : Activity
	{
		
		/// <summary>
		/// The table is fetched during field initialization, so CustomDeclaration.MobileService
		/// must already be set when this activity is constructed.
		/// </summary>
		IMobileServiceTable<QuestionItem> questionTable = CustomDeclaration.MobileService.GetTable<QuestionItem>();	

		MyQueriesAdapter  adapter;

		InteractiveScrollView scrollView1; 
		SpringSystem _springSystem;
		Spring _spring;
		SpringConfig SPRING_CONFIG = SpringConfig.FromOrigamiTensionAndFriction (40, 20);
		
		protected async override void OnCreate(Bundle bundle)
		{
			base.OnCreate(bundle);
			RequestWindowFeature(WindowFeatures.ActionBar);

			ActionBar.SetIcon(Android.Resource.Color.Transparent);
			// ParseColor reads this as AARRGGBB, and with an alpha of 00 the action bar background
			// is fully transparent.
			ActionBar.SetBackgroundDrawable (new ColorDrawable (Color.ParseColor ("#000000ff")));
			ActionBar.SetStackedBackgroundDrawable (new ColorDrawable (Color.ParseColor ("#000000ff")));
			try
			{
				SetContentView(Resource.Layout.MyQueries);
				var txtListHeader = FindViewById<TextView>(Resource.Id.txtListHeader);
				FindViewById<ImageButton>(Resource.Id.ccBack).Visibility = ViewStates.Gone;

				if(CustomDeclaration.LoggendInUser != null)
				{
					// When nobody is signed in, the header keeps whatever text the layout gives
					// it.
					txtListHeader.Text = CustomDeclaration.LoggendInUser.UserName.ToString();
				}				
				// Exceptions raised inside LoadView after its first await do not reach this catch,
				// but RefreshItemsFromTableAsync reports its own failures.
				LoadView();
			}
			catch (Exception ex)
			{
				await CustomDeclaration.ReportBug(ex, null);
			}
		}

		private async void LoadView()
		{
			adapter = new MyQueriesAdapter(this, Resource.Layout.MyQueryListLayout);

			var listViewQueries = FindViewById<ListView>(Resource.Id.listViewQueries);
			listViewQueries.Adapter = adapter;
			listViewQueries.ItemClick += listViewQueries_ItemClick;
			listViewQueries.Touch += listViewQueries_Touch;

			ImageView imageViewUser = FindViewById<ImageView>(Resource.Id.imgUser);
			if(CustomDeclaration.LoggendInUser != null && !string.IsNullOrEmpty(CustomDeclaration.LoggendInUser.ImageUri))
			{
				imageViewUser.SetUrlDrawable(CustomDeclaration.LoggendInUser.ImageUri);
			}

			Android.Views.ViewGroup.MarginLayoutParams parms = (Android.Views.ViewGroup.MarginLayoutParams) listViewQueries.LayoutParameters;
			// SetMargins takes pixels. The cast assumes the list's parent supplies margin-capable
			// layout parameters.
			parms.SetMargins (0, 20, 0, 0);

			var imageViewSearch = FindViewById<ImageView> (Resource.Id.imgSearch);
			imageViewSearch.Visibility = ViewStates.Invisible;

			var txtTitle = FindViewById<TextView> (Resource.Id.txtTitle);
			txtTitle.Text = "The questions you have asked are listed below. Click on an item to see the answers.";
			txtTitle.TextSize = 15;
			txtTitle.SetTextColor(Color.ParseColor("#A8A8A8"));

			var titleBar = FindViewById<LinearLayout> (Resource.Id.title_bar);
			titleBar.Visibility = ViewStates.Gone;

			scrollView1 = FindViewById<InteractiveScrollView> (Resource.Id.scrollView1);
			scrollView1.Tag = imageViewUser;
			_springSystem = SpringSystem.Create ();
			_spring = _springSystem.CreateSpring ();
			_spring.AddListener (new SimpleSpringListener (scrollView1, 
				"scrollonload", "scroll"));
			_spring.SetSpringConfig (SPRING_CONFIG);
			// Setting the end value to 1 starts the spring moving toward 1, and the listener
			// receives its updates.
			_spring.SetEndValue (1);
			_spring.Dispose ();

			// The data load runs last because it needs the adapter and the status view that are
			// set up above.
			await RefreshItemsFromTableAsync();	
		}

		void listViewQueries_Touch (object sender, View.TouchEventArgs e)
		{
			// Stopping the outer scroll view from intercepting lets the list scroll by itself.
			// Leaving Handled false still lets the ListView process the touch, including item
			// clicks.
			scrollView1.RequestDisallowInterceptTouchEvent (true);
			e.Handled = false;
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			menu.Add("Refresh");
			return base.OnCreateOptionsMenu(menu);
		}

		public override bool OnMenuItemSelected(int featureId, IMenuItem item)
		{
			// Items are matched by their title text, so this string must equal the one added in
			// OnCreateOptionsMenu. Every item returns true.
			var text = item.TitleFormatted.ToString();

			switch (text)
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

		async void listViewQueries_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			try
			{
				// The position indexes adapter.items directly, and an out-of-range index throws
				// into the catch below.
				var selectedQuery = adapter.items[e.Position];

				CustomDeclaration.SelectedQuery = selectedQuery;					
				StartActivity (typeof(AnswerForAQueryActivity));
			}
			catch (Exception ex)
			{
				await CustomDeclaration.ReportBug(ex, null);
			}
		}
			
		private async Task RefreshItemsFromTableAsync()
		{
			try
			{
				// The filter becomes part of the service query, so only this user's rows are
				// downloaded.
				List<QuestionItem> items = await questionTable.Where(x=>x.ById == CustomDeclaration.LoggedInUseId).ToListAsync();

				TextView txtRecordError = FindViewById<TextView> (Resource.Id.msgStatus);

				if(items != null && items.Count == 0)
				{
					txtRecordError.Text = "You haven't posted any query as of now, start by asking some interesting queries.";
					txtRecordError.Visibility = ViewStates.Visible;
				}
				else
				{
					txtRecordError.Visibility = ViewStates.Gone;
				}

				// Clearing first keeps rows from doubling: two refreshes of 3 questions show 3
				// rows, not 6. A failed query throws before this point, so the old rows stay
				// visible.
				adapter.Clear();

				// A larger UpdatedAt sorts earlier, so the most recently changed question appears
				// at the top.
				foreach(var item in items.OrderByDescending(x=>x.UpdatedAt))
				{        
					adapter.Add(item);        
				}  
			}
			catch (Exception ex)
			{
				await CustomDeclaration.ReportBug(ex, null);
			}
		}
	}
}
