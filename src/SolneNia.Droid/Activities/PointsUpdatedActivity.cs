/*
 * Shows a summary screen after the user earns points. It reloads the logged-in user from the
 * mobile service table, then fills the message and stat labels according to the points type stored
 * in CustomDeclaration. That static state must be set by whichever screen opens this one. Rebound
 * springs animate the scroll view on load and bounce each share button on click. Any exception
 * during setup is passed to CustomDeclaration.ReportBug.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Graphics.Drawables;
using Android.Graphics;
using SolneNia.Droid.Classes.DataObject;
using SolneNia.Droid.Classes;
using Microsoft.WindowsAzure.MobileServices;
using Java.Lang;
using Com.Facebook.Rebound;
using Android.Views;
using Android.Widget;
using Android.Views.Animations;
using Android.Support.V4.App;

namespace SolneNia.Droid.Activities
{
	[Activity (Label = "", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]			
	public class PointsUpdatedActivity : Activity
	{
		/// <summary>
		/// Table handle created when the activity is constructed; it is used only to reload the
		/// current user's record.
		/// </summary>
		IMobileServiceTable<UserItem> userTable = CustomDeclaration.MobileService.GetTable<UserItem>();
		private InteractiveScrollView scrollView1;

		private SpringSystem _springSystem;
		private Spring _springClickShare;
		private Spring _springClickFB;
		private Spring _springInitialScrollUp;
		/// <summary>
		/// Tension 40 and friction 20 give a stiffer, less bouncy spring than the 10/4 config the
		/// share buttons switch to on click.
		/// </summary>
		private SpringConfig SPRING_CONFIG = SpringConfig.FromOrigamiTensionAndFriction(40, 20);

		protected async override void OnCreate (Bundle bundle)
		{	
			base.OnCreate (bundle);

			try
			{ 
				// Window features must be requested before SetContentView, so these calls come
				// first.
				RequestWindowFeature(WindowFeatures.IndeterminateProgress);
				RequestWindowFeature(WindowFeatures.ActionBarOverlay);

				ActionBar.SetIcon(Android.Resource.Color.Transparent);
				// In #AARRGGBB form the alpha byte is 00, so both action bar backgrounds are fully
				// transparent and the overlaid content shows beneath.
				ActionBar.SetBackgroundDrawable( new ColorDrawable(Color.ParseColor("#000000ff")));
				ActionBar.SetStackedBackgroundDrawable( new ColorDrawable(Color.ParseColor("#000000ff")));

				SetContentView (Resource.Layout.XmlPointsUpdated);

				// The user is reloaded before the labels are filled, so the counts shown come from
				// the server; if no row matches, the cached user is kept.
				if (CustomDeclaration.LoggendInUser != null)
				{
					var query = userTable.Where (x => x.id == CustomDeclaration.LoggendInUser.id);  
					var usersQueried = await query.ToListAsync ();
					if (usersQueried.Any())
						CustomDeclaration.LoggendInUser = usersQueried.FirstOrDefault();
				}

				var welcomeMsg = FindViewById<TextView>(Resource.Id.WelcomeMessageLabel);
				var pointsMsg = FindViewById<TextView>(Resource.Id.PointsMessageLabel);
				var PointsLabel = FindViewById<TextView>(Resource.Id.PointsLabel);
				var QueriesLabel = FindViewById<TextView>(Resource.Id.QueriesLabel);
				var AnswersLabel = FindViewById<TextView>(Resource.Id.AnswersLabel);
				var ClickAwayButton = FindViewById<ImageView>(Resource.Id.ClickAwayButton);
				var shareBtn = FindViewById<LinearLayout>(Resource.Id.ShareBtn);
				var TwitterShareBtn = FindViewById<LinearLayout>(Resource.Id.TwitterShareBtn);

				this._springSystem = SpringSystem.Create();

				scrollView1 = FindViewById<InteractiveScrollView> (Resource.Id.scrollView1);
				// Attaches the click-away image to the scroll view through Tag, so it can be
				// reached from the view alone.
				scrollView1.Tag = ClickAwayButton;

				this._springSystem = SpringSystem.Create();
				_springInitialScrollUp = _springSystem.CreateSpring();
				_springInitialScrollUp.AddListener(new SimpleSpringListener(scrollView1, "scrollonload", "scroll"));
				_springInitialScrollUp.SetSpringConfig(SPRING_CONFIG);
				// Moving the end value from its default of 0 to 1 starts the spring, whose
				// listener was given the scroll view with the scrollonload and scroll keys.
				_springInitialScrollUp.SetEndValue(1);
				_springInitialScrollUp.Dispose();

				// Setup spring listener for share button
				this._springClickShare = _springSystem.CreateSpring();
				this._springClickShare.AddListener(new SimpleSpringListener(TwitterShareBtn, "click", "other"));
				TwitterShareBtn.Click += (s,e) => 
				{
					// update the spring config to get it bouncy again
					_springClickShare.SetSpringConfig(SpringConfig.FromOrigamiTensionAndFriction(10, 4));

					// initiate animation sequence
					_springClickShare.SetCurrentValue(1);
					// Jumping to 1 and then targeting 0 replays the bounce from the top on every
					// click, even if the previous animation is still running.
					_springClickShare.SetEndValue(0);

					StartActivity(typeof(ShareLinkActivity));
				};

				// Setup spring listener for share button
				this._springClickFB = _springSystem.CreateSpring();
				this._springClickFB.AddListener(new SimpleSpringListener(shareBtn, "click", "other"));
				shareBtn.Click += (s,e) => 
				{
					// update the spring config to get it bouncy again
					_springClickFB.SetSpringConfig(SpringConfig.FromOrigamiTensionAndFriction(10, 4));

					// initiate animation sequence
					_springClickFB.SetCurrentValue(1);
					_springClickFB.SetEndValue(0);

					// Each tap may share a different text, since a new message is drawn per click.
					var messageToShare = CustomDeclaration.GetRandomMessage ();
					var WhatsappIntent = new Intent(Intent.ActionSend);
					WhatsappIntent.SetType("text/plain");
					// Restricting the intent to one package limits the chooser to that app's
					// targets.
					WhatsappIntent.SetPackage("com.whatsapp");

					if (WhatsappIntent != null)
					{
						WhatsappIntent.PutExtra(Intent.ExtraText, messageToShare);
						StartActivity(Intent.CreateChooser(WhatsappIntent, "Share with"));
					}
					else
					{
						Toast.MakeText(this, "WhatsApp not Installed", ToastLength.Short).Show();
					}
				};

				var FeedbackButton = FindViewById<RelativeLayout>(Resource.Id.FeedbackButton);

				// These values are read once, so the labels reflect the state present when the
				// screen opened; a null PointsUpdatedOfUser leaves every label at its layout
				// default.
				var pointsUpdated = CustomDeclaration.PointsUpdatedOfUser;
				var typeOfPointsUpdate = CustomDeclaration.TypeOfPointsUpdated;
				var relatedUser = CustomDeclaration.RelatedUserForPoints;

				if (pointsUpdated != null)
				{
					switch (typeOfPointsUpdate)
					{
						case PointsTypeEnum.QuestionPosted: //Posted a query
							// The message includes the user count for the last query's location
							// and the current location name.
							welcomeMsg.Text = "awesome! your query was posted just fine. There is/ are only " + CustomDeclaration.NumberOfUsersInLastQueryLocation + " users in " + CustomDeclaration.CurrentLocation + " so far. Share SolneNia now with your friends to increase your chances of getting faster responses. It only takes a minute & a few clicks, we promise :)";
							pointsMsg.Text = "new query posted: " + CustomDeclaration.QUESTION_ASKED + " points";
							PointsLabel.Text = CustomDeclaration.LoggendInUser.Points.ToString();
							QueriesLabel.Text = CustomDeclaration.LoggendInUser.NumberOfQueries.ToString();
							AnswersLabel.Text = CustomDeclaration.LoggendInUser.NumberOfAnswers.ToString();
							break;

						case PointsTypeEnum.AnswerPosted: //Posted Answer
							// The related user is optional here; without one, the message leaves
							// out the name.
							if (relatedUser != null)
							{
								welcomeMsg.Text = "awesome! you answered a query, " + relatedUser.UserName + 
									" would be very happy. Your points have been updated.";
							}
							else
							{
								welcomeMsg.Text = "awesome! you answered a query. Your points have been updated.";
							}
							pointsMsg.Text = "new answer shared: " + CustomDeclaration.ANSWERED_QUERY + " points";
							PointsLabel.Text = CustomDeclaration.LoggendInUser.Points.ToString();
							QueriesLabel.Text = CustomDeclaration.LoggendInUser.NumberOfQueries.ToString();
							AnswersLabel.Text = CustomDeclaration.LoggendInUser.NumberOfAnswers.ToString();
							break;

						// This case sets no pointsMsg text, so that label keeps its layout value.
						case PointsTypeEnum.Rated: //Posted Rating
							welcomeMsg.Text = "awesome! " + CustomDeclaration.RelatedUserForPoints.UserName +" would be very happy as you rated their answer.";
							PointsLabel.Text = CustomDeclaration.LoggendInUser.Points.ToString();
							QueriesLabel.Text = CustomDeclaration.LoggendInUser.NumberOfQueries.ToString();
							AnswersLabel.Text = CustomDeclaration.LoggendInUser.NumberOfAnswers.ToString();
							break;
					}
				}
			}
			catch (System.Exception ex) 
			{
				// The exception is handed to ReportBug and awaited rather than rethrown.
				await CustomDeclaration.ReportBug (ex);
			}
		}
	}
}
