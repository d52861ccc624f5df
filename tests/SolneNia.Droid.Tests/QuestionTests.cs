using System.Linq;
using Android.Host;
using Android.Views;
using Microsoft.WindowsAzure.MobileServices;
using SolneNia.Droid.Activities;
using SolneNia.Droid.Classes;
using SolneNia.Droid.Classes.DataObject;
using Xunit;

namespace SolneNia.Droid.Tests
{
    public class QuestionTests
    {
        // Landing page menu rows.
        const int Nearby = 0, Ask = 1, AnsweredNearYou = 2, MyQueriesRow = 3, MyAnswersRow = 4;

        [Fact]
        public void NearbyPagerOpensAnswerThreadAndAuthor()
        {
            App.StartAsAsha();
            Phone.Item("left_drawer", Nearby);
            App.Screen<AllQuestionsActivity>();
            // The pager's first page holds u-ravi's trekking question. Page 1, selected further
            // down, holds the coffee question.
            Assert.Equal("Any good weekend trekking groups in Bangalore?", App.Text("questionCreatorPost"));
            Assert.Equal("Ravi Kumar", App.Text("Handle"));

            // wrapper111 opens the author's profile and saveBlipForLater opens the answer form for
            // the page's question. The Back after each returns to the same pager, so the next
            // click still acts on page 0.
            Phone.Click("wrapper111");
            App.Screen<ProfileActivity>();
            Assert.Equal("Ravi Kumar", App.Text("textView1"));
            Phone.Back();

            Phone.Click("saveBlipForLater");
            App.Screen<NewAnswerActivity>();
            Assert.Equal("Any good weekend trekking groups in Bangalore?", App.Text("NewAnswerQuestionProperty"));
            Phone.Back();

            // Paging must come first because callout acts on the page shown. Without it the
            // trekking question's thread would open instead.
            Phone.Page("vp_pager", 1);
            Phone.Click("callout");
            App.Screen<AnswerForAQueryActivity>();
            Assert.Equal("Where can I get good filter coffee near Koramangala?", App.Text("queryQuestion"));
        }

        [Fact]
        public void NearbyOfflineAsksToCheckTheConnection()
        {
            App.StartAsAsha();
            // The connection drops after sign-in, so only the pager's own load fails.
            Phone.Network(false);

            Phone.Item("left_drawer", Nearby);

            // The spinner must be hidden again rather than left running, and the failure is
            // reported in a dialog, not a toast.
            Assert.False(App.Screen<AllQuestionsActivity>().ProgressBarShown);
            Assert.Equal("Please check your internet connection", Phone.Dialog.Message);
        }

        [Fact]
        public void NoQuestionsNearbyLeadsToAskingAndRefreshShowsIt()
        {
            // With no arguments Start uses the unregistered NewPhone and no stored user. The flow
            // below registers a new user based in Mysore, whose pager then shows the empty panel.
            App.Start();
            Phone.Click("txtLoginWithoutFb");
            Phone.Type("editTextUserName", "Kiran");
            Phone.Type("editTextAge", "30");
            Phone.Type("editTextBaseLocation", "Mysore");
            Phone.Click("buttonSubmit");
            Phone.Item("left_drawer", Nearby);
            var pager = App.Screen<AllQuestionsActivity>();
            Assert.Equal(ViewStates.Visible, Phone.Find("ll_nothing_to_show").Visibility);

            // The empty panel's refresh button leads to the ask screen. DialogItem(1) and the city
            // radio switch it to the city list, where index 2 is Mysore and index 1 is Pune.
            Phone.Click("ib_refresh_empty");
            App.Screen<NewQueryActivity>();
            Phone.DialogItem(1);
            Phone.Check("radioSearchCity");
            Phone.Select("locationFromDB", 2);
            Phone.Type("edit_text_new_query", "Where is the best masala dosa in Mysore?");
            Phone.Click("new_query_button");
            App.Screen<PointsUpdatedActivity>();
            // Back from the points screen must land on the very pager opened before (Assert.Same).
            // Its content stays stale until the Refresh menu reloads it, and page=0/1 in the
            // printed screen then shows a single page holding the new question.
            Phone.Back();

            Assert.Same(pager, App.Screen<AllQuestionsActivity>());
            Phone.Menu("Refresh");
            Assert.Contains("page=0/1", Phone.Screen());
            Assert.Equal(ViewStates.Gone, Phone.Find("ll_nothing_to_show").Visibility);
            Assert.Equal("Where is the best masala dosa in Mysore?", App.Text("questionCreatorPost"));
        }

