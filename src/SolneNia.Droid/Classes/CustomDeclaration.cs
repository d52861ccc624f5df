/*
 * Holds process-wide static state and helpers for the Android app. The state covers a
 * mobile-service client, local settings, the signed-in user, the items currently selected, and
 * chat and notification values. The helpers load a remote image into an ImageView in the
 * background, cut a bitmap to a small circle, pick a random colour or invite message, and turn a
 * slash-separated coupon result into text. FormErrorMessageBasedOnTheInput calls
 * CheckIfCouponIsSuccessfullyCached on the same input. GetRandomMessage reads LoggendInUser, so
 * that user must be set before it is called. Every member is static, so a value written by one
 * screen is seen by all others in the process.
 */
using System;
using System.Collections.Generic;
using System.IO.IsolatedStorage;
using System.Linq;
using Android.Graphics;
using Android.Views;
using System.Threading.Tasks;
using System.Net;
using SolneNia.Droid.Classes.DataObject;
using Android.Widget;
using Microsoft.WindowsAzure.MobileServices;
using BugSense;

namespace SolneNia.Droid.Classes
{
    public class CustomDeclaration
    {
        #region VariableDeclaration

        /// <summary>
        /// Single client instance shared by every caller, built once when the class is first used
        /// from a fixed service address and key.
        /// </summary>
        public static MobileServiceClient MobileService = new MobileServiceClient(
            "https://mobile-service.example/",
            "<mobile-service-application-key>"
        );
        /// <summary>
        /// Application-wide settings store; SocialregistrationNeeded looks up the FbToken key here.
        /// </summary>
        public static IsolatedStorageSettings clientStorage = IsolatedStorageSettings.ApplicationSettings;

        public static bool IsIntroductionActivityOpenedFromHelp = false;

        public static string IDFromNotification { get; set; }
        public static bool ChatScreenOpened { get; set; }
        public static Activities.PrivateChat privateChatInstance { get; set; }
        public static string fbToken;
        public static string fbName;
        public static string fbPic;
        public static string fbGender;

        /// <summary>
        /// Returns true when clientStorage has no FbToken entry. It tests for the key by reading
        /// it. A successful read, even of a null value, returns false. A KeyNotFoundException means
        /// the key is absent and returns true. Any other exception is not caught and reaches the
        /// caller.
        /// </summary>
        public static bool SocialregistrationNeeded()
        {
            try
            {
                object value = clientStorage["FbToken"];
                return false;
            }
            catch (KeyNotFoundException e)
            {
                return true;
            }
        }

        public static List<CityUsers> listOfCityUsers;
        /// <summary>
        /// Signed-in user. GetRandomMessage and CouponHeaderItem.IsDealAvailable read it without a
        /// null check, so it must be assigned before either is used.
        /// </summary>
        public static UserItem LoggendInUser;
        public static string LoggedInUseId;
        public static string CurrentLocation;
        public static string UserBaseLocation;
        public static string DeviceUniqueId;
        public static int NumberOfUsersInLastQueryLocation;
        public const string SenderID = "<gcm-sender-id>";
        public const string ConnectionString = "Endpoint=sb://notification-hub.example/;SharedAccessKeyName=DefaultFullSharedAccessSignature;SharedAccessKey=<shared-access-key>";
        public const string NotificationHubPath = "x2hub";
        public const int ANSWERED_QUERY = 5;
        public const int QUESTION_ASKED = 3;
        public const int ANSWER_RATED = 2;

        public static bool IsReviewScreenOpen = false;
        public static bool QuestionNeedsReload = false;
        /// <summary>
        /// Shared base address for Google Maps API requests, over plain HTTP.
        /// </summary>
        public static string GeoCodeBaseUrl = "http://maps.googleapis.com/maps/api/";
        #endregion

