/*
 * Shows one answer for review and lets the person who asked its question give it a star rating and
 * a comment, which are saved back to the mobile service answer table. OnCreate may first fetch the
 * answer named by a pending notification ID into the shared CustomDeclaration.SelectedAnswer. It
 * then either locks the screen read-only or leaves the inputs editable, sets up the spring
 * animations, and calls LoadView to bind the answer's fields and click handlers. Saving restores
 * the answer's fields whether or not the save succeeds, and on success opens the points screen and
 * closes this one.
 */
using System;
using System.Linq;
using System.Net;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Com.Facebook.Rebound;
using Microsoft.WindowsAzure.MobileServices;
using SolneNia.Droid.Classes;
using Android.Graphics;
using Android.Graphics.Drawables;
using UrlImageViewHelper;
using SolneNia.Droid.Classes.DataObject;
using Android.Views.Animations;
using BugSense;
using RestSharp;

namespace SolneNia.Droid
{
	[Activity(Label = "", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]			
	public class AnswerReviewActivity : Activity
	{
		#region Declarations
		/// <summary>
		/// Queried by ID in OnCreate and written by UpdateAsync in button_Click.
		/// </summary>
		IMobileServiceTable<AnswerItem> answerTable = CustomDeclaration.MobileService.GetTable<AnswerItem>();
		IMobileServiceTable<UserItem> userTable = CustomDeclaration.MobileService.GetTable<UserItem>();
		RatingBar answerRating;
		EditText answerComments;
		SpringConfig SPRING_CONFIG = SpringConfig.FromOrigamiTensionAndFriction(40, 20);
		InteractiveScrollView scrollView1;
		SpringSystem _springSystem;

		/// <summary>
		/// Created in OnCreate and driven by the save button, so button_Click depends on OnCreate
		/// having reached its creation.
		/// </summary>
		Spring _springSaving;
		Spring _springInitialScrollUp;
		#endregion
		/// <summary>
		/// The three try blocks keep a failure in view setup from skipping LoadView. Only the last
		/// error caught is kept, and it is reported once at the end.
		/// </summary>
		protected async override void OnCreate(Bundle bundle)
		{
			Exception error = null;
			try
			{
				base.OnCreate(bundle);
				CustomDeclaration.IsReviewScreenOpen = true;
				RequestWindowFeature(WindowFeatures.IndeterminateProgress);
				RequestWindowFeature(WindowFeatures.ActionBarOverlay);
				ActionBar.SetIcon(global::Android.Resource.Color.Transparent);
				ActionBar.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#000000ff")));
				ActionBar.SetStackedBackgroundDrawable(new ColorDrawable(Color.ParseColor("#000000ff")));
				SetContentView(Resource.Layout.AnswerReview);

				// A non-empty ID means the screen was opened from a notification, so the answer is
				// fetched rather than taken from SelectedAnswer.
				string answerID = CustomDeclaration.IDFromNotification;
				if (string.IsNullOrEmpty(answerID) == false)
				{
					// Clearing the ID stops a later open from refetching. Nulling SelectedAnswer
					// first means a failed or empty fetch leaves it null, and FirstOrDefault also
					// gives null when no row matches.
					CustomDeclaration.IDFromNotification = string.Empty;
					CustomDeclaration.SelectedAnswer = null;
					SetProgressBarIndeterminateVisibility(true);
					var answers = await (from x in answerTable where x.id == answerID select x).ToListAsync();
					SetProgressBarIndeterminateVisibility(false);
					CustomDeclaration.SelectedAnswer = answers.FirstOrDefault();
				}
			}
			catch (Exception ex)
			{
				SetProgressBarIndeterminateVisibility(false);
				// If an earlier answer is still selected, setup continues with it. Otherwise the
				// error is reported and the screen stays unbound.
				if (CustomDeclaration.SelectedAnswer == null)
				{
					await CustomDeclaration.ReportBug(ex);
					return;
				}
			}

			try
			{
				var answer = CustomDeclaration.SelectedAnswer;
				// Example: with ById "u1" and logged-in user "u2", this branch locks the screen
				// read-only. With the asker's own answer and Rating 0, neither branch runs, so the
				// rating bar and comment box stay editable.
				if (answer != null && answer.ForQuestion != null && answer.ForQuestion.ById != CustomDeclaration.LoggedInUseId)
				{
					//this answer is created not by my question
					FindViewById<ImageButton>(Resource.Id.answerRelevantButton).Visibility = ViewStates.Gone;
					FindViewById<EditText>(Resource.Id.answerComments).Visibility = ViewStates.Gone;
					var commentLabel = FindViewById<TextView>(Resource.Id.answerComments2);
					var rating = FindViewById<RatingBar>(Resource.Id.ratingBar1);
					rating.Rating = (float)answer.Rating;
					rating.Enabled = false;
					commentLabel.Visibility = ViewStates.Visible;
					commentLabel.Text = answer.Comment;
					var messsage = FindViewById<TextView>(Resource.Id.answerComments3);
					messsage.Visibility = ViewStates.Visible;
					messsage.Text = "Only the person who asked this question can review its answers.";
				}
				else if (answer != null && answer.ForQuestion != null && answer.ForQuestion.ById == CustomDeclaration.LoggedInUseId && answer.Rating != 0)
				{
					//this answer is created by my question and it's been reviewed
					FindViewById<ImageButton>(Resource.Id.answerRelevantButton).Visibility = ViewStates.Gone;
					FindViewById<EditText>(Resource.Id.answerComments).Visibility = ViewStates.Gone;
					var commentLabel = FindViewById<TextView>(Resource.Id.answerComments2);
					var rating = FindViewById<RatingBar>(Resource.Id.ratingBar1);
					rating.Rating = (float)answer.Rating;
					rating.Enabled = false;
					commentLabel.Visibility = ViewStates.Visible;
					commentLabel.Text = answer.Comment;
					var messsage = FindViewById<TextView>(Resource.Id.answerComments3);
					messsage.Visibility = ViewStates.Visible;
					messsage.Text = "You have already reviewed the answer.";
				}

				var imageButton = FindViewById<ImageButton>(Resource.Id.answerRelevantButton);
				var singleQuestionUserImage1 = FindViewById<ImageView>(Resource.Id.singleQuestionUserImage);
				// A null SelectedAnswer throws here into the catch below, which records the error;
				// LoadView then binds nothing because it checks for null.
				if (!string.IsNullOrEmpty(CustomDeclaration.SelectedAnswer.By.ImageUri))
				{
					singleQuestionUserImage1.SetUrlDrawable(CustomDeclaration.SelectedAnswer.By.ImageUri);
				}
				_springSystem = SpringSystem.Create();
				scrollView1 = FindViewById<InteractiveScrollView>(Resource.Id.interactiveScrollView1);
				scrollView1.Tag = singleQuestionUserImage1;
				_springSystem = SpringSystem.Create();
				_springInitialScrollUp = _springSystem.CreateSpring();
				// The listener gets the scroll view and its tag strings, and the end value of 1
				// moves the spring from its start toward 1 using SPRING_CONFIG.
				_springInitialScrollUp.AddListener(new SimpleSpringListener(scrollView1, "scrollonload", "scroll"));
				_springInitialScrollUp.SetSpringConfig(SPRING_CONFIG);
				_springInitialScrollUp.SetEndValue(1);
				_springInitialScrollUp.Dispose();
				_springSaving = _springSystem.CreateSpring();
				// Animates the save button's image while a save runs.
				_springSaving.AddListener(new SimpleSpringListener(imageButton, "saving", "image"));
			}
			catch (Exception ex)
			{
				error = ex;
			}

			try
			{
				LoadView();
			}
			catch (Exception ex)
			{
				error = ex;
			}

			if (error != null)
				await CustomDeclaration.ReportBug(error);
		}

		public override bool OnCreateOptionsMenu(IMenu menu)
		{
			// This title is matched as text in OnMenuItemSelected, so renaming it means changing
			// both places.
			menu.Add("Refresh");
			return base.OnCreateOptionsMenu(menu);
		}

		public override bool OnMenuItemSelected(int featureId, IMenuItem item)
		{
			string text = item.TitleFormatted.ToString();

			switch (text)
			{
				case "Refresh":
					RefreshItems();
					break;
			}
			// Returns true for every item, so each selection counts as handled.
			return true;
		}

		private void RefreshItems()
		{
			LoadView();
		}

		/// <summary>
		/// Runs both on create and on refresh. Removing each handler before adding it keeps exactly
		/// one subscription however often this runs.
		/// </summary>
		private void LoadView()
		{
			if (CustomDeclaration.SelectedAnswer != null)
			{
				TextView pageTitle = FindViewById<TextView>(Resource.Id.titleTextview);
				pageTitle.Text = CustomDeclaration.SelectedAnswer.Content;

				ImageView singleQuestionUserImage = FindViewById<ImageView>(Resource.Id.singleQuestionUserImage);
				UserItem questionAnsweredByUserId = CustomDeclaration.SelectedAnswer.By;
				if (!string.IsNullOrEmpty(questionAnsweredByUserId.ImageUri))
				{
					singleQuestionUserImage.SetUrlDrawable(questionAnsweredByUserId.ImageUri);
				}

				singleQuestionUserImage.Click -= singleQuestionUserImage_Click;
				singleQuestionUserImage.Click += singleQuestionUserImage_Click;

				TextView uname = FindViewById<TextView>(Resource.Id.textView1); ;
				TextView time = FindViewById<TextView>(Resource.Id.textView2);
				uname.Text = CustomDeclaration.SelectedAnswer.By.UserName;
				time.Text = CustomDeclaration.SelectedAnswer.CreatedAtRel;

				answerRating = FindViewById<RatingBar>(Resource.Id.ratingBar1);
				answerComments = FindViewById<EditText>(Resource.Id.answerComments);

				ImageButton savebtn = FindViewById<ImageButton>(Resource.Id.answerRelevantButton);
				savebtn.Click -= button_Click;
				savebtn.Click += button_Click;
			}
		}

		private void singleQuestionUserImage_Click(object sender, EventArgs e)
		{
			// The answerer is stored in shared state before ProfileActivity starts.
			CustomDeclaration.SelectedUser = CustomDeclaration.SelectedAnswer.By;
			StartActivity(typeof(ProfileActivity));
		}

		private async void button_Click(object sender, EventArgs e)
		{
			// The cast assumes the sender is the save button, the only control this handler is
			// attached to.
			ImageButton savebtn = (ImageButton)sender;
			savebtn.SetImageResource(Resource.Drawable.saving);
			// Zero friction leaves the saving animation undamped while the request runs. Disabling
			// the button blocks repeated taps.
			_springSaving.SetSpringConfig(SpringConfig.FromOrigamiTensionAndFriction(10, 0));
			_springSaving.SetCurrentValue(0);
			_springSaving.SetEndValue(1);
			savebtn.Enabled = false;
			// When no answer is selected, the button stays disabled with the saving image.
			if (CustomDeclaration.SelectedAnswer != null)
			{
				try
				{

					CustomDeclaration.RelatedUserForPoints = CustomDeclaration.SelectedAnswer.By;
					AnswerItem itemToUpdate = CustomDeclaration.SelectedAnswer;
					// The old rating and comment are kept so a failed update can put them back.
					var rating = itemToUpdate.Rating;
					var comment = itemToUpdate.Comment;
					// The rating bar value is stored as is, for example 3.5 stars becomes 3.5.
					itemToUpdate.Rating = answerRating.Rating;
					itemToUpdate.Comment = answerComments.Text.Trim();
					var by = itemToUpdate.By;
					var forQuestion = itemToUpdate.ForQuestion;
					// The nested answerer and question objects are detached for the update; the
					// finally block reattaches them.
					itemToUpdate.By = null;
					itemToUpdate.ForQuestion = null;
					SetProgressBarIndeterminateVisibility(true);
					try
					{
						await answerTable.UpdateAsync(itemToUpdate);
					}
					catch (Exception)
					{
						//Not saved: the thread's row keeps the answer unreviewed
						itemToUpdate.Rating = rating;
						itemToUpdate.Comment = comment;
						// The rethrow keeps the original exception type, so a WebException reaches
						// its own handler below.
						throw;
					}
					finally
					{
						//The thread's row is this same item: give it back its question and answerer, saved or not
						itemToUpdate.By = by;
						itemToUpdate.ForQuestion = forQuestion;
					}
					SetProgressBarIndeterminateVisibility(false);
					savebtn.SetImageResource(Resource.Drawable.saveBtn);
					_springSaving.SetSpringConfig(SpringConfig.FromOrigamiTensionAndFriction(5, 5));
					_springSaving.SetCurrentValue(1);
					// The points screen is set up for the logged-in user with the Rated type.
					// Finish then removes this screen from the back stack.
					CustomDeclaration.PointsUpdatedOfUser = CustomDeclaration.LoggendInUser;
					CustomDeclaration.TypeOfPointsUpdated = PointsTypeEnum.Rated;
                    StartActivity(typeof(Activities.PointsUpdatedActivity));
                    Finish();
				}
				catch (WebException)
				{
					// Resetting the image, animation and button lets the user retry after the
					// connection message.
					SetProgressBarIndeterminateVisibility(false);
					savebtn.SetImageResource(Resource.Drawable.saveBtn);
					_springSaving.SetCurrentValue(1);
					savebtn.Enabled = true;
					var builder = new AlertDialog.Builder(this);
					builder.SetMessage("Oops! Seems like you lost your internet connection. Please try again.");
					builder.SetPositiveButton("okay", (s, ef) => { });
					builder.Create().Show();
				}
				catch (Exception ex)
				{
					SetProgressBarIndeterminateVisibility(false);
					savebtn.SetImageResource(Resource.Drawable.saveBtn);
					_springSaving.SetCurrentValue(1);
					savebtn.Enabled = true;
					// The message is shown first, and the bug report is awaited afterward.
					this.CreateAndShowDialog(ex, "error");
					await CustomDeclaration.ReportBug(ex);
				}
			}
		}

		public void CreateAndShowDialog(Exception exception, String title)
		{
			CreateAndShowDialog(exception.Message, title);
		}

		public void CreateAndShowDialog(string message, string title)
		{
			var builder = new AlertDialog.Builder(this);
			builder.SetMessage(message);
			builder.SetTitle(title);
			builder.Create().Show();
		}

		protected override void OnRestart()
		{
			base.OnRestart();
			// Together with OnStop, keeps the shared flag true only while this screen is visible.
			CustomDeclaration.IsReviewScreenOpen = true;
		}

		protected override void OnStop()
		{
			base.OnStop();
			CustomDeclaration.IsReviewScreenOpen = false;
		}
	}
}