        [Fact]
        public void AskQuestionAtThePlaceChosenAfterALocationFix()
        {
            App.StartAsAsha();
            // Clearing the latitude before the ask screen opens leaves it with no location fix, so
            // the post button starts disabled.
            Phone.Settings.Latitude = null;
            Phone.Item("left_drawer", Ask);
            App.Screen<NewQueryActivity>();
            Assert.False(Phone.Find("new_query_button").Enabled);

            // The fix arrives while the screen is open and is offered as place names from the
            // geocode server; item 0 picks the first.
            Phone.Location(18.5074, 73.8077);
            Assert.Equal(new[] { "Kothrud", "Pune", "Maharashtra" }, Phone.Dialog.Items);
            Phone.DialogItem(0);
            Assert.Equal("Kothrud", App.Text("query_location"));
            Phone.Type("edit_text_new_query", "Which bus goes to Kothrud depot?");
            // Counter trace: the question is 32 characters long, so 140 - 32 = 108 are left.
            Assert.Equal("108", App.Text("query_count"));
            Phone.Click("new_query_button");

            App.Screen<PointsUpdatedActivity>();
            // Single also proves that exactly one row was posted.
            var question = Backend.Rows<QuestionItem>().Single(q => q.Content == "Which bus goes to Kothrud depot?");
            Assert.Equal("Kothrud", question.AtLocation);
            Assert.Equal("u-asha", question.ById);
            Assert.False(question.IsAnswered);
        }

        // Opened offline the screen leaves with a notice; no place chosen or a lost connection posts nothing, and
        // the question can be sent again.
        [Fact]
        public void AskQuestionIsNotPostedWithoutConnectionOrPlace()
        {
            App.StartAsAsha();
            Phone.Network(false);
            Phone.Item("left_drawer", Ask);
            // Opened offline, the ask screen closes itself and leaves the landing page on top with
            // a single toast.
            App.Screen<LandingPageActivity>();
            Assert.Equal(new[] { "Please check your internet connection" }, Phone.Toasts);

            Phone.Network(true);
            Phone.Item("left_drawer", Ask);
            // Back dismisses the dialog the ask screen opens with. Neither the current location
            // nor a city is then chosen, so the post is refused with a titled dialog.
            Phone.Back();
            Phone.Type("edit_text_new_query", "Is there a night bus to the airport?");
            Phone.Click("new_query_button");
            Assert.Equal("please select a city or use current location to post the query?", Phone.Dialog.Title);
            Phone.Back();

            // The city radio is checked without a Select, which keeps the list's own choice; the
            // last assertion shows that choice posts Bangalore.
            Phone.Check("radioSearchCity");
            Phone.Network(false);
            Phone.Click("new_query_button");
            Assert.Equal("Please check your internet connection", Phone.Dialog.Message);
            Phone.DialogButton("OK");
            // DoesNotContain after the offline failure, together with Single after the retry,
            // shows that the failed attempt stored nothing and the retry stored exactly one row.
            Assert.DoesNotContain(Backend.Rows<QuestionItem>(), q => q.Content == "Is there a night bus to the airport?");

            Phone.Network(true);
            Phone.Click("new_query_button");
            App.Screen<PointsUpdatedActivity>();
            Assert.Equal("Bangalore", Backend.Rows<QuestionItem>().Single(q => q.Content == "Is there a night bus to the airport?").AtLocation);
        }

