/*
 * Lets the logged-in user write a question and post it to the mobile service's question table,
 * tagged with a city. On create it builds the layout, starts a network location request if no
 * current location is shared yet, and loads the city list from the "Cities" API into a spinner. A
 * location fix is turned into place names over HTTP, and the user picks one from a dialog; that
 * choice becomes the shared CustomDeclaration.CurrentLocation and is saved to client storage. On
 * send, the city comes from that current location or from the spinner. The question is then
 * inserted, values for the points screen are set in CustomDeclaration, and that screen is started.
 */
using System;
using Android.Net;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Locations;
using Com.Facebook.Rebound;
using System.Net.Http;
using System.Collections.Generic;
using SolneNia.Droid.Classes.DataObject;
using Android.Provider;
using Android.Graphics.Drawables;
using Android.Graphics;
using System.IO;
using SolneNia.Droid.Classes;
using Android.Text;
using Android.Content.PM;
using Newtonsoft.Json;
using System.Linq;
using Android.Support.V4.Widget;
using Android.Views.InputMethods;
using Microsoft.WindowsAzure.MobileServices;
using UrlImageViewHelper;

namespace SolneNia.Droid.Activities
{
	/// <summary>
	/// The screen is locked to portrait.
	/// </summary>
	[Activity(Label = "", ScreenOrientation = ScreenOrientation.Portrait)]
	public class NewQueryActivity : Android.App.Activity, ILocationListener
	{
		EditText editTextNewQuery;
		TextView newQueryLocation, queryCount;
		ImageButton button;
		CheckBox chkShareQueryOnFB;
		Spinner locationFromDB;
		List<CityUsers> listofCities;

		/// <summary>
		/// Lets only the first fix after each FetchLocation be geocoded; FetchLocation resets it to
		/// false.
		/// </summary>
		bool isLocationRecieved = false;

		InteractiveScrollView scrollView1;

		SpringSystem _springSystem;
		Spring _springSaving;
		Spring _springInitialScrollUp;

		RadioGroup radioGroup;
		RadioButton radioCurrent, radioSearchCity;

