/*
 * Handles Google Cloud Messaging for the app. The broadcast receiver hands pushes to
 * PushHandlerService. On registration, the service re-registers the device with the notification
 * hub, tagged with the user id. For each message, it picks a screen from the NotificationType
 * extra, stores the ids that screen needs in static fields of CustomDeclaration, and starts it as
 * a new task. A personal message for the chat already on screen only refreshes that chat. The user
 * id comes from CustomDeclaration.LoggedInUseId, or else from the "UserID" entry of clientStorage.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Widget;
using ByteSmith.WindowsAzure.Messaging;
using Gcm.Client;
using SolneNia.Droid.Activities;
using SolneNia.Droid.Classes;

[assembly: Permission(Name = "@PACKAGE_NAME@.permission.C2D_MESSAGE")]
[assembly: UsesPermission(Name = "@PACKAGE_NAME@.permission.C2D_MESSAGE")]
[assembly: UsesPermission(Name = "com.google.android.c2dm.permission.RECEIVE")]
[assembly: UsesPermission(Name = "android.permission.GET_ACCOUNTS")]
[assembly: UsesPermission(Name = "android.permission.INTERNET")]
[assembly: UsesPermission(Name = "android.permission.WAKE_LOCK")]

namespace SolneNia.Droid
{
    /// <summary>
    /// Declares no code of its own; the permission and the three filters bind it to GCM receive,
    /// registration and retry broadcasts addressed to this package.
    /// </summary>
    [BroadcastReceiver(Permission = "com.google.android.c2dm.permission.SEND")]
    [IntentFilter(new string[] { "com.google.android.c2dm.intent.RECEIVE" }, Categories = new string[] { "@PACKAGE_NAME@" })]
    [IntentFilter(new string[] { "com.google.android.c2dm.intent.REGISTRATION" }, Categories = new string[] { "@PACKAGE_NAME@" })]
    [IntentFilter(new string[] { "com.google.android.gcm.intent.RETRY" }, Categories = new string[] { "@PACKAGE_NAME@" })]
    public class GcmBroadcastReceiver : GcmBroadcastReceiverBase<PushHandlerService>
    {
    }

    /// <summary>
    /// Registers the phone with the notification hub and opens the screen a push message is about.
    /// Message keys: NotificationType (QuestionAsked, Answered, FollowedQuestionAnswered, Reviewed, PersonalMessage),
    /// Id (question id, or answer id for Reviewed), for PersonalMessage QuestionId, AnswerId, FromUserId, ToUserId,
    /// and message (the text shown).
    /// </summary>
    [Service]
    public class PushHandlerService : GcmServiceBase
    {
        /// <summary>
        /// The last registration id received, readable by any code but set only here.
        /// </summary>
        public static string RegistrationID { get; private set; }

        /// <summary>
        /// The base class is given the sender id the device registers with.
        /// </summary>
        public PushHandlerService()
            : base(CustomDeclaration.SenderID)
        {
        }

        protected override void OnRegistered(Context context, string registrationId)
        {
            RegistrationID = registrationId;
            var hub = new NotificationHub(CustomDeclaration.NotificationHubPath, CustomDeclaration.ConnectionString);
            try
            {
                // Clears earlier hub registrations for this handle before registering again; a
                // failure here is swallowed, and registration still goes ahead.
                hub.UnregisterAll(registrationId);
            }
            catch (Exception)
            {
            }

            //Tag the registration with the user so that pushes can be sent to this user
            var tags = new List<string>();
            string userId = ReadUserID();
            // With no user id known yet, the device is registered with an empty tag list.
            if (!string.IsNullOrEmpty(userId))
            {
                tags.Add(userId);
            }
            try
            {
                hub.Register(registrationId, tags.ToArray());
            }
            catch (Exception ex)
            {
                // Registration failures are handed to ReportBug without waiting for the report to
                // finish.
                CustomDeclaration.ReportBug(ex);
            }
        }

        protected override void OnUnRegistered(Context context, string registrationId)
        {
        }

        protected override void OnError(Context context, string errorId)
        {
        }

        protected override void OnMessage(Context context, Intent intent)
        {
            var extras = intent.Extras;
            // A message without extras is dropped before anything else is read.
            if (extras == null)
            {
                return;
            }
            // When no screen in this process has set the user id, it is read back through
            // ReadUserID so the screen opened below has one.
            if (string.IsNullOrEmpty(CustomDeclaration.LoggedInUseId))
            {
                CustomDeclaration.LoggedInUseId = ReadUserID();
            }

            Type screen = null;
            // A missing or unknown NotificationType leaves screen null, and the message is then
            // dropped at the null check below, with no toast.
            switch (extras.GetString("NotificationType"))
            {
                case "QuestionAsked":
                case "Answered":
                case "FollowedQuestionAnswered":
                    // All three question events store the Id extra in IDFromNotification and open
                    // AnswerForAQueryActivity.
                    CustomDeclaration.IDFromNotification = extras.GetString("Id");
                    screen = typeof(AnswerForAQueryActivity);
                    break;

                case "Reviewed":
                    CustomDeclaration.IDFromNotification = extras.GetString("Id");
                    screen = typeof(AnswerReviewActivity);
                    break;

                case "PersonalMessage":
                    string questionId = extras.GetString("QuestionId");
                    string answerId = extras.GetString("AnswerId");
                    var chat = CustomDeclaration.privateChatInstance;
                    // The in-place refresh needs a chat flagged as open whose question id and
                    // answer id both equal the message's; any mismatch or null opens PrivateChat
                    // as a new screen instead.
                    if (CustomDeclaration.ChatScreenOpened && chat != null && chat.Question != null && chat.Answer != null
                        && chat.Question.id == questionId && chat.Answer.id == answerId)
                    {
                        //This chat is on screen: show the new message in it
                        chat.RunOnUiThread(async () =>
                        {
                            try
                            {
                                await chat.RefreshItemsFromTableAsync();
                            }
                            catch (Exception ex)
                            {
                                await CustomDeclaration.ReportBug(ex);
                            }
                        });
                        // For the open chat no toast is shown and no activity is started.
                        return;
                    }
                    // The NavigateToChat objects are cleared, and the chat is described only by
                    // the four ids taken from the message.
                    CustomDeclaration.NavigateToChatQuestion = null;
                    CustomDeclaration.NavigateToChatAnswer = null;
                    CustomDeclaration.QuestionItemChatId = questionId;
                    CustomDeclaration.AnswerItemChatId = answerId;
                    CustomDeclaration.FromUserItemChatId = extras.GetString("FromUserId");
                    CustomDeclaration.ToUserItemChatId = extras.GetString("ToUserId");
                    screen = typeof(PrivateChat);
                    break;
            }

            if (screen == null)
            {
                return;
            }
            // An empty or missing message text still opens the screen, only without a toast.
            string message = extras.GetString("message");
            if (!string.IsNullOrEmpty(message))
            {
                //This runs on the service's worker thread: a toast is made on the UI thread
                Application.SynchronizationContext.Post(_ => Toast.MakeText(context, message, ToastLength.Long).Show(), null);
            }
            var open = new Intent(context, screen);
            // NewTask is required because the context is a service rather than an activity.
            open.AddFlags(ActivityFlags.NewTask);
            context.StartActivity(open);
        }

        /// <summary>
        /// Prefers the id already in memory; otherwise reads "UserID" from clientStorage and gives
        /// null when that key is missing.
        /// </summary>
        static string ReadUserID()
        {
            if (!string.IsNullOrEmpty(CustomDeclaration.LoggedInUseId))
            {
                return CustomDeclaration.LoggedInUseId;
            }
            try
            {
                return CustomDeclaration.clientStorage["UserID"].ToString();
            }
            catch (KeyNotFoundException)
            {
                return null;
            }
        }
    }
}