        #region Common Methods
        public static bool btnClickFlag = false;
        /// <summary>
        /// Starts a background download of url and returns at once, before the image is set. When
        /// the download finishes, DownloadDataCompleted decodes the bytes and sets them on imgView
        /// on the activity's UI thread. On a download error, a cancellation or undecodable data,
        /// the view keeps its current image. An invalid url makes the Uri constructor throw here,
        /// before any download starts.
        /// </summary>
        public static void SetImageBitmapFromUrl(string url, ImageView imgView, Android.App.Activity activity)
        {
            using (var wc = new WebClient())
            {
                // The handler captures imgView and activity, so the completion callback knows
                // which view to update and which thread to use.
                wc.DownloadDataCompleted += (sender, args) =>
                {
                    DownloadDataCompleted(imgView, activity, args);
                };
                wc.DownloadDataAsync(new System.Uri(url));
            }
        }

        static void DownloadDataCompleted(ImageView imgView, Android.App.Activity activity, DownloadDataCompletedEventArgs e)
        {
            // An error, a cancellation or a null result all leave the view untouched, with no
            // retry.
            if (e.Error == null && !e.Cancelled && e.Result != null)
            {
                // Decoding and SetImageBitmap run on the UI thread because Android views may only
                // be changed from the thread that owns them.
                activity.RunOnUiThread(() =>
                {
                    // Any exception from decoding or setting the bitmap is caught and ignored, so
                    // bad image data leaves the view unchanged.
                    try
                    {
                        Android.Graphics.Bitmap bitmap = BitmapFactory.DecodeByteArray(e.Result, 0, e.Result.Length);
                        imgView.SetImageBitmap(bitmap);
                    }
                    catch (Exception e2)
                    {

                    }

                });
            }

        }

        /// <summary>
        /// Returns a new 20 by 20 ARGB bitmap that holds the input scaled to fit and cut to a
        /// circle; the input bitmap is only read. The whole source rectangle is mapped onto 20 by
        /// 20, so a non-square source is stretched. For example, a 100 by 50 source is scaled by
        /// 0.2 horizontally and 0.4 vertically.
        /// </summary>
        public static Bitmap GetRoundedShape(Bitmap scaleBitmapImage)
        {
            int mImgWidth = 20;
            int mImgHeight = 20;


            Bitmap targetBitmap = Bitmap.CreateBitmap(mImgWidth, mImgHeight, Bitmap.Config.Argb8888);

            Canvas canvas = new Canvas(targetBitmap);
            Path path = new Path();
            // A circle of radius 10 centred at (10,10); with width and height equal, it touches
            // all four edges of the target.
            path.AddCircle(
                (mImgWidth / 2),
                (mImgWidth / 2),
                ((mImgWidth / 2)), Path.Direction.Ccw);

            // Anti-aliasing, dithering and bitmap filtering smooth the oval's edge; DrawBitmap
            // below is passed null instead of this paint.
            Paint paint = new Paint();
            paint.AntiAlias = true;
            paint.Dither = true;
            paint.FilterBitmap = true;
            // The oval is drawn before the clip is set, so it fills the circle area underneath any
            // transparent pixels of the source.
            canvas.DrawOval(new RectF(
                0, 0, mImgWidth, mImgHeight), paint);

            // The clip limits only the following DrawBitmap to the circle. A new ARGB_8888 bitmap
            // starts fully transparent, so the corners outside the circle stay transparent.
            canvas.ClipPath(path);
            Bitmap sourceBitmap = scaleBitmapImage;
            canvas.DrawBitmap(sourceBitmap,
                new Rect(0, 0, sourceBitmap.Width,
                    sourceBitmap.Height),
                new Rect(0, 0, mImgWidth,
                    mImgHeight), null);

            return targetBitmap;
        }
        #endregion

