/*
 * Lets the user write and submit an answer to the question held in
 * CustomDeclaration.SelectedQuery. OnCreate sets up a transparent action bar and the content view,
 * starts the 140-character countdown and calls LoadView, which shows the question and wires the
 * save button and its spring. The save click checks the text, inserts a new AnswerItem into the
 * mobile service table and sets the CustomDeclaration fields read by the points screen. It then
 * opens PointsUpdatedActivity and closes this one. Exceptions in OnCreate and in saving are kept
 * in a local and sent to CustomDeclaration.ReportBug after the try block.
 */
using System;
using ByteSmith.WindowsAzure.Messaging;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Microsoft.WindowsAzure.MobileServices;
using Newtonsoft.Json;
using System.Net.Http;
using RestSharp;
using System.Linq;
using Android.Locations;
using Android.Provider;
using Android.Content.Res;
using Com.Facebook.Rebound;
using Android.Net;
using UrlImageViewHelper;
using SolneNia.Droid.Helpers;
using SolneNia.Droid.Classes;
using SolneNia.Droid.Classes.DataObject;
using BugSense;
using BugSense.Core.Model;

namespace SolneNia.Droid
{
    [Activity(
    Label = "",
    ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class NewAnswerActivity : Activity
    {
        /// <summary>
        /// The table is created along with the activity, so CustomDeclaration.MobileService must
        /// already be set when this screen opens.
        /// </summary>
        IMobileServiceTable<AnswerItem> answerTable = CustomDeclaration.MobileService.GetTable<AnswerItem>();
        /// <summary>
        /// LoadView assigns this field, and the save handler reads the answer text from it.
        /// </summary>
        EditText answerContent;
        TextView answerCount;
        InteractiveScrollView scrollView1;

        SpringSystem _springSystem;
        SpringConfig SPRING_CONFIG = SpringConfig.FromOrigamiTensionAndFriction(40, 20);

        /// <summary>
        /// This spring drives the save button's loading animation through the listener added in
        /// LoadView.
        /// </summary>
        Spring _springSaving;

        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);

            Exception exc = null;
            LimitedCrashExtraDataList extraData = null;
            try
            {
                // Request for Action Bar
                RequestWindowFeature(WindowFeatures.IndeterminateProgress);
                RequestWindowFeature(WindowFeatures.ActionBar);
                ActionBar.SetIcon(global::Android.Resource.Color.Transparent);
                // In #AARRGGBB form the leading 00 alpha makes the bar background fully
                // transparent.
                ActionBar.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#000000ff")));
                ActionBar.SetStackedBackgroundDrawable(new ColorDrawable(Color.ParseColor("#000000ff")));

                SetContentView(Resource.Layout.AnswersNewAnswerView);

                answerCount = FindViewById<TextView>(Resource.Id.NewAnswerCountProperty);

                // The counter starts at the full 140 characters left.
                answerCount.Text = "140";

                // This local only wires the counter; the field of the same name is set in
                // LoadView.
                var answerContent = FindViewById<EditText>(Resource.Id.NewAnswerContentProperty);
                answerContent.TextChanged += answerContent_TextChanged;

                answerContent.RequestFocus();

                LoadView();
            }
            catch (Exception ex)
            {
                exc = ex;
            }

            // extraData is never filled here, so the report carries only the exception.
            if (exc != null)
                await CustomDeclaration.ReportBug(exc, extraData);
        }

        void answerContent_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            // e.Text is the whole current text, so its length is the count; for example, 30
            // characters shows 110. Past 140 characters the label keeps its last value.
            var totalLetters = e.Text.ToList().Count();
            if (totalLetters <= 140)
            {
                answerCount.Text = (140 - totalLetters).ToString();
            }
        }

