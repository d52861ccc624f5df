/*
 * Builds the page for one index in two screens. NearByQueriesFragment shows the question at its
 * index in AllQuestionsActivity.list. It wires Rebound springs and click handlers that put the
 * chosen question or user on CustomDeclaration before starting another activity.
 * IntroductionFragment shows one intro image per index, and at the first and last index it shows a
 * login panel instead. In both, NewInstance must set itemIndex before OnCreateView runs, because
 * OnCreateView inflates the layout and fills it through an async void UpdateView that sends any
 * exception to CustomDeclaration.ReportBug.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using BugSense;
using BugSense.Core.Model;
using Com.Facebook.Rebound;
using Microsoft.WindowsAzure.MobileServices;
using RestSharp;
using SolneNia.Droid.Classes;
using SolneNia.Droid.Classes.DataObject;
using SolneNia.Droid.Helpers;
using SolneNia.Droid.Activities;
using Android.Support.V4.App;
using Fragment = Android.Support.V4.App.Fragment;
using UrlImageViewHelper;
namespace SolneNia.Droid
{
    partial class Fragments
    {
        public Fragments()
        {
        }
        public class NearByQueriesFragment : Fragment
        {
            /// <summary>
            /// Tension 40 and friction 20 apply only to the initial scroll spring; the click
            /// springs get a softer 10/4 config each time they are clicked.
            /// </summary>
            private SpringConfig SPRING_CONFIG = SpringConfig.FromOrigamiTensionAndFriction(40, 20);
            private IMobileServiceTable<QuestionItem> questionTable = CustomDeclaration.MobileService.GetTable<QuestionItem>();
            /// <summary>
            /// Set only through NewInstance and used as the position in AllQuestionsActivity.list;
            /// a fragment created with the plain constructor reads position 0.
            /// </summary>
            int itemIndex;
            private InteractiveScrollView scrollView1;
            //* Android Blipbuilder resources *//
            private SpringSystem _springSystem;
            private Spring _springSaving, _springInitialScrollUp, _springCallOut;
            /// <summary>
            /// Factory that records which list position this page shows, since the index cannot be
            /// passed through the parameterless constructor Android uses.
            /// </summary>
            public static NearByQueriesFragment NewInstance(int position)
            {
                NearByQueriesFragment result = new NearByQueriesFragment();
                result.itemIndex = position;
                return result;
            }
            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                // This cast runs outside UpdateView's try block, so a host other than
                // AllQuestionsActivity throws here instead of being reported.
                AllQuestionsActivity activty = (AllQuestionsActivity) Activity;
                View view = inflater.Inflate(Resource.Layout.NearByQuestionsView, null);
                // UpdateView awaits only inside its catch block, so all views and handlers are
                // wired before the view is returned.
                UpdateView(activty, view);
                return view;
            }
            async void UpdateView(AllQuestionsActivity myActivity, View view)
            {
                try
                {

                    #region Logic
                    //Getting Current Question and its properties from Current Collection of NearBy Questions.
                    var currentItem = AllQuestionsActivity.list[this.itemIndex];
                    // Only numberOfReplies is null-checked below; if any other lookup finds
                    // nothing, the next use throws into the catch, which reports it and leaves the
                    // remaining fields unset.
                    var creatorContent = view.FindViewById<TextView>(Resource.Id.questionCreatorPost);
                    var creationDate = view.FindViewById<TextView>(Resource.Id.hoursSincePosted);
                    var creatorHandle = view.FindViewById<TextView>(Resource.Id.Handle);
                    var numberOfReplies = view.FindViewById<TextView>(Resource.Id.numberOfReplies);

                    var saveFeaturedQuestion = view.FindViewById<ImageButton>(Resource.Id.saveBlipForLater);
                    var profileImagePath = view.FindViewById<ImageView>(Resource.Id.imageView1);

                    var postWrapper = view.FindViewById<RelativeLayout>(Resource.Id.wrapper111);

                    #endregion

                    #region Animation Code - From BlipBilder

                    // Each page creates its own SpringSystem, so the springs of one page animate
                    // independently of other pages.
                    this._springSystem = SpringSystem.Create();
                    //Need to declare the object of this class so i can access it later and install the required event for initial page scroll
                    this.scrollView1 = view.FindViewById<InteractiveScrollView>(Resource.Id.ScrollView1);
                    //tag this scrollView with the profile Image of the user's that posted that question.
                    this.scrollView1.Tag = profileImagePath;
                    //install the Spring event for initial screen scroll down.
                    this._springInitialScrollUp = this._springSystem.CreateSpring();
                    this._springInitialScrollUp.AddListener(new SimpleSpringListener(this.scrollView1, "scrollonload", "scroll"));
                    this._springInitialScrollUp.SetSpringConfig(this.SPRING_CONFIG);
                    // Moving the end value from the spring's start of 0 to 1 starts the load-time
                    // scroll animation as soon as the view is built.
                    this._springInitialScrollUp.SetEndValue(1);
                    this._springInitialScrollUp.Dispose();

                    //install the Spring event for Saving the question for later. 
                    this._springSaving = this._springSystem.CreateSpring();
                    this._springSaving.AddListener(new SimpleSpringListener(saveFeaturedQuestion, "click", "image"));
                    saveFeaturedQuestion.Focusable = false;
                    saveFeaturedQuestion.FocusableInTouchMode = false;
                    // On each press the spring jumps to 1 and settles back to 0, giving a bounce.
                    // The question is then stored in the shared SelectedQuery before
                    // NewAnswerActivity starts.
                    saveFeaturedQuestion.Click += delegate
                    {
                        this._springSaving.SetSpringConfig((SpringConfig.FromOrigamiTensionAndFriction(10, 4)));
                        this._springSaving.SetCurrentValue(1);
                        this._springSaving.SetEndValue(0);
                        CustomDeclaration.SelectedQuery = currentItem;
                        myActivity.StartActivity(typeof(NewAnswerActivity));
                    };

                    //install the Spring event for visiting the question thread.
                    var callOut = view.FindViewById<LinearLayout>(Resource.Id.callout);
                    this._springCallOut = this._springSystem.CreateSpring();
                    this._springCallOut.AddListener(new SimpleSpringListener(callOut, "click", "other"));

                    // Same bounce as the save button. Tapping the callout opens the answer thread
                    // for the same question through SelectedQuery.
                    callOut.Click += delegate
                    {
                        this._springCallOut.SetSpringConfig((SpringConfig.FromOrigamiTensionAndFriction(10, 4)));
                        this._springCallOut.SetCurrentValue(1);
                        this._springCallOut.SetEndValue(0);
                        CustomDeclaration.SelectedQuery = currentItem;
                        myActivity.StartActivity(typeof(AnswerForAQueryActivity));
                    };
                    #endregion

                    if (numberOfReplies != null)
                    {
                        // The answer count is an integer, so it is converted to text for display.
                        numberOfReplies.Text = currentItem.NumberOfAnswers.ToString();
                    }
                    creatorContent.Text = currentItem.Content;
                    creationDate.Text = currentItem.CreatedAtRel;
                    creatorHandle.Text = currentItem.By.UserName;


                    // With a null or empty URI nothing is loaded and the image the layout declares
                    // stays in place.
                    if (!String.IsNullOrEmpty(currentItem.By.ImageUri))
                    {

                        profileImagePath.SetUrlDrawable(currentItem.By.ImageUri);
                    }


                    // Tapping anywhere on the post wrapper opens the poster's profile, with the
                    // poster passed through the shared SelectedUser.
                    postWrapper.Click += delegate
                    {
                        CustomDeclaration.SelectedUser = currentItem.By;
                        myActivity.StartActivity(typeof(ProfileActivity));
                    };
                }
                catch (Exception ex)
                {

                    // No extra crash data is attached, so only the exception is reported.
                    LimitedCrashExtraDataList bugData = null;

                    await CustomDeclaration.ReportBug(ex, bugData);
                }
            }
        }
        /// <summary>
        /// Intro page for one index. Indexes 1–6 show Intro1–Intro6 and indexes 0 and 7 show the
        /// login panel, so the caller should create pages with indexes 0–7.
        /// </summary>
        public class IntroductionFragment : Android.Support.V4.App.Fragment
        {
            int itemIndex;

            public static IntroductionFragment NewInstance(int position)
            {
                IntroductionFragment result = new IntroductionFragment();

                result.itemIndex = position;

                return result;
            }

            public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
            {
                IntroductionActivity activty = (IntroductionActivity)Activity;
                View view = inflater.Inflate(Resource.Layout.IntroductionItemView, null);

                UpdateView(activty, view);

                return view;
            }

            async void UpdateView(IntroductionActivity myActivity, View view)
            {
                try
                {
                    var image = view.FindViewById<ImageView>(Resource.Id.introImage);

                    // For example, index 3 shows Intro3 and index 7 calls GetStartedWithApp. Any
                    // index outside 0–7 matches no case and leaves the layout's default image.
                    switch (itemIndex)
                    {
                        case 1:

                            image.SetImageResource(Resource.Drawable.Intro1);
                            break;

                        case 2:

                            image.SetImageResource(Resource.Drawable.Intro2);
                            break;

                        case 3:

                            image.SetImageResource(Resource.Drawable.Intro3);
                            break;

                        case 4:
                            image.SetImageResource(Resource.Drawable.Intro4);
                            break;

                        case 5:
                            image.SetImageResource(Resource.Drawable.Intro5);
                            break;

                        case 6:
                            image.SetImageResource(Resource.Drawable.Intro6);

                            break;

                        case 0:
                        case 7:

                            this.GetStartedWithApp(myActivity, view);
                            break;
                    }
                }
                catch (Exception ex)
                {

                    LimitedCrashExtraDataList bugData = null;

                    await CustomDeclaration.ReportBug(ex, bugData);
                }
            }

            /// <summary>
            /// Turns the intro page into the landing page. It hides the image, shows the login
            /// layout, and decides whether the skip button is offered.
            /// </summary>
            async void GetStartedWithApp(IntroductionActivity myActivity, View view)
            {
                try
                {
                    var image = view.FindViewById<ImageView>(Resource.Id.introImage);
                    if (image != null)
                    {
                        image.Visibility = ViewStates.Gone;
                    }

                    var lay = view.FindViewById<LinearLayout>(Resource.Id.loginLayout);
                    if (lay != null)
                    {
                        lay.Visibility = ViewStates.Visible;
                    }
                    var text = view.FindViewById<Button>(Resource.Id.skipIntroduction);

                    if (text != null)
                    {
                        // When the intro was opened from help, the skip button and landing text
                        // are hidden, so the user stays inside the intro.
                        if (!CustomDeclaration.IsIntroductionActivityOpenedFromHelp)
                        {
                            text.Visibility = ViewStates.Visible;

                            text.Click += delegate
                            {
                                // Add followed by Save persists the choice, so the introduction is
                                // not shown again on later launches.
                                CustomDeclaration.clientStorage.Add("ShowIntroduction", false);
                                CustomDeclaration.clientStorage.Save();
                                myActivity.StartActivity(typeof(RegistrationActivity));
                                // Finishing the intro activity keeps Back from returning to it
                                // after registration starts.
                                myActivity.Finish();
                            };
                        }
                        else
                        {
                            view.FindViewById<TextView>(Resource.Id.landingTextView).Visibility = ViewStates.Gone;
                            text.Visibility = ViewStates.Gone;
                        }
                    }
                }
                catch (Exception ex)
                {

                    LimitedCrashExtraDataList bugData = null;

                    await CustomDeclaration.ReportBug(ex, bugData);
                }

            }

        }

    }


}