        /// <summary>
        /// Selection values held once for the whole process; setting one replaces the previous
        /// choice for every reader.
        /// </summary>
        public static UserItem SelectedUser { get; set; }
        public static QuestionItem SelectedQuery { get; set; }
        public static AnswerItem SelectedAnswer { get; set; }
        public static CouponHeaderItem SelectedDeal { get; set; }
        public static string SelectedRandomColor { get; set; }

        public static UserItem RelatedUserForPoints { get; set; }
        public static UserItem PointsUpdatedOfUser { get; set; }
        public static PointsTypeEnum TypeOfPointsUpdated { get; set; }

        public static string QuestionItemChatId { get; set; }
        public static string AnswerItemChatId { get; set; }
        public static string ToUserItemChatId { get; set; }
        public static string FromUserItemChatId { get; set; }

        public static Android.Widget.LinearLayout ChatLayout { get; set; }
        public static QuestionItem NavigateToChatQuestion { get; set; }
        public static AnswerItem NavigateToChatAnswer { get; set; }

        /// <summary>
        /// Shared generator for GetRandomHexColorString, created once with the class.
        /// </summary>
        static Random rndColor = new Random();

        /// <summary>
        /// Returns one of a fixed set of colour strings in #AARRGGBB form, all with alpha FF,
        /// chosen by a random index. Next(1, 40) excludes its upper bound, so the index runs from 1
        /// through 39. For example, a draw of 3 returns the third listed code.
        /// QuestionItem.SelectedHexString uses this to give each question a colour that lasts.
        /// </summary>
        public static string GetRandomHexColorString()
        {
            int colorIndex = rndColor.Next(1, 40);
            string selectedHexCode = "";
            switch (colorIndex)
            {
                case 1:
                    {
                        selectedHexCode = "#FF42909A";

                        break;
                    }

                case 2:
                    {
                        selectedHexCode = "#FF1F5F2F";
                        break;
                    }

                case 3:
                    {
                        selectedHexCode = "#FFE05336";
                        break;

                    }

                case 4:
                    {
                        selectedHexCode = "#FF9B4E56";
                        break;
                    }

                case 5:
                    {
                        selectedHexCode = "#FFCB75BA";
                        break;

                    }

                case 6:
                    {
                        selectedHexCode = "#FF0668A0";
                        break;
                    }

                case 7:
                    {
                        selectedHexCode = "#FFA25789";
                        break;

                    }

                case 8:
                    {
                        selectedHexCode = "#FF832721";
                        break;
                    }

                case 9:
                    {
                        selectedHexCode = "#FF09382D";
                        break;

                    }

                case 10:
                    {
                        selectedHexCode = "#FF10321E";
                        break;
                    }

                case 11:
                    {
                        selectedHexCode = "#FF5A5C85";
                        break;

                    }

                case 12:
                    {
                        selectedHexCode = "#FFE5533E";
                        break;
                    }

                case 13:
                    {
                        selectedHexCode = "#FF3E7677";
                        break;

                    }

                case 14:
                    {
                        selectedHexCode = "#FF14B9DE";
                        break;
                    }

                case 15:
                    {
                        selectedHexCode = "#FF74B895";
                        break;

                    }

                case 16:
                    {
                        selectedHexCode = "#FF659819";
                        break;
                    }

                case 17:
                    {
                        selectedHexCode = "#FFBA4449";
                        break;

                    }

                case 18:
                    {
                        selectedHexCode = "#FF26ECB5";
                        break;
                    }

                case 19:
                    {
                        selectedHexCode = "#FF66A4DC";
                        break;

                    }

                case 20:
                    {
                        selectedHexCode = "#FF0D7672";
                        break;
                    }

                case 21:
                    {
                        selectedHexCode = "#FF836047";
                        break;

                    }

                case 22:
                    {
                        selectedHexCode = "#FF79427B";
                        break;
                    }

                case 23:
                    {
                        selectedHexCode = "#FFE59CBC";
                        break;

                    }

                case 24:
                    {
                        selectedHexCode = "#FF563E2D";
                        break;
                    }

                case 25:
                    {
                        selectedHexCode = "#FFED3C36";
                        break;

                    }

                case 26:
                    {
                        selectedHexCode = "#FF8E7CE0";
                        break;
                    }

                case 27:
                    {
                        selectedHexCode = "#FFBC9413";
                        break;

                    }

                case 28:
                    {
                        selectedHexCode = "#FFB2B41D";
                        break;
                    }

                case 29:
                    {
                        selectedHexCode = "#FF89648F";
                        break;

                    }

                case 30:
                    {
                        selectedHexCode = "#FF080540";
                        break;
                    }

                case 31:
                    {
                        selectedHexCode = "#FF932301";
                        break;

                    }

                case 32:
                    {
                        selectedHexCode = "#FFAE5F63";
                        break;
                    }

                case 33:
                    {
                        selectedHexCode = "#FFD6BD13";
                        break;

                    }

                case 34:
                    {
                        selectedHexCode = "#FF1C6ACE";
                        break;
                    }

                case 35:
                    {
                        selectedHexCode = "#FFBD848E";
                        break;

                    }

                case 36:
                    {
                        selectedHexCode = "#FFE64877";
                        break;
                    }

                case 37:
                    {
                        selectedHexCode = "#FFEB50BD";
                        break;

                    }

                case 38:
                    {
                        selectedHexCode = "#FF143AA0";
                        break;
                    }

                case 39:
                    {
                        selectedHexCode = "#FF4AA82C";
                        break;

                    }

                case 40:
                    {
                        selectedHexCode = "#FF483C09";
                        break;

                    }

                default:
                    {
                        selectedHexCode = "#FF483C09";
                        break;

                    }



            }
            return selectedHexCode;
        }

