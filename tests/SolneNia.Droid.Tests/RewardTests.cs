/*
 * Drives the app end to end through a simulated phone (Phone), an app host (App) and an in-memory
 * backend (Backend), then checks what the screens show and which rows and intents result. The
 * facts cover points earned for questions, answers and ratings, profiles, private chat, cashing
 * deals, sharing, contact invites, push handling and the profile header, and two theories test the
 * deal rules directly. Each fact starts the app first, mostly signed in as Asha, whose user row
 * starts at 62 points. App.Screen<T>() both checks the current screen and returns it.
 * Phone.Intents keeps growing over a test, and CustomDeclaration's static service and signed-in
 * user are shared by every step.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Android.Host;
using Android.Views;
using Android.Widget;
using MaterialDesignMocks;
using Microsoft.WindowsAzure.MobileServices;
using SolneNia.Droid.Activities;
using SolneNia.Droid.Classes;
using SolneNia.Droid.Classes.DataObject;
using Xunit;

namespace SolneNia.Droid.Tests
{
    public class RewardTests
    {
        // Landing menu rows.
        const int QuestionsNearby = 0, AskQuestion = 1, Deals = 5, Invite = 6, Profile = 7;

        /// <summary>
        /// Single throws when the backend holds no row, or more than one row, with that id, so a
        /// lookup doubles as a check that the row is unique.
        /// </summary>
        static UserItem Stored(string id) => Backend.Rows<UserItem>().Single(u => u.id == id);

        /// <summary>
        /// Opens the second pager page of Questions nearby and then the callout, which leads to the
        /// q-1 thread whose first answer is Ravi's.
        /// </summary>
        static void OpenAshasCoffeeThread()
        {
            Phone.Item("left_drawer", QuestionsNearby);
            Phone.Page("vp_pager", 1);
            Phone.Click("callout");
        }

        [Fact]
        public void PointsUpdatedAfterAskingShowsTheQuestionPointsAndShares()
        {
            App.StartAsAsha();
            Phone.Item("left_drawer", AskQuestion);
            // Picks the second entry of the dialog the menu opens, before the question can be
            // typed.
            Phone.DialogItem(1);
            Phone.Type("edit_text_new_query", "Where can I buy a used cycle?");
            Phone.Click("new_query_button");

            App.Screen<PointsUpdatedActivity>();
            // StartsWith because the welcome text goes on past the user count.
            Assert.StartsWith("awesome! your query was posted just fine. There is/ are only 2 users in Bangalore", App.Text("WelcomeMessageLabel"));
            Assert.Equal("new query posted: 3 points", App.Text("PointsMessageLabel"));
            // Asha's 62 points plus the 3 for a new query give 65.
            Assert.Equal("65", App.Text("PointsLabel"));
            Assert.Equal("2", App.Text("QueriesLabel"));

            Phone.Click("ShareBtn");
            // Assert.Single proves the WhatsApp share raised exactly one intent, carrying Asha's
            // referral code ASHA62.
            var share = Assert.Single(Phone.Intents);
            Assert.Contains("package=com.whatsapp", share);
            Assert.Contains("\"ASHA62\" referral code", share);

            // The Twitter choice raises no intent and opens ShareLinkActivity instead.
            Phone.Click("TwitterShareBtn");
            App.Screen<ShareLinkActivity>();
        }

        [Fact]
        public void PointsUpdatedNamesTheOtherUserForAnAnswerAndForARating()
        {
            App.StartAsAsha();
            Phone.Item("left_drawer", QuestionsNearby);
            Phone.Click("saveBlipForLater");
            Phone.Type("NewAnswerContentProperty", "The Bangalore Trekking Club goes every Saturday.");
            Phone.Click("buttonSave");
            App.Screen<PointsUpdatedActivity>();
            Assert.Equal("awesome! you answered a query, Ravi Kumar would be very happy. Your points have been updated.", App.Text("WelcomeMessageLabel"));
            Assert.Equal("new answer shared: 5 points", App.Text("PointsMessageLabel"));
            // The 5 points for an answer, on top of her 62, give 67.
            Assert.Equal("67", App.Text("PointsLabel"));
            Assert.Equal("2", App.Text("AnswersLabel"));

            // Back on the thread list, the rating path goes through the first answer's rating
            // toolbar.
            Phone.Back();
            Phone.Page("vp_pager", 1);
            Phone.Click("callout");
            Phone.Item("listViewAnswers", 0, "rateToolBar");
            Phone.Rate("ratingBar1", 4);
            Phone.Click("answerRelevantButton");
            App.Screen<PointsUpdatedActivity>();
            Assert.Equal("awesome! Ravi Kumar would be very happy as you rated their answer.", App.Text("WelcomeMessageLabel"));
            // Points stay at 67, so rating an answer earns the rater nothing.
            Assert.Equal("67", App.Text("PointsLabel"));
        }

        [Fact]
        public void ProfileOfHerOwnCanBeEditedAnotherUsersCannot()
        {
            App.StartAsAsha();
            Phone.Item("left_drawer", Profile);
            App.Screen<ProfileActivity>();
            Assert.Equal("Asha Rao", App.Text("textView1"));
            // The ticket count equals her 62 points because nothing has been cashed yet.
            Assert.Equal("62", App.Text("ticketCount"));
            Assert.Equal(ViewStates.Visible, Phone.Find("ticketContainer").Visibility);
            Phone.Click("profileEditButton");
            App.Screen<RegistrationActivity>();
            Phone.Back();

            Phone.Item("left_drawer", QuestionsNearby);
            // The wrapper in the questions list opens the asker's profile, which here is Ravi's.
            Phone.Click("wrapper111");
            App.Screen<ProfileActivity>();
            Assert.Equal("Ravi Kumar", App.Text("textView1"));
            Assert.Equal("120", App.Text("leftValue"));
            // On another user's profile both the edit button and the ticket count are hidden.
            Assert.Equal(ViewStates.Gone, Phone.Find("profileEditButton").Visibility);
            Assert.Equal(ViewStates.Gone, Phone.Find("ticketContainer").Visibility);
        }

        [Fact]
        public void PrivateChatLoadsSendsAndIsRefreshedByAPush()
        {
            App.StartAsAsha();
            OpenAshasCoffeeThread();
            Phone.Item("listViewAnswers", 0, "discussMoreButton");
            var chat = App.Screen<PrivateChat>();
            Assert.Equal("use this space to have a private discussion with Ravi Kumar", App.Text("txtUserNameHeader"));
            // Phone.Screen() renders list rows as "[index] text", so this is row 1 of the chat
            // list.
            Assert.Contains("[1] Yes, from 7 am.", Phone.Screen());

            Phone.Type("txtMessage", "Thanks Ravi!");
            Phone.Click("btnSend");
            // Single also proves the send stored the message exactly once. The tuple puts header,
            // sender and receiver into one assert.
            var sent = Backend.Rows<ChatFooterItem>().Single(m => m.ChatMessage == "Thanks Ravi!");
            Assert.Equal(("ch-1", "u-asha", "u-ravi"), (sent.ChatHeaderItemId, sent.FromUserId, sent.ToUserId));
            Assert.Contains("[2] Thanks Ravi!", Phone.Screen());
            Assert.Equal(ViewStates.Gone, Phone.Find("btnSend").Visibility);

            // Ravi answers from his phone; the push about it refreshes the open chat.
            var reply = new Dictionary<string, string> { ["QuestionId"] = "q-1", ["AnswerId"] = "a-1", ["MessageContent"] = "You're welcome!", ["FromUserId"] = "u-ravi", ["ToUserId"] = "u-asha" };
            // Writes Ravi's reply through the app's own mobile service client, so the backend
            // holds it before the push arrives.
            Phone.Run(async () => await CustomDeclaration.MobileService.InvokeApiAsync("Chat", HttpMethod.Post, reply));
            Phone.Push(new Dictionary<string, string> { ["NotificationType"] = "PersonalMessage", ["QuestionId"] = "q-1", ["AnswerId"] = "a-1", ["FromUserId"] = "u-ravi", ["ToUserId"] = "u-asha" });
            // Assert.Same shows that the push refreshed the chat already open instead of starting
            // a second one.
            Assert.Same(chat, App.Screen<PrivateChat>());
            // Four rows, indexed 0 to 3, with the reply at index 3 after the row Asha sent at
            // index 2.
            Assert.Equal(4, ((ListView)Phone.Find("listPrivateDiscussion")).Count);
            Assert.Contains("[3] You're welcome!", Phone.Screen());
        }

        [Fact]
        public void DealCashedShowsTheCouponCodeAndCountsItsPointsAsSpentUnlessTooFew()
        {
            // Signs in as Ravi on his own phone. He has 120 points.
            App.Start("359881030000102", "u-ravi");
            Phone.Item("left_drawer", Deals);
            App.Screen<AvailableDealsActivity>();
            Assert.Equal(2, ((ListView)Phone.Find("listViewDeals")).Count);
            Phone.Item("listViewDeals", 0);
            // Deal 0 needs 500 points, more than Ravi's 120, so it is refused and PointsCashed
            // stays null.
            Assert.Equal("Points Required : 500", App.Text("deals_item_PointsRequired"));
            Phone.Click("deals_item_ButtonConfirmDeal");
            Assert.Equal("You do not have sufficient points to cash this coupon.", Phone.Dialog.Message);
            Assert.Null(Stored("u-ravi").PointsCashed);
            Phone.DialogButton("OK");
            Phone.Back();

            Phone.Item("listViewDeals", 1);
            Phone.Click("deals_item_ButtonConfirmDeal");
            App.Screen<ConfirmDealActivity>();
            Assert.Equal("Awesome!", Phone.Dialog.Title);
            // Deal 1 succeeds, shows its code and hides the confirm button so the coupon cannot be
            // cashed twice from this screen.
            Assert.Equal("TWC20-4", App.Text("dealCouponCode"));
            Assert.Equal(ViewStates.Visible, Phone.Find("dealCouponCode").Visibility);
            Assert.Equal(ViewStates.Gone, Phone.Find("deals_item_ButtonConfirmDeal").Visibility);

            // Points stay as earned; the profile's tickets are what is left to spend.
            App.Restart(Phone.Settings);
            Phone.Item("left_drawer", Profile);
            // Points stay at 120 while tickets drop to 90, so this deal spent 30 points.
            Assert.Equal(("120", "90"), (App.Text("leftValue"), App.Text("ticketCount")));
        }

        // All coupons used up, then more given: each Refresh shows what the backend has now.
        [Fact]
        public void DealsListFollowsEachRefresh()
        {
            App.StartAsAsha();
            Phone.Item("left_drawer", Deals);
            var list = (ListView)Phone.Find("listViewDeals");
            Assert.Equal(2, list.Count);

            // Marks both listed coupons as used up, and the Refresh then empties the list and
            // shows the no-deals text.
            UseUpCoupons(true);
            Phone.Menu("Refresh");
            Assert.Equal(0, list.Count);
            Assert.Equal(ViewStates.Visible, Phone.Find("TextViewNoDeals").Visibility);

            // Setting the used counts back to zero brings both deals back on the next Refresh.
            UseUpCoupons(false);
            Phone.Menu("Refresh");
            Assert.Equal(2, list.Count);
            Assert.Equal(ViewStates.Visible, list.Visibility);
            Assert.Equal(ViewStates.Gone, Phone.Find("TextViewNoDeals").Visibility);
        }

        /// <summary>
        /// Changes the rows Backend holds for c-1 and c-2 and writes each one back through the
        /// app's table client. Because each foreach iteration has its own coupon variable, every
        /// lambda updates its own coupon.
        /// </summary>
        static void UseUpCoupons(bool usedUp)
        {
            foreach (var coupon in Backend.Rows<CouponHeaderItem>().Where(c => c.Id == "c-1" || c.Id == "c-2"))
            {
                coupon.NumberOfUsedCoupons = usedUp ? coupon.Quantity : 0;
                // Phone.Run awaits the update on the phone before the next coupon is handled.
                Phone.Run(async () => await CustomDeclaration.MobileService.GetTable<CouponHeaderItem>().UpdateAsync(coupon));
            }
        }

        [Fact]
        public void SharingChoicesOpenWhatsAppTheSmsAppAndTheContacts()
        {
            App.StartAsAsha();
            Phone.Item("left_drawer", Invite);
            App.Screen<SharingActivity>();
            Phone.Click("WhatsAppsSharingLayout");
            Phone.Click("SmsSharingLayout");
            // The WhatsApp and SMS choices each add one intent, in click order.
            Assert.Equal(2, Phone.Intents.Count);
            Assert.Contains("package=com.whatsapp", Phone.Intents[0]);
            Assert.Contains("vnd.android-dir/mms-sms", Phone.Intents[1]);
            Assert.All(Phone.Intents, i => Assert.Contains("\"ASHA62\" referral code", i));

            // Email raises no intent and opens the contacts screen instead.
            Phone.Click("EmailSharingLayout");
            App.Screen<ShareLinkActivity>();
        }

        [Fact]
        public void InviteContactsSendsSmsAndEmailToTheSelectedOnes()
        {
            App.StartAsAsha();
            Phone.Item("left_drawer", Invite);
            Phone.Click("EmailSharingLayout");
            App.Screen<ShareLinkActivity>();
            // Row 0 is Karan Mehta, a contact with only a phone number.
            Assert.Contains("[0] [x]  | Karan Mehta | Invite Via Phone +919800000002", Phone.Screen());

            // Select all, then toggling row 2 takes that contact out, which leaves Priya for email
            // and +919800000001 for SMS.
            Phone.Check("CheckSelectAll");
            Phone.Item("ListViewEmailContacts", 2, "checkContactSelect");
            Phone.Click("imgShare");
            Phone.Click("imgEmail");
            Phone.Click("imgShare");
            Phone.Click("imgSMS");
            // imgShare has to be clicked again before each send choice.
            Assert.Equal(2, Phone.Intents.Count);
            Assert.Contains("type=message/rfc822", Phone.Intents[0]);
            Assert.EndsWith("EMAIL=[priya@example.com]", Phone.Intents[0]);
            Assert.StartsWith("sms to +919800000001: ", Phone.Intents[1]);

            // Checking select all again selects all the contacts before the "all" choice.
            Phone.Check("CheckSelectAll");
            Phone.Click("imgShare");
            Phone.Click("imgAll");
            // Skip(2) drops the intents from the first round, since the list keeps them all.
            var both = Phone.Intents.Skip(2).ToList();
            Assert.Equal(3, both.Count);
            // SMS order is not fixed, so only each intent's text before the colon is compared,
            // after sorting.
            Assert.Equal(new[] { "sms to +919800000001", "sms to +919800000002" }, both.Take(2).Select(s => s.Split(':')[0]).OrderBy(s => s));
            Assert.EndsWith("EMAIL=[priya@example.com, neha@example.com]", both[2]);
        }

        [Fact]
        public void ContactSearchIgnoresCaseMatchesInsideNamesAndKeepsSelections()
        {
            App.StartAsAsha();
            Phone.Item("left_drawer", Invite);
            Phone.Click("EmailSharingLayout");
            var list = (ListView)Phone.Find("ListViewEmailContacts");

            // "P" matches both "Priya" and "Neha Gupta" because case is ignored and matches may
            // fall inside a name.
            Phone.Type("txtSearchContacts", "P");
            Assert.Equal(2, list.Count);
            Assert.Contains("[0] [x]  | Neha Gupta", Phone.Screen());
            Phone.Item("ListViewEmailContacts", 0, "checkContactSelect");
            Phone.Type("txtSearchContacts", "xyz");
            Assert.Equal(0, list.Count);
            // Clearing the search shows all three contacts again, with Neha back at index 1.
            Phone.Type("txtSearchContacts", "");
            Assert.Equal(3, list.Count);
            Assert.Contains("[1] [ ]  | Neha Gupta", Phone.Screen());

            Phone.Click("imgShare");
            Phone.Click("imgEmail");
            // Only Priya's address is sent after the toggle on the filtered list.
            Assert.EndsWith("EMAIL=[priya@example.com]", Assert.Single(Phone.Intents));
        }

        [Fact]
        public void PushMessagesOpenTheThreadTheReviewAndTheChat()
        {
            App.StartAsAsha();
            // An Answered push opens the thread whose id it carries and shows its message as a
            // toast.
            Phone.Push(new Dictionary<string, string> { ["NotificationType"] = "Answered", ["Id"] = "q-1", ["message"] = "Ravi answered your question" });
            App.Screen<AnswerForAQueryActivity>();
            Assert.Equal("Where can I get good filter coffee near Koramangala?", App.Text("queryQuestion"));
            Assert.Equal("Ravi answered your question", Assert.Single(Phone.Toasts));
            Phone.Back();

            // A Reviewed push carries an answer id and opens that answer's review.
            Phone.Push(new Dictionary<string, string> { ["NotificationType"] = "Reviewed", ["Id"] = "a-2" });
            App.Screen<AnswerReviewActivity>();
            Assert.Equal("The Sunday trail group meets at Cubbon Park gate.", App.Text("titleTextview"));
            Assert.Equal("Great tip, thanks!", App.Text("answerComments2"));
            Phone.Back();

            Phone.Push(new Dictionary<string, string> { ["NotificationType"] = "PersonalMessage", ["QuestionId"] = "q-1", ["AnswerId"] = "a-1", ["FromUserId"] = "u-ravi", ["ToUserId"] = "u-asha" });
            App.Screen<PrivateChat>();
            Assert.Equal("use this space to have a private discussion with Ravi Kumar", App.Text("txtUserNameHeader"));
            // This chat has only two rows because nothing was sent in this test.
            Assert.Equal(2, ((ListView)Phone.Find("listPrivateDiscussion")).Count);
        }

        // Offline, a push still opens its screen: the thread stops its progress, the chat stays open.
        [Fact]
        public void PushMessagesOfflineOpenTheirScreens()
        {
            App.StartAsAsha();
            // Network stays off for the rest of this test.
            Phone.Network(false);

            Phone.Push(new Dictionary<string, string> { ["NotificationType"] = "Answered", ["Id"] = "q-1" });
            // With no network the thread screen still opens but stops showing its progress bar.
            Assert.False(App.Screen<AnswerForAQueryActivity>().ProgressBarShown);
            Phone.Push(new Dictionary<string, string> { ["NotificationType"] = "PersonalMessage", ["QuestionId"] = "q-1", ["AnswerId"] = "a-1", ["FromUserId"] = "u-ravi", ["ToUserId"] = "u-asha" });
            App.Screen<PrivateChat>();
        }

        [Fact]
        public void ProfileHeaderFollowsTheScrollAndLibraryViewsTakeTheirLooks()
        {
            App.StartAsAsha();
            Phone.Item("left_drawer", Profile);
            Phone.Scroll("scrollView1", 120);
            // Scrolling 120 moves the picture to -20. A scroll of 600 leaves it at -100, where it
            // stops.
            Assert.Equal(-20, Phone.Find("profilePicture").Top);
            Phone.Scroll("scrollView1", 600);
            Assert.Equal(-100, Phone.Find("profilePicture").Top);

            var edit = (ImageButton)Phone.Find("profileEditButton");
            Phone.Run(() => AnimationHelper.FadeButton(0, 1000, edit).Start());
            // The alpha is compared to three decimal places.
            Assert.Equal(0.5f, edit.Alpha, 3);

            x2TextView text = null;
            x2EditText field = null;
            // The views are built inside Phone.Run with the current activity as their context.
            Phone.Run(() =>
            {
                text = new x2TextView(Phone.Current);
                field = new x2EditText(Phone.Current);
            });
            // A freshly built view has no typeface until SetCustomFont sets one.
            Assert.Null(text.Typeface);
            text.SetCustomFont("fonts/Roboto-Light.ttf");
            field.SetCustomFont("fonts/Roboto-Regular.ttf");
            Assert.Equal(("fonts/Roboto-Light.ttf", "fonts/Roboto-Regular.ttf"), (text.Typeface.Name, field.Typeface.Name));
            App.Screen<ProfileActivity>();
        }

        // 50 points buy Rs. 100 or 10 %, and only more than 50 points buy anything.
        [Theory]
        [InlineData("absolute", 100, 50, false)]
        [InlineData("absolute", 100, 51, true)]
        [InlineData("absolute", 101, 99, false)]
        [InlineData("Absolute", 200, 100, true)]
        [InlineData("absolute", 201, 149, false)]
        [InlineData("percentage", 10, 49, false)]
        [InlineData("percentage", 10, 50, false)]
        [InlineData("percentage", 10, 51, true)]
        [InlineData("percentage", 11, 51, false)]
        [InlineData("Percentage", 20, 100, true)]
        public void DealIsAvailableForEnoughPoints(string type, double value, int points, bool available)
        {
            // IsDealAvailable reads the static signed-in user, so each row sets it first. The
            // capitalised types show that the type matches whatever its case.
            CustomDeclaration.LoggendInUser = new UserItem { id = "u-test", Points = points };
            Assert.Equal(available, new CouponHeaderItem { Type = type, Value = value }.IsDealAvailable);
        }

        [Theory]
        [InlineData("F/D", "Selected coupon is already deleted by the vendor.")]
        [InlineData("F/I", "Selected coupon is not active anymore.")]
        [InlineData("F/E", "Selected coupon is already expired.")]
        [InlineData("F/U", "Selected coupon is not available anymore.")]
        [InlineData("F/IP", "You do not have sufficient points to cash this coupon.")]
        [InlineData("F/VE", "Something went wrong while processing your deal. \n\nPlease make sure that your device is connected to Internet and Location Services are enabled.")]
        [InlineData("T/TWC20-4", "TWC20-4")]
        public void DealAnswerBecomesItsMessageOrTheCouponCode(string answer, string shown)
        {
            // An answer starting "F/" maps to its message, while one starting "T/" yields the
            // coupon code after the prefix.
            Assert.Equal(shown, CustomDeclaration.FormErrorMessageBasedOnTheInput(answer));
            // Only "T/" answers count as a cashed coupon.
            Assert.Equal(answer.StartsWith("T/"), CustomDeclaration.CheckIfCouponIsSuccessfullyCached(answer));
        }
    }
}
