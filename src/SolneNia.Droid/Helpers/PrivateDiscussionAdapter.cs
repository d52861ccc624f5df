/*
 * Feeds a chat list with ChatFooterItem messages held in the public items list. GetView picks the
 * left or right bubble layout from each message's ShowLeftBubble, inflates it when the recycled
 * row's Tag holds no ViewHolderChat, and fills in the text, the relative time and the sender
 * picture.
 */
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Newtonsoft.Json;
using SolneNia.Droid.Classes;
using System.Net.Http;

namespace SolneNia.Droid.Helpers
{
    class PrivateDiscussionAdapter : BaseAdapter<Classes.DataObject.ChatFooterItem>
    {
        Activity activity;
        /// <summary>
        /// Overwritten by each GetView call before any inflation, so it holds the layout of the
        /// message bound last.
        /// </summary>
        public int layoutResourceId;

        public List<Classes.DataObject.ChatFooterItem> items = new List<Classes.DataObject.ChatFooterItem>();

        public PrivateDiscussionAdapter(Activity activity)
        {
            this.activity = activity;
        }
        public override long GetItemId(int position)
        {
            return position;
        }

        public override Classes.DataObject.ChatFooterItem this[int position]
        {
            get { return items[position]; }
        }

        public override int Count
        {
            get { return items != null ? items.Count : 0; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            Classes.DataObject.ChatFooterItem currentItem = this[position];

            // ShowLeftBubble true selects DiscussionChatLeft; false selects DiscussionChatRight.
            this.layoutResourceId = currentItem.ShowLeftBubble == true ? Resource.Layout.DiscussionChatLeft : Resource.Layout.DiscussionChatRight;


            ViewHolderChat holder = null;

            if (row != null)
            {
                holder = row.Tag as ViewHolderChat;
            }

            if (holder == null)
            {
                holder = new ViewHolderChat();
                    var inflater = activity.LayoutInflater;
                    row = inflater.Inflate(layoutResourceId, parent, false);
                    holder.TextContent = row.FindViewById<TextView>(Resource.Id.chatText);
                    holder.TextSubContent1 = row.FindViewById<TextView>(Resource.Id.chatTime);
                    holder.userImage = row.FindViewById<ImageView>(Resource.Id.chatImage);
            }

            // The sender picture loads only when FromUser has an image address.
            if (!String.IsNullOrEmpty(currentItem.FromUser.ImageUri))
            {
                UrlImageViewHelper.ExtensionMethods.SetUrlDrawable(row.FindViewById<ImageView>(Resource.Id.chatImage),
                                            currentItem.FromUser.ImageUri);
            }

            holder.TextContent.Text = currentItem.ChatMessage;
            // CreatedAtRel is computed on each read, so the time text is recalculated every time a
            // row is bound.
            holder.TextSubContent1.Text = currentItem.CreatedAtRel;
            
            return row;
        }
        /// <summary>
        /// Add, Clear and Remove each notify the view right away, so adding several messages
        /// redraws once per message.
        /// </summary>
        public void Add(Classes.DataObject.ChatFooterItem item)
        {
            items.Add(item);
            NotifyDataSetChanged();
        }
        public void Clear()
        {
            items.Clear();
            NotifyDataSetChanged();
        }
        public void Remove(Classes.DataObject.ChatFooterItem item)
        {
            items.Remove(item);
            NotifyDataSetChanged();
        }
    }
}