        /// <summary>
        /// Sends the exception, with optional extra data, through the BugSense handler and
        /// completes when that send completes. Because the send is awaited, any exception it raises
        /// reaches the caller that awaits this task.
        /// </summary>
        internal static async Task ReportBug(Exception exception, BugSense.Core.Model.LimitedCrashExtraDataList extra = null)
        {
            await BugSenseHandler.Instance.SendExceptionAsync(exception, extra);
        }

        /// <summary>
        /// Turns a coupon result of the form first/code into text. The input must contain at least
        /// one '/', because segment [1] is read first; otherwise an IndexOutOfRangeException is
        /// thrown. When the first segment is "T", the raw second segment is returned unchanged, so
        /// "T/ABC" yields "ABC". Otherwise the code picks a message: "X/IP" yields the
        /// insufficient-points text, and an unknown code such as "X/Q" yields an empty string.
        /// Codes match case-sensitively.
        /// </summary>
        public static string FormErrorMessageBasedOnTheInput(string inputStr)
        {
            string[] splittedString = inputStr.Split('/');
            string failureCause = splittedString[1];

            // Success is checked after the split, so the second segment is already at hand to
            // return.
            if (CustomDeclaration.CheckIfCouponIsSuccessfullyCached(inputStr))
            {
                return failureCause;
            }
            string result = "";

            switch (failureCause)
            {
                case "D":
                    {
                        result = "Selected coupon is already deleted by the vendor.";
                        break;
                    }

                case "I":
                    {
                        result = "Selected coupon is not active anymore.";
                        break;
                    }

                case "E":
                    {
                        result = "Selected coupon is already expired.";
                        break;
                    }

                case "U":
                    {
                        result = "Selected coupon is not available anymore.";
                        break;
                    }

                case "IP":
                    {
                        result = "You do not have sufficient points to cash this coupon.";
                        break;
                    }

                case "VE":
                    {
                        result = "Something went wrong while processing your deal. \n\nPlease make sure that your device is connected to Internet and Location Services are enabled.";
                        break;
                    }
            }

            return result;
        }