        [Fact]
        public void AskQuestionForACityFromTheList()
        {
            App.StartAsAsha();
            Phone.Item("left_drawer", Ask);
            // Item 1 of the opening dialog, then the city radio, switch to the city list. Select
            // index 1 is Pune.
            Phone.DialogItem(1);
            Phone.Check("radioSearchCity");
            Phone.Select("locationFromDB", 1);
            Phone.Type("edit_text_new_query", "Good bakeries in Pune?");
            Phone.Click("new_query_button");

            App.Screen<PointsUpdatedActivity>();
            Assert.Equal("Pune", Backend.Rows<QuestionItem>().Single(q => q.Content == "Good bakeries in Pune?").AtLocation);
        }

        [Fact]
        public void MainPageShowsAnsweredNearYouMyQueriesAndQuickAsk()
        {
            App.StartAsAsha();
            Phone.Item("left_drawer", AnsweredNearYou);
            App.Screen<MainActivity>();
            // The answered-near-you list has two rows with the trekking question first. Row 1
            // opens the coffee question's thread.
            var rows = Rows();
            Assert.Equal(2, rows.Length);
            Assert.StartsWith("[0] Any good weekend trekking groups in Bangalore?", rows[0]);
            Phone.Item("listViewQueries", 1);
            Assert.Equal("Where can I get good filter coffee near Koramangala?", App.Text("queryQuestion"));
            Phone.Back();

            // The My queries menu turns the same screen to u-asha's own questions: a single row
            // whose text gives the age, the place and the answer count.
            Phone.Menu("My queries");
            Assert.Equal(new[] { "[0] Where can I get good filter coffee near Koramangala? | 1 year ago at Bangalore | 2 answers" }, Rows());

            Phone.Menu("Ask a question");
            Phone.Type("editText1", "Is the metro running late tonight?");
            // The first send is made offline and the second online. Single below fails if the
            // offline tap had also stored a row.
            Phone.Network(false);
            Phone.Click("btnSendNewQuery");
            Phone.Network(true);
            Phone.Click("btnSendNewQuery");
            App.Screen<PointsUpdatedActivity>();
            Assert.StartsWith("awesome! your query was posted just fine. There is/ are only 2 users in Bangalore", App.Text("WelcomeMessageLabel"));
            var question = Backend.Rows<QuestionItem>().Single(q => q.Content == "Is the metro running late tonight?");
            Assert.Equal("u-asha", question.ById);
            Assert.Equal("Bangalore", question.AtLocation);
        }

        [Fact]
        public void MyQueriesListsOwnQuestionsAndOpensThread()
        {
            App.StartAsAsha();
            Phone.Item("left_drawer", MyQueriesRow);
            App.Screen<MyQueries>();
            // u-asha has asked only the coffee question. Opening it shows her as the asker in
            // queryHeader.
            Assert.Equal(new[] { "[0] Where can I get good filter coffee near Koramangala? | 1 year ago at Bangalore | 2 answers" }, Rows());

            Phone.Item("listViewQueries", 0);
            App.Screen<AnswerForAQueryActivity>();
            Assert.Equal("Asha Rao", App.Text("queryHeader"));
        }

        [Fact]
        public void MyQueriesOpensWhenNoUserWasLoaded()
        {
            App.StartAsAsha();
            CustomDeclaration.LoggendInUser = null; // as the landing page leaves it when the stored user is not found

            // Even with the loaded user cleared, the list must open and hold u-asha's one
            // question.
            Phone.Item("left_drawer", MyQueriesRow);

            App.Screen<MyQueries>();
            Assert.Single(Rows());
        }

