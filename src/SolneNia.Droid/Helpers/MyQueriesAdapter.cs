/*
 * Binds the user's own questions to list rows, looking up each view by id on every bind instead of
 * keeping a holder. GetView inflates only when no recycled view is given, then hands the row and
 * its question to CreateRowWithData. That method sets the unread marker, hides the rate and
 * discuss icons, and fills the texts and the author image. Add, Clear and Remove change the items
 * list and notify the list.
 */
using System.Collections.Generic;
using Android.App;
using Android.Locations;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Widget;
using Android.Content.Res;
using Com.Facebook.Rebound;
using Newtonsoft.Json;
using UrlImageViewHelper;
using SolneNia.Droid;
using SolneNia.Droid.Classes.DataObject;
using SolneNia.Droid.Classes;
using Android.Animation;
using Android.Graphics;

namespace SolneNia.Droid.Helpers
{
    class MyQueriesAdapter : BaseAdapter<QuestionItem>
    {
        Activity activity;
        int layoutResourceId;
        public List<QuestionItem> items = new List<QuestionItem>();

        public MyQueriesAdapter(Activity activity, int layoutResourceId)
            : base()
        {
            this.activity = activity;
            this.layoutResourceId = layoutResourceId;
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        public override QuestionItem this[int position]
        {
            get { return items[position]; }
        }

        public override int Count
        {
            get { return items == null ? 0 : items.Count; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {

            View row = convertView;

            var currentItem = this[position];

            // Both branches bind the same way; they differ only in whether a new row had to be
            // inflated first.
            if (row == null)
            {
                var inflater = activity.LayoutInflater;
                row = inflater.Inflate(layoutResourceId, parent, false);

                CreateRowWithData(row, currentItem);
            }
            else
            {
                CreateRowWithData(row, currentItem);
            }

            return row;
        }

        /// <summary>
        /// Because it is static, it reads the logged-in user from CustomDeclaration and uses no
        /// adapter state.
        /// </summary>
        private static void CreateRowWithData(View row, QuestionItem currentItem)
        {
            UserItem loggedInUser = CustomDeclaration.LoggendInUser;

            //Notification icon
            ImageView notif = row.FindViewById<ImageView>(Resource.Id.unread_notif);
            // The dot shows when the question was updated after the user's last active time; with
            // no logged-in user it stays hidden.
            if (loggedInUser != null && loggedInUser.LastActiveTime< currentItem.UpdatedAt)
                notif.Visibility = ViewStates.Visible;
            else
                notif.Visibility = ViewStates.Gone;

			ImageView imageVoted = row.FindViewById<ImageView>(Resource.Id.rateToolBar);
			ImageView imageReview = row.FindViewById<ImageView>(Resource.Id.discussMoreButton);
			// The row layout carries the answer-list icons, and they are hidden for questions on
			// every bind.
			imageVoted.Visibility = ViewStates.Gone;
			imageReview.Visibility = ViewStates.Gone;

            row.FindViewById<TextView>(Resource.Id.itemDescription).Text = currentItem.Content;
            row.FindViewById<TextView>(Resource.Id.itemSubDescription1).Text = currentItem.CreatedAtRel + " at " + currentItem.AtLocation;
            // For example, NumberOfAnswers 3 shows "3 answers".
            row.FindViewById<TextView>(Resource.Id.itemSubDescription2).Text = currentItem.NumberOfAnswers.ToString() + " answers";
            ImageView imgThumb = row.FindViewById<ImageView>(Resource.Id.itemIcon);
            // The image is set only when there is an author, the author has an image URI, and the
            // layout has the icon view.
            if (currentItem.By!=null && 
                        !string.IsNullOrEmpty(currentItem.By.ImageUri) && 
                        imgThumb != null)
            {
                imgThumb.SetUrlDrawable(currentItem.By.ImageUri);
            }
        }

        public void Add(QuestionItem item)
        {
            this.items.Add(item);
            this.NotifyDataSetChanged();
        }

        public void Clear()
        {
            this.items.Clear();
            this.NotifyDataSetChanged();
        }

        public void Remove(QuestionItem item)
        {
            this.items.Remove(item);
            this.NotifyDataSetChanged();
        }
    }
}