		/// <summary>
		/// A field initializer, so the table handle exists before OnCreate runs.
		/// </summary>
		private IMobileServiceTable<QuestionItem> questionTable = CustomDeclaration.MobileService.GetTable<QuestionItem>();
		private LocationManager locMgr;
		/// <summary>
		/// Because this awaits the Cities call, the radio buttons, the character counter and the
		/// text listener are set up only after that call returns.
		/// </summary>
		protected override async void OnCreate(Bundle bundle)
		{
			try
			{
				base.OnCreate(bundle);

				// Android requires window features to be requested before SetContentView.
				RequestWindowFeature(WindowFeatures.IndeterminateProgress);
				RequestWindowFeature(WindowFeatures.ActionBarOverlay);

				ActionBar.SetIcon(Android.Resource.Color.Transparent);
				ActionBar.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#000000ff")));
				ActionBar.SetStackedBackgroundDrawable(new ColorDrawable(Color.ParseColor("#000000ff")));

				SetContentView(Resource.Layout.NewQueryLayout);

				editTextNewQuery = FindViewById<EditText>(Resource.Id.edit_text_new_query);
				newQueryLocation = FindViewById<TextView>(Resource.Id.query_location);
				chkShareQueryOnFB = FindViewById<CheckBox>(Resource.Id.faceBookShareCheck);
				chkShareQueryOnFB.Visibility = ViewStates.Gone;
				button = FindViewById<ImageButton>(Resource.Id.new_query_button);

				button.Click += button_Click;

				//fetch location
				if (string.IsNullOrWhiteSpace(CustomDeclaration.CurrentLocation))
					FetchLocation();

				// After FetchLocation has cleared CurrentLocation, this shows an empty underlined
				// label until a place is picked from the geocode dialog.
				newQueryLocation.TextFormatted = Html.FromHtml("<u>" + CustomDeclaration.CurrentLocation + "</u>");
				newQueryLocation.Click += newQueryLocation_Click;


				ImageView imagePreview = FindViewById<ImageView>(Resource.Id.imagePreview);
				if (!string.IsNullOrEmpty(CustomDeclaration.LoggendInUser.ImageUri))
					imagePreview.SetUrlDrawable(CustomDeclaration.LoggendInUser.ImageUri);

				_springSystem = SpringSystem.Create();

				scrollView1 = FindViewById<InteractiveScrollView>(Resource.Id.scrollView1);
				scrollView1.Tag = imagePreview;

				_springInitialScrollUp = _springSystem.CreateSpring();
				// SPRING_CONFIG is a field initializer, so it already holds tension 40 and
				// friction 20 at this point.
				_springInitialScrollUp.AddListener(new SimpleSpringListener(scrollView1, "scrollonload", "scroll"));
				_springInitialScrollUp.SetSpringConfig(SPRING_CONFIG);
				_springInitialScrollUp.SetEndValue(1);
				_springInitialScrollUp.Dispose();

				_springSaving = _springSystem.CreateSpring();
				// button_Click moves this spring from 0 to 1 while saving and puts it back at 1
				// once the insert ends.
				_springSaving.AddListener(new SimpleSpringListener(button, "saving", "image"));

				locationFromDB = FindViewById<Spinner>(Resource.Id.locationFromDB);

				listofCities = new List<CityUsers>();
				// Sends the query parameter location=location; the result is also stored in
				// CustomDeclaration.listOfCityUsers.
				var queryParams = new Dictionary<string, string>() { { "location", "location" } };
				listofCities = await CustomDeclaration.MobileService.InvokeApiAsync<List<CityUsers>>("Cities", HttpMethod.Get, queryParams);
				CustomDeclaration.listOfCityUsers = listofCities;
				// City names are shown in list order, so spinner position n is listofCities[n].
				ArrayAdapter cityAdapter = new ArrayAdapter(this, Resource.Layout.spinner_item_selected,
					listofCities.Select(x => x.City).ToList());
				cityAdapter.SetDropDownViewResource(Resource.Layout.spinner_item_dropdown);
				locationFromDB.Adapter = cityAdapter;

				radioGroup = FindViewById<RadioGroup>(Resource.Id.myRadioGroup);
				radioCurrent = FindViewById<RadioButton>(Resource.Id.radioCurrent);
				radioSearchCity = FindViewById<RadioButton>(Resource.Id.radioSearchCity);

				// Posting starts out using the current location rather than the spinner.
				radioCurrent.Checked = true;

				queryCount = FindViewById<TextView>(Resource.Id.query_count);
				// Starts the countdown at the same 140 limit used in QueryContent_TextChanged.
				queryCount.Text = "140";

				var editTextQuery = FindViewById<EditText>(Resource.Id.edit_text_new_query);
				editTextQuery.TextChanged += QueryContent_TextChanged;
			}
			catch (Exception exc)
			{
				//Without the cities the screen cannot post: leave it and say why
				Toast.MakeText(this, "Please check your internet connection", ToastLength.Short).Show();
				Finish();
				await CustomDeclaration.ReportBug(exc);
			}

		}

		void newQueryLocation_Click(object sender, EventArgs e)
		{
			FetchLocation();
		}

		void QueryContent_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
		{
			// Counts the UTF-16 chars of the whole text. For example, 25 chars shows 115 and 140
			// shows 0; from 141 on, the label keeps its last value.
			var count = e.Text.ToList().Count();
			if (count <= 140)
			{
				queryCount.Text = (140 - count).ToString();
			}
		}

		private void GetUserLocation()
		{
			string userLocation = string.Empty;
		}

		private void SaveLocation(string location)
		{
			// The place is persisted under the key "Location".
			CustomDeclaration.clientStorage["Location"] = location;
			CustomDeclaration.clientStorage.Save();
		}