        [Fact]
        public void MyAnswersListsOwnAnswersAndOpensTheQuestion()
        {
            App.StartAsAsha();
            Phone.Item("left_drawer", MyAnswersRow);
            App.Screen<MyAnswersActivity>();
            // A single answer by u-asha is listed, on the trekking question. Tapping the row's
            // containerAnswer opens that question's thread.
            Assert.Equal(new[] { "[0] The Sunday trail group meets at Cubbon Park gate. | 1 year ago | Asha Rao" }, Rows());

            Phone.Item("containerAnswer", 0);
            App.Screen<AnswerForAQueryActivity>();
            Assert.Equal("Any good weekend trekking groups in Bangalore?", App.Text("queryQuestion"));
        }

        // A lost connection while listing, or a question the app cannot read, is reported, not a crash.
        [Fact]
        public void MyAnswersFailuresDoNotCrash()
        {
            App.StartAsAsha();
            // Listing offline must keep MyAnswersActivity open. Once back online, Refresh reloads
            // the single row.
            Phone.Network(false);
            Phone.Item("left_drawer", MyAnswersRow);
            App.Screen<MyAnswersActivity>();
            Phone.Network(true);
            Phone.Menu("Refresh");
            Assert.Single(Rows());

            // The extra question row has a NumberOfAnswers that is not a number, so it cannot be
            // read into QuestionItem. After opening the answer the list must still be on screen,
            // and App.Screen fails if Phone recorded an exception.
            App.LoadWithRow("QuestionItem", "{ \"id\": \"q-new\", \"Content\": \"?\", \"NumberOfAnswers\": \"many\" }");
            Phone.Item("containerAnswer", 0);

            App.Screen<MyAnswersActivity>();
        }

        [Fact]
        public void ThreadShowsAnswersAndOpensReviewDiscussionAndReply()
        {
            OpenAshasThread();
            // q-1 has two answers: row 0 by u-ravi and row 1 by u-meera, in the points order that
            // AnswersAreOrderedByTheirAuthorsPoints checks.
            Assert.Equal(2, Rows().Length);

            // The third argument names a view inside the row to click. rateToolBar opens the
            // review screen and discussMoreButton opens the private chat.
            Phone.Item("listViewAnswers", 0, "rateToolBar");
            App.Screen<AnswerReviewActivity>();
            Assert.Equal("Try the darshini on 80 Feet Road, opens at 7 am.", App.Text("titleTextview"));
            // Refresh comes before the photo tap; exactly one ProfileActivity on the stack
            // afterwards shows that reloading does not make one tap open the profile twice.
            Phone.Menu("Refresh");
            Phone.Click("singleQuestionUserImage");
            Assert.Equal("Ravi Kumar", App.Text("textView1"));
            Assert.Single(Phone.Stack.OfType<ProfileActivity>());
            Phone.Back();
            // The two Backs close the profile and then the review, returning to the thread.
            Phone.Back();

            Phone.Item("listViewAnswers", 1, "discussMoreButton");
            App.Screen<PrivateChat>();
            Assert.Contains("Meera Joshi", App.Text("txtUserNameHeader"));
            Phone.Back();

            // The same Refresh-then-tap check is made on the thread itself, first for the asker's
            // photo and then for the reply button.
            Phone.Menu("Refresh");
            Phone.Click("imageViewProfilePicture");
            Assert.Equal("Asha Rao", App.Text("textView1"));
            Assert.Single(Phone.Stack.OfType<ProfileActivity>());
            Phone.Back();
            Phone.Click("buttonReplytoQuery");
            App.Screen<NewAnswerActivity>();
            Assert.Single(Phone.Stack.OfType<NewAnswerActivity>());
            Assert.Equal("Where can I get good filter coffee near Koramangala?", App.Text("NewAnswerQuestionProperty"));
        }

