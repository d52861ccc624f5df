/*
 * Data record for one chat message, tied to its ChatHeaderItem and to its sender and receiver.
 * CreatedAtRel rebuilds a relative time text from CreatedAt on every read, and ShowLeftBubble
 * picks which bubble layout PrivateDiscussionAdapter uses.
 */
using System;
using Newtonsoft.Json;
using Microsoft.WindowsAzure.MobileServices;
using SolneNia.Droid.Activities.Helpers;

namespace SolneNia.Droid.Classes.DataObject
{
    public class ChatFooterItem
    {
        public string Id { get; set; }


        public ChatHeaderItem ChatHeader { get; set; }

        public string ChatHeaderItemId { get; set; }

        public string ChatMessage { get; set; }

        public string FromUserId { get; set; }

        public UserItem FromUser { get; set; }

        public string ToUserId { get; set; }

        public UserItem ToUser { get; set; }

        [CreatedAt]
        public DateTime CreatedAt { get; set; }
        public String CreatedAtRel
        {
            get
            {               
                return (RelativeTimeConverter.Convert(this.CreatedAt));
            }
        }

        public Boolean ShowLeftBubble { get; set; }


    }

}
