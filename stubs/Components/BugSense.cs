// Stand-in for the BugSense crash-report service (gone; nothing to send to): reports go to the phone's log.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Android.Content;
using Android.Host;

namespace BugSense
{
    public class BugSenseHandler
    {
        public static BugSenseHandler Instance { get; } = new BugSenseHandler();

        public void InitAndStartSession(Model.ExceptionManager exceptionManager, Context context, string apiKey)
        {
            Phone.Log.Add("BugSense: session started");
        }

        /// <summary>
        /// The extras are dropped and only the exception's type name and message reach the log,
        /// while the real client sends the extra data along with the report.
        /// </summary>
        public Task SendExceptionAsync(Exception exception, Core.Model.LimitedCrashExtraDataList extras)
        {
            Phone.Log.Add("BugSense: " + exception.GetType().Name + ": " + exception.Message);
            return Task.CompletedTask;
        }
    }
}

namespace BugSense.Model
{
    public class ExceptionManager
    {
    }
}

namespace BugSense.Core.Model
{
    public class LimitedCrashExtraDataList : Dictionary<string, string>
    {
    }
}

namespace BugSense.Xamarin
{
    public partial class Resource
    {
        public partial class String
        {
            public static int ApplicationName;
            public static int Hello;
        }
    }
}