        /// <summary>
        /// True only when the text before the first '/' is exactly "T". Split always returns at
        /// least one element, so "T" alone or "T/5" gives true, while "" or "t/5" gives false. A
        /// null input throws NullReferenceException.
        /// </summary>
        public static bool CheckIfCouponIsSuccessfullyCached(string inputStr)
        {
            string[] splittedString = inputStr.Split('/');
            return (splittedString != null && splittedString.Length > 0 && splittedString[0] == "T");
        }

        public static bool isFirstSession = false;
        /// <summary>
        /// Reused buffer; every GetRandomMessage call overwrites all ten entries before picking
        /// one.
        /// </summary>
        static string[] messages = new string[10];
        /// <summary>
        /// Builds ten invite texts, each embedding the signed-in user's RegistrationCode, and
        /// returns one chosen at random. LoggendInUser must be set, or reading RegistrationCode
        /// throws NullReferenceException. A null code is joined into the text as empty.
        /// </summary>
        public static string GetRandomMessage()
        {
            string registrationCode = CustomDeclaration.LoggendInUser.RegistrationCode;

            messages[0] = "Check this app. Its very interesting way to find stuff in your city. I've asked a question on it, see if you can help me with an answer.. \n \n Download from here: \n\n http://app.example/mobile.html  \n\n Use this \"" + registrationCode + "\" referral code while registration to get extra 50 reward points.";
            messages[1] = "I dare you not to download this app. Its damn too addictive \n \n Do not Download from here: \n\n http://app.example/mobile.html  \n\nP.S. If you still decide to ignore me & go ahead with download use this \"" + registrationCode + "\" referral code while registration to get extra 50 reward points.";
            messages[2] = "Are you looking for a good place to hangout this evening? See what people in your city think is the best place. \n \n Check this free app: \n\n http://app.example/mobile.html  \n\n Use this \"" + registrationCode + "\" referral code while registration to get extra 50 reward points.";
            messages[3] = "If you use this app with me, I am sure it will be a lot more useful. \n \n Download from here: \n\n http://app.example/mobile.html  \n\n Use this \"" + registrationCode + "\" referral code while registration to get extra 50 reward points.";
            messages[4] = "You know, I thought I should share this one with you. This is pretty useful app. Give it a try, its free..\n \n Download from here: \n\n http://app.example/mobile.html  \n\n Use this \"" + registrationCode + "\" referral code while registration to get extra 50 reward points.";
            messages[5] = "There is no reason why you would not want to try this app, its free, fun & a new way to find stuff in your city. \n \n Download from here: \n\n http://app.example/mobile.html  \n\n Use this \"" + registrationCode + "\" referral code while registration to get extra 50 reward points.";
            messages[6] = "I've not seen an android app more beautiful than this. How do they did it? \n \n Download from here: \n\n http://app.example/mobile.html  \n\n Use this \"" + registrationCode + "\" referral code while registration to get extra 50 reward points.";
            messages[7] = "You know, now you can help people & get discounts with some major brands like Myntra, Lenskart & UBER for free. \n \n Check this app out: \n\n http://app.example/mobile.html  \n\n Use this \"" + registrationCode + "\" referral code while registration to get extra 50 reward points.";
            messages[8] = "If you do not download this app in next 1 minute, something wrong will happen to you. (Seriously!! you will miss all the great discounts it offers) \n \n Check it out: \n\n http://app.example/mobile.html  \n\n Use this \"" + registrationCode + "\" referral code while registration to get extra 50 reward points.";
            messages[9] = "This is one of those apps you would want to keep handy in your phone. Its immediately useful & costs nothing :) \n \n Download from here: \n\n http://app.example/mobile.html  \n\n Use this \"" + registrationCode + "\" referral code while registration to get extra 50 reward points.";
            
            // Next(0, messages.Length) gives 0 through 9, so every entry can be chosen; a new
            // Random is created on each call.
            Random rnd = new Random();
            int index = rnd.Next(0, messages.Length);
            return messages[index];
        }
    }
}
