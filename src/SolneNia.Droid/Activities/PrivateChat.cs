/*
 * Android activity that shows and sends private messages for one question and answer pair.
 * OnCreate takes the question and answer from shared static fields, or fetches them from the
 * "Chat" API using stored ids. It then calls RefreshItemsFromTableAsync, which resolves the two
 * participants, finds the chat header for the pair and loads its messages into the adapter.
 * Sending posts to the same API and then appends the message to the list locally instead of
 * reloading. Lifecycle overrides publish through static fields whether the screen is open and
 * which instance is current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;
using Android.Views.InputMethods;
using V4 = Android.Support.V4;
using Android.Graphics.Drawables;
using SolneNia.Droid.Classes;
using SolneNia.Droid.Classes.DataObject;
using SolneNia.Droid.Helpers;
using Microsoft.WindowsAzure.MobileServices;
using System.Net.Http;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace SolneNia.Droid.Activities
{
    [Activity(Label = "")]
    public class PrivateChat : Activity
    {
        EditText txtMessage;
        Button btnSend;
        PrivateDiscussionAdapter adapter;
        List<ChatHeaderItem> chatHeaderItems;
        /// <summary>
        /// These tables are created with the instance, so CustomDeclaration.MobileService must
        /// already be set up before this activity is constructed.
        /// </summary>
        IMobileServiceTable<ChatHeaderItem> chatHeaderTable = CustomDeclaration.MobileService.GetTable<ChatHeaderItem>();
        IMobileServiceTable<ChatFooterItem> chatFooterTable = CustomDeclaration.MobileService.GetTable<ChatFooterItem>();
        IMobileServiceTable<UserItem> userTable = CustomDeclaration.MobileService.GetTable<UserItem>();
        ListView listPrivateDiscussion;
        /// <summary>
        /// Filled by GetUsersInvolvedInThisDiscussion and used to attach sender and recipient user
        /// objects to each message.
        /// </summary>
        List<UserItem> UsersInvolvedInDiscussion = new List<UserItem>();

        public QuestionItem Question { get; set; }

        public AnswerItem Answer { get; set; }

        /// <summary>
        /// FromUserId and ToUserId are set while the participants are resolved, and they go with
        /// every sent message.
        /// </summary>
        public String FromUserId { get; set; }

        public String ToUserId { get; set; }

        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            // Android requires window features to be requested before SetContentView is called.
            RequestWindowFeature(WindowFeatures.IndeterminateProgress);
            RequestWindowFeature(WindowFeatures.ActionBarOverlay);
            ActionBar.SetIcon(Android.Resource.Color.Transparent);
            // The "#AARRGGBB" form with alpha 00 gives a fully transparent action bar, which the
            // overlay feature draws over the content.
            ActionBar.SetBackgroundDrawable(new ColorDrawable(Color.ParseColor("#000000ff")));
            ActionBar.SetStackedBackgroundDrawable(new ColorDrawable(Color.ParseColor("#000000ff")));

            // Create your application here
            SetContentView(Resource.Layout.PrivateChat);

            txtMessage = FindViewById<EditText>(Resource.Id.txtMessage);
            btnSend = FindViewById<Button>(Resource.Id.btnSend);

            txtMessage.TextChanged += txtMessage_TextChanged;
            // The send button stays hidden until the text box holds non-whitespace text.
            btnSend.Visibility = ViewStates.Gone;

            adapter = new PrivateDiscussionAdapter(this);
            listPrivateDiscussion = FindViewById<ListView>(Resource.Id.listPrivateDiscussion);
            listPrivateDiscussion.Adapter = adapter;

            Question = CustomDeclaration.NavigateToChatQuestion;
            Answer = CustomDeclaration.NavigateToChatAnswer;

            btnSend.Click += btnSend_Click;

            // The API fallback runs only when the question or the answer is missing and both
            // stored question and answer ids are non-empty.
            if (Question == null || Answer == null)
            {
                if (!string.IsNullOrEmpty(CustomDeclaration.AnswerItemChatId) && !string.IsNullOrEmpty(CustomDeclaration.QuestionItemChatId))
                {
                    var parameters = new Dictionary<string, string>()
                    {
                        {"QuestionId", CustomDeclaration.QuestionItemChatId},
                        {"AnswerId", CustomDeclaration.AnswerItemChatId},
                        {"FromUserId", CustomDeclaration.FromUserItemChatId},
                        {"ToUserId", CustomDeclaration.ToUserItemChatId},
                    };

                    try
                    {
                        // A GET request passes the four ids as parameters, and the response is
                        // deserialized into a ChatParameters object.
                        ChatParameters chatParams = await CustomDeclaration.MobileService.InvokeApiAsync<ChatParameters>("Chat", HttpMethod.Get, parameters);
                        Question = chatParams.Question;
                        Answer = chatParams.Answer;
                    }
                    catch (Exception ex)
                    {
                        await CustomDeclaration.ReportBug(ex);
                        // After a failed fetch, the error is reported and no messages are loaded.
                        return;
                    }
                }
            }

            // The spinner shown here is hidden again on each exit path of the refresh.
            SetProgressBarIndeterminateVisibility(true);

            await RefreshItemsFromTableAsync();

        }

        /// <summary>
        /// Resolves the participants, then loads the messages of the first header matching both the
        /// question id and the answer id, and replaces the adapter contents with them.
        /// </summary>
        public async Task RefreshItemsFromTableAsync()
        {
            Exception ex = null;

            try
            {
                await GetUsersInvolvedInThisDiscussion();

                chatHeaderItems = await chatHeaderTable.Where(x => x.QuestionId == Question.id
                    && x.AnswerId == Answer.id).ToListAsync();

                // When there is no header yet, the thread has no messages, so the list stays
                // empty.
                if (chatHeaderItems == null || chatHeaderItems.Count <= 0)
                {
                    SetProgressBarIndeterminateVisibility(false);
                    return;
                }

                var chatHeaderId = chatHeaderItems.First().Id;

                var chatList = await chatFooterTable.Where(x => x.ChatHeaderItemId == chatHeaderId).ToListAsync();

                // The adapter and the list view are changed only on the UI thread.
                RunOnUiThread(() =>
                {
                    adapter.Clear();

                    // Messages are sorted by ascending CreatedAt, so the newest one ends up at the
                    // bottom.
                    foreach (ChatFooterItem current in chatList.OrderBy(x => x.CreatedAt))
                    {
                        // Messages from the logged-in user are drawn on the right and all others
                        // on the left.
                        if (current.FromUserId == CustomDeclaration.LoggedInUseId)
                            current.ShowLeftBubble = false;
                        else
                            current.ShowLeftBubble = true;

                        current.FromUser = UsersInvolvedInDiscussion.FirstOrDefault(x => x.id == current.FromUserId);
                        current.ToUser = UsersInvolvedInDiscussion.FirstOrDefault(x => x.id == current.ToUserId);

                        adapter.Add(current);
                    }

                    SetProgressBarIndeterminateVisibility(false);
                    // Index Count - 1 is the last row, so the view jumps to and scrolls to the
                    // newest message.
                    listPrivateDiscussion.SetSelection(adapter.Count - 1);
                    listPrivateDiscussion.SmoothScrollToPosition(adapter.Count - 1);
                });
            }
            catch (Exception e)
            {
                // The exception is kept and reported after the try block.
                ex = e;
                SetProgressBarIndeterminateVisibility(false);
            }

            if (ex != null)
                await CustomDeclaration.ReportBug(ex);
        }

        /// <summary>
        /// Builds the participant list from the question author and the answer author. An embedded
        /// By object is used when present; otherwise the user table is queried by ById.
        /// </summary>
        async Task GetUsersInvolvedInThisDiscussion()
        {
            UsersInvolvedInDiscussion.Clear();

            List<UserItem> loggedInUser;
            List<UserItem> replyingTo;

            try
            {
                if (Question != null && Question.By != null)
                    UsersInvolvedInDiscussion.Add(Question.By);
                else
                {
                    loggedInUser = await userTable.Where(x => x.id == Question.ById).ToListAsync();

                    if (loggedInUser != null && loggedInUser.Count > 0)
                        UsersInvolvedInDiscussion.Add(loggedInUser.FirstOrDefault());
                }

                if (Answer != null && Answer.By != null)
                    UsersInvolvedInDiscussion.Add(Answer.By);
                else
                {
                    replyingTo = await userTable.Where(x => x.id == Answer.ById).ToListAsync();

                    if (replyingTo != null && replyingTo.Count > 0)
                        UsersInvolvedInDiscussion.Add(replyingTo.FirstOrDefault());
                }

                var userNameHeaderText = FindViewById<TextView>(Resource.Id.txtUserNameHeader);

                // FromUserId is the participant whose id matches the logged-in user.
                if (CustomDeclaration.LoggedInUseId != null)
                    FromUserId = UsersInvolvedInDiscussion.FirstOrDefault(x => x.id == CustomDeclaration.LoggedInUseId).id;

                if (Answer != null)
                {
                    // The recipient is the first participant who is not the logged-in user. For
                    // example, if the logged-in user wrote the question, the answer author becomes
                    // ToUserId and is named in the header text.
                    ToUserId = UsersInvolvedInDiscussion.FirstOrDefault(x => x.id != CustomDeclaration.LoggedInUseId).id;
                    userNameHeaderText.Text = "use this space to have a private discussion with " + UsersInvolvedInDiscussion.FirstOrDefault(x => x.id != CustomDeclaration.LoggedInUseId).UserName;
                }
            }
            catch (Exception)
            {
                SetProgressBarIndeterminateVisibility(false);
                // The exception is rethrown so that RefreshItemsFromTableAsync catches and reports
                // it.
                throw;
            }
        }

        void txtMessage_TextChanged(object sender, Android.Text.TextChangedEventArgs e)
        {
            if (!string.IsNullOrWhiteSpace(((EditText)sender).Text.Trim()))
                btnSend.Visibility = ViewStates.Visible;
            else
                btnSend.Visibility = ViewStates.Gone;
        }

        async void btnSend_Click(object sender, EventArgs e)
        {
            try
            {
                // The message is posted untrimmed, while the local copy built in AddNewMessage is
                // trimmed.
                var parameters = new Dictionary<string, string>()
                {
                    {"QuestionId", Question.id},
                    {"AnswerId", Answer.id},
                    {"MessageContent", txtMessage.Text},
                    {"FromUserId", FromUserId},
                    {"ToUserId", ToUserId}
                };

                var result = await CustomDeclaration.MobileService.InvokeApiAsync("Chat", HttpMethod.Post, parameters);

                // This must run before the text box is cleared, because AddNewMessage reads
                // txtMessage.Text.
                await AddNewMessage();

                txtMessage.Text = "";

                btnSend.Visibility = ViewStates.Gone;

            }
            catch (Exception ex)
            {
                // On failure the typed text is kept, so the user can press send again.
                Toast.MakeText(this, "Your message could not be sent, please try again", ToastLength.Short).Show();
                await CustomDeclaration.ReportBug(ex);
            }
        }

        /// <summary>
        /// Appends a locally built message stamped with the device's current time, without reading
        /// it back from the server.
        /// </summary>
        async Task AddNewMessage()
        {
            var current = new ChatFooterItem();
            current.FromUserId = FromUserId;
            current.ToUserId = ToUserId;
            current.ChatMessage = txtMessage.Text.Trim();
            current.CreatedAt = System.DateTime.Now;


            // When the thread was empty at load time, the header is looked up again now that a
            // message has been posted.
            if (chatHeaderItems == null || chatHeaderItems.Count <= 0)
            {
                chatHeaderItems = await chatHeaderTable.Where(x => x.QuestionId == Question.id
                    && x.AnswerId == Answer.id).ToListAsync();
            }

            // ChatHeader stays null if no header is found.
            current.ChatHeader = chatHeaderItems.FirstOrDefault();

            if (current.FromUserId == CustomDeclaration.LoggedInUseId)
                current.ShowLeftBubble = false;
            else
                current.ShowLeftBubble = true;

            current.FromUser = UsersInvolvedInDiscussion.FirstOrDefault(x => x.id == current.FromUserId);
            current.ToUser = UsersInvolvedInDiscussion.FirstOrDefault(x => x.id == current.ToUserId);

            adapter.Add(current);

            // Selecting the last row keeps the new message in view.
            listPrivateDiscussion.SetSelection(adapter.Count - 1);
        }

        protected override void OnStart()
        {
            base.OnStart();
            // While the screen is visible, the flag is true and this instance is the registered
            // one.
            CustomDeclaration.ChatScreenOpened = true;
            CustomDeclaration.privateChatInstance = this;
        }

        protected override void OnStop()
        {
            base.OnStop();
            CustomDeclaration.ChatScreenOpened = false;
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            // The field is cleared only if it still points to this instance, because a newer chat
            // screen may have registered itself in OnStart.
            if (CustomDeclaration.privateChatInstance == this)
                CustomDeclaration.privateChatInstance = null;
        }

        protected override void OnResume()
        {
            base.OnResume();
        }
    }
}