		string cityOfQuery = "";
		/// <summary>
		/// The button is disabled first so repeated taps cannot insert twice, and every early
		/// return enables it again.
		/// </summary>
		async void button_Click(object sender, EventArgs e)
		{
			((ImageButton)sender).Enabled = false;

			if (string.IsNullOrWhiteSpace(editTextNewQuery.Text))
			{
				editTextNewQuery.Error = "Please enter your question before submitting";
				((ImageButton)sender).Enabled = true;
				return;
			}
			var sendButton = ((ImageButton)sender);
			sendButton.SetImageResource(Resource.Drawable.image_spinner);
			// With tension 10 and friction 0, the spring runs from 0 to 1 while the spinner image
			// is shown.
			_springSaving.SetSpringConfig(Com.Facebook.Rebound.SpringConfig.FromOrigamiTensionAndFriction(10, 0));
			_springSaving.SetCurrentValue(0.0f);
			_springSaving.SetEndValue(1.0f);

			QuestionItem item = new QuestionItem()
			{
				ById = CustomDeclaration.LoggedInUseId,
				Content = editTextNewQuery.Text.Trim(),
				IsAnswered = false,
			};

			//get location
			int i = radioGroup.CheckedRadioButtonId;
			//The current location's text is only a place once one was chosen
			if (i == radioCurrent.Id && !string.IsNullOrWhiteSpace(CustomDeclaration.CurrentLocation))
				CustomDeclaration.CurrentLocation = newQueryLocation.Text.Trim();
			else
			{
				// Any checked button other than radioCurrent selects the spinner's city. If
				// radioCurrent is checked while CurrentLocation is empty, control also falls
				// through to the dialog below.
				if (i != radioCurrent.Id && !string.IsNullOrEmpty(locationFromDB.SelectedItem.ToString()))
				{
					CustomDeclaration.CurrentLocation = locationFromDB.SelectedItem.ToString().Trim();
				}
				else
				{
					var ad = new AlertDialog.Builder(this);
					ad.SetTitle("please select a city or use current location to post the query?");
					ad.Show();
					sendButton.SetImageResource(Resource.Drawable.send_button);
					// Puts the spring at its end value so the saving animation comes to rest
					// before returning.
					_springSaving.SetCurrentValue(1.0f);
					sendButton.Enabled = true;
					return;
				}
			}

			// The chosen city is also written back to the shared CurrentLocation before it is
			// stored on the question.
			item.AtLocation = CustomDeclaration.CurrentLocation;

			SetProgressBarIndeterminateVisibility(true);
			try
			{
				await questionTable.InsertAsync(item);
			}
			catch (Exception exc)
			{
				SetProgressBarIndeterminateVisibility(false);
				sendButton.SetImageResource(Resource.Drawable.send_button);
				_springSaving.SetCurrentValue(1.0f);
				sendButton.Enabled = true;
				var builder = new AlertDialog.Builder(this);
				builder.SetMessage("Please check your internet connection");
				builder.SetPositiveButton("OK", (s, ef) => { });
				builder.Create().Show();
				// A WebException is treated as lost connectivity and is only shown to the user;
				// other failures are reported as well.
				if (!(exc is System.Net.WebException))
					await CustomDeclaration.ReportBug(exc);
				return;
			}
			SetProgressBarIndeterminateVisibility(false);
			sendButton.SetImageResource(Resource.Drawable.send_button);
			_springSaving.SetSpringConfig(Com.Facebook.Rebound.SpringConfig.FromOrigamiTensionAndFriction(5, 5));
			_springSaving.SetCurrentValue(1.0f);

			// These shared values tell PointsUpdatedActivity whose points changed and why.
			CustomDeclaration.RelatedUserForPoints = null;
			CustomDeclaration.PointsUpdatedOfUser = CustomDeclaration.LoggendInUser;
			CustomDeclaration.TypeOfPointsUpdated = PointsTypeEnum.QuestionPosted;

			// Matching ignores case through ToLower. A place with no entry in the list, such as a
			// neighbourhood picked from the geocode dialog, gives a count of 1.
			var cityUser = listofCities.Where(x => x.City.ToLower() == CustomDeclaration.CurrentLocation.ToLower()).FirstOrDefault();
			CustomDeclaration.NumberOfUsersInLastQueryLocation = cityUser != null ? cityUser.NoOfUsers : 1;
			StartActivity(typeof(PointsUpdatedActivity));
			Finish();
		}

		/// <summary>
		/// Clears CurrentLocation and disables sending until OnResponseRecivied runs. It asks the
		/// network provider for updates at most every 2000 ms and at least 100 m apart.
		/// </summary>
		void FetchLocation()
		{
			SetProgressBarIndeterminateVisibility(true);
			newQueryLocation.Text = "Getting your current location...";
			button.Enabled = false;
			CustomDeclaration.CurrentLocation = null;

			var criteria = new Criteria();
			criteria.Accuracy = Accuracy.Coarse;
			criteria.PowerRequirement = Power.Medium;

			locMgr = GetSystemService(Context.LocationService) as LocationManager;
			isLocationRecieved = false;
			locMgr.RequestLocationUpdates(LocationManager.NetworkProvider, 2000, 100, this);
		}

