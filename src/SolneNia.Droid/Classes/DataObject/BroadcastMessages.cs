/*
 * A broadcast message with a flag marking it as new. The CreatedAt attribute maps that property to
 * the mobile service's creation timestamp.
 */
using System;
using Microsoft.WindowsAzure.MobileServices;

namespace SolneNia.Droid.Classes.DataObject
{
    class BroadcastMessages
    {
        public string id { get; set; }
        public string Message { get; set; }
        public bool IsNew { get; set; }
        [CreatedAt]
        public DateTime CreatedAt { get; set; }
    }
}