        // Ravi's late-night bus question has no answers; Asha's answer shows after a Refresh.
        [Fact]
        public void ThreadWithoutAnswersShowsTheFirstAfterRefresh()
        {
            App.StartAsAsha();
            Phone.Item("left_drawer", Nearby);
            // Page 2 of the pager is the unanswered question, whose thread shows the noQueries
            // panel.
            Phone.Page("vp_pager", 2);
            Phone.Click("callout");
            Assert.Equal(ViewStates.Visible, Phone.Find("noQueries").Visibility);
            Phone.Click("buttonReplytoQuery");
            Phone.Type("NewAnswerContentProperty", "Route KIA-9 runs all night.");
            Phone.Click("buttonSave");
            // Back from the points screen returns to the thread, which keeps its empty state until
            // Refresh.
            Phone.Back();

            Phone.Menu("Refresh");

            App.Screen<AnswerForAQueryActivity>();
            Assert.Equal(ViewStates.Gone, Phone.Find("noQueries").Visibility);
            // "just now" is the age of the answer posted a moment earlier.
            Assert.Equal(new[] { "[0] Route KIA-9 runs all night. | just now | Asha Rao" }, Rows());
        }

        // A row shown again for another answer after a Refresh opens and shows that answer's author.
        [Fact]
        public void ReusedAnswerRowBelongsToItsNewAnswer()
        {
            App.StartAsAsha();
            Phone.Item("left_drawer", Nearby);
            Phone.Click("callout");
            // The answer is inserted straight through the mobile service table inside Phone.Run,
            // so the open thread does not know of it until Refresh.
            var ravisAnswer = new AnswerItem { ById = "u-ravi", ForQuestionId = "q-2", Content = "Bangalore Trekkers, every Saturday.", Comment = "" };
            Phone.Run(async () => await CustomDeclaration.MobileService.GetTable<AnswerItem>().InsertAsync(ravisAnswer));

            Phone.Menu("Refresh");

            // u-ravi has more points, so the new answer takes row 0, reusing a row that showed
            // another answer before. That row must now act for the new answer: Phone.Item on
            // discussMoreButton is expected to throw, and itemIcon must open u-ravi's profile.
            Assert.StartsWith("[0] Bangalore Trekkers", Rows()[0]);
            Assert.Throws<System.InvalidOperationException>(() => Phone.Item("listViewAnswers", 0, "discussMoreButton"));
            Phone.Item("listViewAnswers", 0, "itemIcon");
            Assert.Equal("Ravi Kumar", App.Text("textView1"));
        }

        [Fact]
        public void AnswerIsStoredAndEarnsFivePoints()
        {
            App.StartAsAsha();
            Phone.Item("left_drawer", Nearby);
            Phone.Click("saveBlipForLater");
            // The spaces around the text show that the content is stored trimmed. The first save,
            // made offline, shows an error dialog and must store nothing, or Single below fails.
            Phone.Type("NewAnswerContentProperty", "  Try the Nandi Hills group.  ");
            Phone.Network(false);
            Phone.Click("buttonSave");
            Assert.Equal("error", Phone.Dialog.Title);
            Phone.Back();
            Phone.Network(true);
            Phone.Click("buttonSave");

            App.Screen<PointsUpdatedActivity>();
            // 67 is u-asha's total after the answer's five points, the same figure the ordering
            // test's comment gives after her answer there.
            Assert.Equal("67", App.Text("PointsLabel"));
            // a-2 is u-asha's earlier answer to q-2. It is left out so that Single finds only the
            // new one.
            var answer = Backend.Rows<AnswerItem>().Single(a => a.ById == "u-asha" && a.ForQuestionId == "q-2" && a.id != "a-2");
            Assert.Equal("Try the Nandi Hills group.", answer.Content);
            Assert.Equal(0, answer.Rating);
            Assert.Equal(67, Backend.Rows<UserItem>().Single(u => u.id == "u-asha").Points);
        }