		/// <summary>
		/// Updates are not removed here; later fixes return early until FetchLocation resets the
		/// flag, and OnDestroy stops them.
		/// </summary>
		public void OnLocationChanged(Location location)
		{
			if (isLocationRecieved)
				return;

			isLocationRecieved = true;

			// If a place has already been chosen since the last FetchLocation, no geocode request
			// is made.
			if (!string.IsNullOrWhiteSpace(CustomDeclaration.CurrentLocation))
				return;
			
			// Coordinates are formatted with twelve decimal places for the latlng parameter.
			var geolat = location.Latitude.ToString("0.000000000000");
			var geolong = location.Longitude.ToString("0.000000000000");
			var baseUrl = CustomDeclaration.GeoCodeBaseUrl; var resource = "geocode/json?latlng=" + geolat + "," + geolong + "&sensor=true";

			var client = new RestSharp.RestClient(baseUrl);
			var request = new RestSharp.RestRequest(resource, RestSharp.Method.GET);
			// OnResponseRecivied puts its UI work through RunOnUiThread because it is called from
			// this callback.
			client.ExecuteAsync(request, (response, handle) =>
			{
				geolat = null; geolong = null;
				OnResponseRecivied(response.Content);
			});
		}

		/// <summary>
		/// Enables the send button and stops the progress indicator whatever the response holds.
		/// </summary>
		void OnResponseRecivied(string jsonResponse)
		{
			try
			{
				RunOnUiThread(() => { button.Enabled = true; });

				RunOnUiThread(() =>
				{
					SetProgressBarIndeterminateVisibility(false);
				});

				GoogleGeoCodeResponse geoResponse = JsonConvert.DeserializeObject<GoogleGeoCodeResponse>(jsonResponse);
				if (geoResponse != null)
				{
					// Takes the second geocode result, keeps its distinct long names and drops the
					// last two. For example, [A, B, C, D] becomes [A, B]. Fewer than two results
					// or names throws, and the outer catch shows the toast.
					string[] neighbour = geoResponse.results[1].address_components.Select(x => x.long_name).Distinct().ToArray();
					var arrayToExcept = new string[] { neighbour[neighbour.Length - 1], neighbour[neighbour.Length - 2] };
					neighbour = neighbour.Except(arrayToExcept).ToArray();

					RunOnUiThread(() =>
					{
						try
						{
							new AlertDialog.Builder(this).SetTitle("which one of these is the name of the city you want to ask the question for?")
							   .SetItems(neighbour, (s, e) =>
							   {
								   // e.Which is the tapped row, so it indexes the same neighbour
								   // array that fed the dialog.
								   CustomDeclaration.CurrentLocation = neighbour[e.Which];
								   RunOnUiThread(() => { newQueryLocation.TextFormatted = Html.FromHtml("<u>" + CustomDeclaration.CurrentLocation + "</u>"); });
								   SaveLocation(CustomDeclaration.CurrentLocation);
							   }).Show();
						}
						catch (Exception)
						{
						}
					});

				}
				else
				{
					RunOnUiThread(() => { Android.Widget.Toast.MakeText(this, "unable to fetch your current location", ToastLength.Short).Show(); });
				}
			}
			catch (Exception exc)
			{
				RunOnUiThread(() => { Android.Widget.Toast.MakeText(this, "unable to fetch your current location", ToastLength.Short).Show(); });
			}
		}

		protected override void OnDestroy()
		{
			base.OnDestroy();
			// locMgr is set only by FetchLocation, so this is null when no request was ever made.
			if (locMgr != null)
				locMgr.RemoveUpdates(this);
		}



		#region ""

		public void OnProviderDisabled(string provider)
		{
		}

		public void OnProviderEnabled(string provider)
		{
		}

		public void OnStatusChanged(string provider, Availability status, Bundle extras)
		{
		}


		#endregion



		#region"Tappping"
		/// <summary>
		/// Used by the initial scroll spring in OnCreate; the saving spring sets its own configs in
		/// button_Click.
		/// </summary>
		Com.Facebook.Rebound.SpringConfig SPRING_CONFIG =
		   Com.Facebook.Rebound.SpringConfig.FromOrigamiTensionAndFriction(40, 20);
		#endregion
	}
}
