// Stand-in for Google Cloud Messaging's client and the Azure notification hub (no push service here):
// registrations are recorded in the phone's log, and the phone's push command hands a message to the app's
// GcmServiceBase subclass, on a worker thread, as an Intent whose extras hold the message's strings.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Host;

namespace Gcm.Client
{
    public static class GcmClient
    {
        /// <summary>
        /// This checks nothing, so it never throws, while the real client throws when the device
        /// cannot use GCM.
        /// </summary>
        public static void CheckDevice(Context context)
        {
        }

        /// <summary>
        /// This checks nothing, so it never throws, while the real client throws when the manifest
        /// lacks the permissions GCM needs.
        /// </summary>
        public static void CheckManifest(Context context)
        {
        }

        // Finds the app's GcmBroadcastReceiverBase<TService> subclass, makes its service and registers it.
        public static void Register(Context context, params string[] senderIds)
        {
            var receiver = context.GetType().Assembly.GetTypes().FirstOrDefault(t => t.BaseType != null
                && t.BaseType.IsGenericType && t.BaseType.GetGenericTypeDefinition() == typeof(GcmBroadcastReceiverBase<>));
            if (receiver == null)
                throw new InvalidOperationException("No GcmBroadcastReceiverBase<TService> in " + context.GetType().Assembly.GetName().Name);
            var service = (GcmServiceBase)Activator.CreateInstance(receiver.BaseType.GetGenericArguments()[0]);
            var loop = SynchronizationContext.Current;
            // The id is built here from the device id, while the real id is issued by Google's
            // servers.
            var registrationId = "gcm-" + Phone.Settings.DeviceId;
            Phone.Log.Add("GCM: registered " + registrationId + " for sender " + string.Join(",", senderIds));
            Phone.PushReceiver = message =>
            {
                var intent = new Intent();
                foreach (var pair in message)
                    intent.PutExtra(pair.Key, pair.Value);
                // As an IntentService, the service handles the message on a worker thread of its own.
                System.Threading.Tasks.Task.Run(() =>
                {
                    try
                    {
                        service.Message(service, intent);
                    }
                    catch (Exception e)
                    {
                        Phone.Report(e);
                    }
                });
            };
            Components.UiLoop.Later(() => service.Registered(service, registrationId), loop);
        }
    }

    public abstract class GcmServiceBase : IntentService
    {
        protected GcmServiceBase(params string[] senderIds)
        {
        }

        internal void Registered(Context context, string registrationId) => OnRegistered(context, registrationId);

        internal void Message(Context context, Intent intent) => OnMessage(context, intent);

        protected abstract void OnRegistered(Context context, string registrationId);
        protected abstract void OnUnRegistered(Context context, string registrationId);
        protected abstract void OnMessage(Context context, Intent intent);
        protected abstract void OnError(Context context, string errorId);
    }

    public abstract class GcmBroadcastReceiverBase<TService> : BroadcastReceiver where TService : GcmServiceBase
    {
    }

    public partial class Resource
    {
        public partial class String
        {
            public static int library_name;
        }
    }
}

namespace ByteSmith.WindowsAzure.Messaging
{
    public class Registration
    {
        public string NotificationHubPath { get; set; }
        public string PNSHandle { get; set; }
        public ICollection<string> Tags { get; set; }
    }

    public class NotificationHub
    {
        readonly string path;

        /// <summary>
        /// The connection string is ignored and no hub is contacted, so registrations only reach
        /// the phone's log.
        /// </summary>
        public NotificationHub(string notificationHubPath, string connectionString)
        {
            path = notificationHubPath;
        }

        public Registration Register(string gcmRegistrationId, params string[] tags)
        {
            Phone.Log.Add("NotificationHub " + path + ": registered " + gcmRegistrationId + (tags.Length > 0 ? " tags " + string.Join(",", tags) : ""));
            return new Registration { NotificationHubPath = path, PNSHandle = gcmRegistrationId, Tags = tags.ToList() };
        }

        public void UnregisterAll(string gcmRegistrationId)
        {
            Phone.Log.Add("NotificationHub " + path + ": unregistered " + gcmRegistrationId);
        }
    }

    public partial class Resource
    {
        public partial class String
        {
            public static int library_name;
        }
    }
}