        void LoadView()
        {
            // Without a selected question nothing is bound and the save button gets no handler.
            if (CustomDeclaration.SelectedQuery == null)
                return;

            ImageView imgThumb = FindViewById<ImageView>(Resource.Id.ReviewUserImageProperty);
            TextView itemDescription = FindViewById<TextView>(Resource.Id.NewAnswerQuestionProperty);
            ImageButton titleButton = FindViewById<ImageButton>(Resource.Id.buttonSave);
            titleButton.Click += buttonSave_Click;
            TextView timeProperty = FindViewById<TextView>(Resource.Id.ReviewTimeProperty);
            TextView itemUserName = FindViewById<TextView>(Resource.Id.NewAnswerUserNameProperty);

            answerContent = FindViewById<EditText>(Resource.Id.NewAnswerContentProperty);

            itemDescription.Text = CustomDeclaration.SelectedQuery.Content;

            imgThumb.SetUrlDrawable(CustomDeclaration.SelectedQuery.By.ImageUri);

            if (CustomDeclaration.SelectedQuery != null)
            {
                timeProperty.Text = CustomDeclaration.SelectedQuery.CreatedAtRel;
                itemUserName.Text = CustomDeclaration.SelectedQuery.By.UserName;
            }

            _springSystem = SpringSystem.Create();
            scrollView1 = FindViewById<InteractiveScrollView>(Resource.Id.svMainScroll);

            scrollView1.Tag = imgThumb;

            //adding spring for Click
            _springSaving = _springSystem.CreateSpring();
            // The spring comes from the system created just above, and its listener is tied to the
            // save button.
            _springSaving.AddListener(new SimpleSpringListener(titleButton, "saving","image"));
        }

        async void buttonSave_Click(object sender, EventArgs e)
        {
            ImageButton saveButton = (ImageButton)sender;
            // The button is disabled at once so another tap cannot start a second insert while
            // this one runs; the validation and error paths enable it again.
            saveButton.Enabled = false;

            if (string.IsNullOrWhiteSpace(answerContent.Text))
            {
                // Error shows the message on the field itself.
                answerContent.Error = "You must write your answer before submitting";
                saveButton.Enabled = true;
                return;
            }

            saveButton.SetImageResource(Resource.Drawable.load);
            // The loading state swaps in the load icon and moves the spring from 0 toward 1.
            _springSaving.SetSpringConfig(SpringConfig.FromOrigamiTensionAndFriction(10, 0));
            _springSaving.SetCurrentValue(0);
            _springSaving.SetEndValue(1);

            Exception exc = null;
            LimitedCrashExtraDataList extraData = null;
            try
            {
                if(CustomDeclaration.SelectedQuery==null)
                    return;

                // A new answer starts with an empty comment and a zero rating, which
                // AnswersAdapter shows with the plain star.
                AnswerItem answer = new AnswerItem()
                {
                    ById = CustomDeclaration.LoggedInUseId,
                    ForQuestionId = CustomDeclaration.SelectedQuery.id,
                    Content = this.answerContent.Text.Trim(),
                    Comment = string.Empty,
                    Rating = 0,
                };

                // The rest of the handler resumes once the service accepts the insert, and a
                // failure from the service lands in the catch.
                await answerTable.InsertAsync(answer);

                saveButton.SetImageResource(Resource.Drawable.save);
                _springSaving.SetSpringConfig(SpringConfig.FromOrigamiTensionAndFriction(5, 5));

                // The end value is still 1 from the start of the save.
                _springSaving.SetCurrentValue(1);

                // These fields give PointsUpdatedActivity its context: the question's author, the
                // answering user and the kind of event.
                CustomDeclaration.RelatedUserForPoints = CustomDeclaration.SelectedQuery.By;
				CustomDeclaration.PointsUpdatedOfUser = CustomDeclaration.LoggendInUser;
                CustomDeclaration.TypeOfPointsUpdated = PointsTypeEnum.AnswerPosted;
                // The count is raised on the shared question object, so other code reading that
                // same object sees the new count.
                CustomDeclaration.SelectedQuery.NumberOfAnswers += 1;
                StartActivity(typeof(Activities.PointsUpdatedActivity));
                // Finishing removes this screen, so going back from the points screen skips it.
                this.Finish();
            }
            catch (Exception ex)
            {
                exc = ex;
                saveButton.SetImageResource(Resource.Drawable.save);
                _springSaving.SetCurrentValue(1);
                saveButton.Enabled = true;
                // The dialog shows the exception message under the title "error", and the bug
                // report is sent after it.
                CreateAndShowDialog(ex, "error");
            }
            if (exc != null)
                await CustomDeclaration.ReportBug(exc, extraData);
        }

        public void CreateAndShowDialog(Exception exception, String title)
        {
            // Only the exception's message is shown.
            CreateAndShowDialog(exception.Message, title);
        }

        public void CreateAndShowDialog(string message, string title)
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetMessage(message);
            builder.SetTitle(title);
            builder.Create().Show();
        }
    }
}
