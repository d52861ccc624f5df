/*
 * Shows one question and the answers posted to it, read from Azure Mobile Services tables.
 * OnCreate first settles which question to show: if a notification left a question id in
 * CustomDeclaration, it clears that id, loads the matching question into
 * CustomDeclaration.SelectedQuery and reads the user id; otherwise it keeps whatever SelectedQuery
 * already holds. LoadView then wires the list, scroll view and spring animations before
 * RefreshItemsFromTableAsync fills the question text, picture and answer list; the menu's Refresh
 * item reruns that same load. Errors are caught and handed to CustomDeclaration.ReportBug instead
 * of being rethrown.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Graphics.Drawables;
using Android.Graphics;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Linq;
using Microsoft.WindowsAzure.MobileServices;
using SolneNia.Droid.Classes.DataObject;
using SolneNia.Droid.Classes;
using SolneNia.Droid.Helpers;
using UrlImageViewHelper;
using BugSense.Core.Model;
using Com.Facebook.Rebound;

namespace SolneNia.Droid
{
    [Activity(Label = "", ScreenOrientation=Android.Content.PM.ScreenOrientation.Portrait)]
    public class AnswerForAQueryActivity : Activity
    {

        /// <summary>
        /// Set in LoadView and read by RefreshItemsFromTableAsync, which relies on LoadView having
        /// run first.
        /// </summary>
        AnswersAdapter adapter;
        ListView listViewAnswers;

        /// <summary>
        /// Its Tag is set to the profile picture view in LoadView.
        /// </summary>
        InteractiveScrollView scrollView1;
        //Answers of the question that must be shown
        IMobileServiceTable<AnswerItem> answerTable = CustomDeclaration.MobileService.GetTable<AnswerItem>();

        //Questions with the reply that must be shown
        IMobileServiceTable<QuestionItem> questionTable = CustomDeclaration.MobileService.GetTable<QuestionItem>();

        #region Private Variables

        /// <summary>
        /// One spring system drives both springs: _spring scrolls the view on load, _springSaving
        /// animates the reply button.
        /// </summary>
        private SpringSystem _springSystem;
        private Spring _springSaving;
        private Spring _spring;

        //Tension and friction are constants
        private SpringConfig SPRING_CONFIG = SpringConfig.FromOrigamiTensionAndFriction(40, 20);

        #endregion

        protected override async void OnCreate (Bundle bundle)
		{
            Exception exc = null;
            LimitedCrashExtraDataList CrashExtraDataList = null;
            base.OnCreate(bundle);
            // Window features must be requested before SetContentView, so these calls come first.
            RequestWindowFeature(WindowFeatures.IndeterminateProgress);
            SetProgressBarIndeterminateVisibility(true);
            RequestWindowFeature(WindowFeatures.ActionBarOverlay);
            this.ActionBar.SetIcon(Android.Resource.Color.Transparent);
            // With the #AARRGGBB form the leading 00 alpha makes the action bar background fully
            // transparent.
            this.ActionBar.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#000000ff")));
            this.ActionBar.SetStackedBackgroundDrawable(new ColorDrawable(Color.ParseColor("#000000ff")));

            SetContentView (Resource.Layout.AnswerToAQuery);

            var queryHeader = FindViewById<TextView>(Resource.Id.queryHeader);
            var queryTime = FindViewById<TextView>(Resource.Id.queryTime);

            try
            {
                var questionId = CustomDeclaration.IDFromNotification;
                //If the activity is called from notification, get the question usigg question id
                if (!string.IsNullOrEmpty(questionId))
                {
                    //Clear the question Id in CustomDeclaration.
                    CustomDeclaration.IDFromNotification = string.Empty;
                    SetProgressBarIndeterminateVisibility(true);
                    // FirstOrDefault leaves SelectedQuery null when no question has this id, so
                    // the header below is then skipped.
                    List<QuestionItem> query = await questionTable.Where(x => x.id == questionId).ToListAsync();
                    SetProgressBarIndeterminateVisibility(false);
                    CustomDeclaration.SelectedQuery = query.FirstOrDefault();
                    //Load the UserId
                    try
                    {
                        // ReadUserID is async void and is not awaited; it reports its own errors,
                        // so this catch only sees exceptions thrown before its first await.
                        ReadUserID();
                    }
                    catch (Exception ex) { }
                }

            }
            catch (Exception ex)
            {
                // A failure loading the notified question ends OnCreate here, before LoadView, so
                // the list is never wired.
                SetProgressBarIndeterminateVisibility(false);
                await CustomDeclaration.ReportBug(ex, CrashExtraDataList);
                return;
            }
            
			//Display question header info

			try
			{
                // With no selected question the header is left as laid out, and the refresh in
                // LoadView then changes nothing.
                if (CustomDeclaration.SelectedQuery != null)
                {
                    queryHeader.Text = CustomDeclaration.SelectedQuery.By.UserName.ToString();
                    queryTime.Text = CustomDeclaration.SelectedQuery.CreatedAtRel;
                }
				// LoadView is async void and not awaited, so the next line hides the progress bar
				// at once; LoadView shows it again and hides it once the answers arrive. Errors
				// after its first await are not caught by this try.
				LoadView();
				SetProgressBarIndeterminateVisibility(false);
			}
			catch (Exception ex)
			{
				// The exception is kept and reported after the catch block.
				exc = ex;
				SetProgressBarIndeterminateVisibility(false);
			}
			//Report Bug if the bug exists
			if (exc != null)
			{
				await CustomDeclaration.ReportBug(exc, CrashExtraDataList);
				return;
			}
		}


        //Load the View and show data
        private async void LoadView()
        {
            var imageViewProfilePicture = FindViewById<ImageView>(Resource.Id.imageViewProfilePicture);
            var buttonReplytoQuery = FindViewById<ImageButton>(Resource.Id.buttonReplytoQuery);

            adapter = new AnswersAdapter(this, Resource.Layout.AnswerRow);
            listViewAnswers = FindViewById<ListView>(Resource.Id.listViewAnswers);
            listViewAnswers.Adapter = adapter;
            // listViewQueries_ItemClick is empty, so a tapped answer row does nothing.
            listViewAnswers.ItemClick += listViewQueries_ItemClick;
            // Lets the list scroll inside the outer scroll view; see listViewAnswers_Touch.
            listViewAnswers.Touch += listViewAnswers_Touch;

            scrollView1 = FindViewById<InteractiveScrollView>(Resource.Id.scrollView1);
            scrollView1.Tag = imageViewProfilePicture;

            //Spring for the scroll animation on load
            _springSystem = SpringSystem.Create();
            _spring = _springSystem.CreateSpring();
            // The listener gets the scroll view to move as the spring's value changes.
            _spring.AddListener(new SimpleSpringListener(scrollView1, "scrollonload", "scroll"));
            _spring.SetSpringConfig(SPRING_CONFIG);
            // Setting an end value of 1 starts the spring moving toward it with the 40/20 tension
            // and friction.
            _spring.SetEndValue(1);
            _spring.Dispose();

            //Spring for the reply button
            _springSaving = _springSystem.CreateSpring();
            // This spring has no config yet; button_Click sets one each time before animating.
            _springSaving.AddListener(new SimpleSpringListener(buttonReplytoQuery, "click", "image"));

            SetProgressBarIndeterminateVisibility(true);

            await RefreshItemsFromTableAsync();

            SetProgressBarIndeterminateVisibility(false);
        }

        //The touch listener for scrolling the listview correctly 
        void listViewAnswers_Touch(object sender, View.TouchEventArgs e)
        {
            // Stops the enclosing scroll view from intercepting this gesture; leaving Handled
            // false lets the ListView still handle the touch itself.
            scrollView1.RequestDisallowInterceptTouchEvent(true);
            e.Handled = false;
        }

        //Adding a menu Item
        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            //Refresh option in the Menu
            menu.Add("Refresh");
            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            // Items are matched by title, so this text must stay equal to the string added in
            // OnCreateOptionsMenu.
            string itemName = item.TitleFormatted.ToString();

            switch (itemName)
            {
                case "Refresh":
                    RefreshItems();
                    break;
            }
            // Returns true for every item, so no selection is passed on to the base class.
            return true;
        }

        //On Refresh
        private async void RefreshItems()
        {
            // An async void wrapper lets the menu handler start the awaited refresh.
            await RefreshItemsFromTableAsync();

        }

        //Refresh Listview
        private async Task RefreshItemsFromTableAsync()
        {
            Exception exc = null;
            LimitedCrashExtraDataList CrashExtraDataList = null;

            try
            {
                SetProgressBarIndeterminateVisibility(true);

                if (CustomDeclaration.SelectedQuery != null)
                {
                    var questionId = CustomDeclaration.SelectedQuery.id;

                    var queryQuestion = FindViewById<TextView>(Resource.Id.queryQuestion);
                    queryQuestion.Text = CustomDeclaration.SelectedQuery.Content;

                    //Profile Picture
                    var imageViewProfilePicture = FindViewById<ImageView>(Resource.Id.imageViewProfilePicture);

                    //Load Image Asyncronously
                    if (!string.IsNullOrEmpty(CustomDeclaration.SelectedQuery.By.ImageUri))
                    imageViewProfilePicture.SetUrlDrawable(CustomDeclaration.SelectedQuery.By.ImageUri);

                    // Removing before adding keeps one handler attached however many times the
                    // list is refreshed; removing a handler that is not attached has no effect.
                    imageViewProfilePicture.Click -= imageViewProfilePicture_Click;
                    imageViewProfilePicture.Click += imageViewProfilePicture_Click;

                    var buttonReplytoQuery = FindViewById<ImageButton>(Resource.Id.buttonReplytoQuery);
                    buttonReplytoQuery.Click -= button_Click;
                    buttonReplytoQuery.Click += button_Click;

                    SetProgressBarIndeterminateVisibility(true);
                    //Get User and Questions Info
                    List<AnswerItem> currentItems = await answerTable.Where(x => x.ForQuestionId == questionId).ToListAsync();
                    // Zero answers switches to the "no queries" text and hides the list.
                    if (currentItems.Count > 0)
                    {
                        List<AnswerItem> answers = currentItems;
                        try
                        {
                            // Orders by the author's points, highest first, then newest first;
                            // e.g. authors with 5, 5 and 2 points give the two 5-point answers
                            // newest first, then the 2-point one. If this throws, for instance on
                            // an answer without an author, the unsorted server order is kept.
                            answers = currentItems.OrderByDescending(x => x.By.Points).ThenByDescending(x => x.CreatedAt).ToList();
                        }
                        catch (Exception ex)
                        {
                            SetProgressBarIndeterminateVisibility(false);
                        }

                        FindViewById<TextView>(Resource.Id.noQueries).Visibility = ViewStates.Gone;
                        listViewAnswers.Visibility = ViewStates.Visible;
                        // Clearing first makes a refresh replace the rows rather than append to
                        // them.
                        adapter.Clear();
                        foreach (AnswerItem current in answers)
                        {
                            adapter.Add(current);
                        }
                        SetProgressBarIndeterminateVisibility(false);
                    }
                    else
                    {
                        var noQueries = FindViewById<TextView>(Resource.Id.noQueries);
                        noQueries.Visibility = ViewStates.Visible;
                        listViewAnswers.Visibility = ViewStates.Gone;
                        SetProgressBarIndeterminateVisibility(false);
                    }
                }
            }
            catch (Exception ex)
            {
                exc = ex;
                SetProgressBarIndeterminateVisibility(false);
            }

            // Reporting happens after the catch, and the exception is not rethrown to RefreshItems
            // or LoadView.
            if (exc != null)
            {
                await CustomDeclaration.ReportBug(exc, CrashExtraDataList);
            }
        }

        //Read UserId
        private async void ReadUserID()
        {
            Exception exc = null;
            LimitedCrashExtraDataList CrashExtraDataList = null;

            try
            {
                var clientStorage = CustomDeclaration.clientStorage;
                if (clientStorage != null)
                {
                    int Count = clientStorage.Count;
                    // Both stored values must be present; otherwise the current user id and base
                    // location stay unchanged.
                    if (Count > 0 && clientStorage["UserID"] != null && clientStorage["BaseLocation"] != null)
                    {
                        CustomDeclaration.LoggedInUseId = clientStorage["UserID"].ToString();
                        CustomDeclaration.UserBaseLocation = clientStorage["BaseLocation"].ToString();
                    }
                }

            }
            catch (Exception ex)
            {
                exc = ex;
            }

            if (exc != null)
            {
                await CustomDeclaration.ReportBug(exc, CrashExtraDataList);
                return;
            }
        }

        void imageViewProfilePicture_Click(object sender, EventArgs e)
        {
            // Hands the question's author to ProfileActivity through CustomDeclaration.
            CustomDeclaration.SelectedUser = CustomDeclaration.SelectedQuery.By;
            StartActivity(typeof(ProfileActivity));
        }

        void button_Click (object sender, EventArgs e)
        {
            //Do the animation for spring
            _springSaving.SetSpringConfig(SpringConfig.FromOrigamiTensionAndFriction(10, 4));
            // Jumping to 1 and aiming for 0 plays the animation from 1 back to 0 on each click.
            _springSaving.SetCurrentValue(1);
            _springSaving.SetEndValue(0);

            // The new screen starts at once, without waiting for the animation to finish.
            StartActivity(typeof(NewAnswerActivity));

        }

        void listViewQueries_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
        }
    }
}