        [Fact]
        public void AskerReviewsAnAnswerAndTheAnswererEarnsTwoPoints()
        {
            OpenAshasThread();
            // Row 1 of q-1 is u-meera's answer.
            Phone.Item("listViewAnswers", 1, "rateToolBar");
            Phone.Rate("ratingBar1", 3);
            Phone.Network(false);
            // An offline review shows this dialog. After okay the button must be enabled again and
            // the spinner hidden, so the review can be retried.
            Phone.Click("answerRelevantButton");
            Assert.Equal("Oops! Seems like you lost your internet connection. Please try again.", Phone.Dialog.Message);
            Phone.DialogButton("okay");
            Assert.True(Phone.Find("answerRelevantButton").Enabled);
            Assert.False(Phone.Current.ProgressBarShown);
            Phone.Network(true);
            // Leaving and reopening the review before the real attempt checks that the screen
            // still shows the same answer's author.
            Phone.Back();
            Phone.Item("listViewAnswers", 1, "rateToolBar");
            Assert.Equal("Meera Joshi", App.Text("textView1"));
            Phone.Rate("ratingBar1", 4);
            // The trailing space is trimmed when the comment is stored.
            Phone.Type("answerComments", "Worth the trip indeed ");
            Phone.Click("answerRelevantButton");

            App.Screen<PointsUpdatedActivity>();
            var answer = Backend.Rows<AnswerItem>().Single(a => a.id == "a-3");
            Assert.Equal(4, answer.Rating);
            Assert.Equal("Worth the trip indeed", answer.Comment);
            // u-meera has 15 points per the ordering test's comment, so 17 is those 15 plus the
            // two the review earns.
            Assert.Equal(17, Backend.Rows<UserItem>().Single(u => u.id == "u-meera").Points);
        }

        // Rules the jobs rest on.

        [Fact]
        public void AnswersAreOrderedByTheirAuthorsPoints()
        {
            OpenAshasThread();
            Phone.Click("buttonReplytoQuery");
            Phone.Type("NewAnswerContentProperty", "Rameshwaram Cafe too.");
            Phone.Click("buttonSave");
            Phone.Back();
            Phone.Menu("Refresh");

            // Ravi 120 points, Asha 67 (her answer is the newest), Meera 15.
            var authors = Rows().Select(r => r.Split(" | ").Last()).ToArray();
            // Each row ends with its author after the last " | ". u-asha's answer is the newest
            // yet sits in the middle, which shows the order follows points, not date.
            Assert.Equal(new[] { "Ravi Kumar", "Asha Rao", "Meera Joshi" }, authors);
        }

        [Fact]
        public void OnlyTheAskerMayReviewAnAnswer()
        {
            App.StartAsAsha();
            Phone.Item("left_drawer", MyAnswersRow);
            Phone.Item("containerAnswer", 0);
            // u-asha's only answer is on q-2, which u-ravi asked, so she opens its review as a
            // non-asker. The notice explains, the button is gone and the rating bar is locked.
            Phone.Item("listViewAnswers", 0, "rateToolBar");

            App.Screen<AnswerReviewActivity>();
            Assert.Equal("Only the person who asked this question can review its answers.", App.Text("answerComments3"));
            Assert.Equal(ViewStates.Gone, Phone.Find("answerRelevantButton").Visibility);
            Assert.False(Phone.Find("ratingBar1").Enabled);
        }

        [Fact]
        public void AReviewedAnswerCannotBeReviewedAgain()
        {
            // This is u-ravi's phone with his stored user. The answer in row 0 of his first query
            // already has a review with a comment.
            App.Start("359881030000102", "u-ravi");
            Phone.Item("left_drawer", MyQueriesRow);
            Phone.Item("listViewQueries", 0);
            Phone.Item("listViewAnswers", 0, "rateToolBar");
            Assert.Equal("You have already reviewed the answer.", App.Text("answerComments3"));
            Assert.Equal("Great tip, thanks!", App.Text("answerComments2"));
            Assert.Equal(ViewStates.Gone, Phone.Find("answerRelevantButton").Visibility);

            // Reviewed just now, then opened again from the same thread.
            OpenAshasThread();
            Phone.Item("listViewAnswers", 1, "rateToolBar");
            // After a 5-star review the answer is reopened; it shows the stored rating and the
            // already-reviewed notice in place of the button.
            Phone.Rate("ratingBar1", 5);
            Phone.Click("answerRelevantButton");
            Phone.Back();
            Phone.Item("listViewAnswers", 1, "rateToolBar");
            App.Screen<AnswerReviewActivity>();
            Assert.Equal("You have already reviewed the answer.", App.Text("answerComments3"));
            Assert.Equal(5, ((Android.Widget.RatingBar)Phone.Find("ratingBar1")).Rating);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CountersShowCharactersLeftOf140(bool answer)
        {
            // The theory runs once on the answer form and once on the ask screen, which use
            // different edit and counter ids.
            string edit = answer ? "NewAnswerContentProperty" : "edit_text_new_query", counter = answer ? "NewAnswerCountProperty" : "query_count";
            App.StartAsAsha();
            Phone.Item("left_drawer", answer ? Nearby : Ask);
            if (answer)
            {
                Phone.Click("saveBlipForLater");
            }
            else
            {
                // Closes the ask screen's opening dialog by its second item, as the city tests do.
                Phone.DialogItem(1);
            }
            // Trace: 140 when empty, 139 after one character, 0 after exactly 140 characters, and
            // 140 again once cleared.
            Assert.Equal("140", App.Text(counter));
            Phone.Type(edit, "?");
            Assert.Equal("139", App.Text(counter));
            Phone.Type(edit, new string('a', 140));
            Assert.Equal("0", App.Text(counter));
            Phone.Type(edit, "");
            Assert.Equal("140", App.Text(counter));
        }

        [Theory]
        [InlineData(false, "Please enter your question before submitting")]
        [InlineData(true, "You must write your answer before submitting")]
        public void BlankQuestionOrAnswerIsRefused(bool answer, string error)
        {
            string edit = answer ? "NewAnswerContentProperty" : "edit_text_new_query", button = answer ? "buttonSave" : "new_query_button";
            App.StartAsAsha();
            Phone.Item("left_drawer", answer ? Nearby : Ask);
            if (answer)
            {
                Phone.Click("saveBlipForLater");
            }
            else
            {
                Phone.DialogItem(1);
            }
            // Row counts are taken before the attempt, so any stored row, even a blank one, makes
            // the last two asserts fail.
            int questions = Backend.Rows<QuestionItem>().Count, answers = Backend.Rows<AnswerItem>().Count;
            // Whitespace alone counts as blank. The screen stays, the EditText carries the error
            // and the button stays enabled.
            Phone.Type(edit, "   ");
            Phone.Click(button);

            Assert.Equal(answer ? typeof(NewAnswerActivity) : typeof(NewQueryActivity), Phone.Current.GetType());
            Assert.Equal(error, ((Android.Widget.EditText)Phone.Find(edit)).Error);
            Assert.True(Phone.Find(button).Enabled);
            Assert.Equal(questions, Backend.Rows<QuestionItem>().Count);
            Assert.Equal(answers, Backend.Rows<AnswerItem>().Count);
        }

        // Asha's question q-1 (answers by Ravi and Meera), opened from My queries.
        static void OpenAshasThread()
        {
            // Every call starts the app again and reloads Backend from data.json, so anything an
            // earlier part of a test did on the phone or in Backend is gone.
            App.StartAsAsha();
            Phone.Item("left_drawer", MyQueriesRow);
            Phone.Item("listViewQueries", 0);
            App.Screen<AnswerForAQueryActivity>();
        }

        // The rows of the screen's list, as "[i] text | text ...".
        static string[] Rows() => Phone.Screen().Split('\n').Select(l => l.Trim()).Where(l => l.StartsWith("[")).ToArray();
    }
}
