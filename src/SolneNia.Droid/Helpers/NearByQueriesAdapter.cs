/*
 * Binds nearby questions to list rows that fade in after each bind. GetView inflates a row and
 * wires its buttons only when the recycled view has no ViewHolder. On every bind, the position
 * goes into the answers icon's Tag; its click handler reads it, puts that question in
 * CustomDeclaration.SelectedQuery and opens the answers screen. Each bind then makes the row's
 * views invisible, runs a ValueAnimator that raises their alpha from 0 to 1, and fills the texts
 * and the author image. Add, Clear and Remove change the items list and notify the list.
 */
using System.Collections.Generic;
using ByteSmith.WindowsAzure.Messaging;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Widget;
using Microsoft.WindowsAzure.MobileServices;
using Newtonsoft.Json;
using System.Net.Http;
using Java.Lang;
using RestSharp;
using Android.Locations;
using Android.OS;
using Android.Provider;
using Android.Views;
using Android.Content.Res;
using Com.Facebook.Rebound;
using Android.Net;
using Android.Animation;
using UrlImageViewHelper;
using SolneNia.Droid.Helpers;
using SolneNia.Droid.Classes;
using SolneNia.Droid.Classes.DataObject;
using Android.Graphics.Drawables;
using SolneNia.Droid.Activities;

using SolneNia.Droid;

namespace SolneNia.Droid.Helpers
{
    class NearByQueriesAdapter : BaseAdapter<QuestionItem>
    {
        Activity activity;
        int layoutResourceId;
        public List<QuestionItem> items = new List<QuestionItem>();

        public NearByQueriesAdapter(Activity activity, int layoutResourceId)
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
            ViewHolder holder = null;

            if (row != null)
            {
                holder = row.Tag as ViewHolder;
            }

            if (holder == null)
            {
                holder = new ViewHolder();
                var inflater = activity.LayoutInflater;
                row = inflater.Inflate(layoutResourceId, parent, false);

                holder.TextContent = row.FindViewById<TextView>(Resource.Id.itemDescription);
                holder.TextSubContent1 = row.FindViewById<TextView>(Resource.Id.itemSubDescription1);
                holder.TextSubContent2 = row.FindViewById<TextView>(Resource.Id.itemSubDescription2);
                holder.TextNumberOfAnswers = row.FindViewById<TextView>(Resource.Id.nearby_questions);

                var add_answer_btn = row.FindViewById<ImageButton>(Resource.Id.add_answer_button);
                // A focusable button inside a list row stops the row itself from getting item
                // clicks, so focus is turned off while the button still takes its own clicks.
                add_answer_btn.Focusable = false;
                add_answer_btn.FocusableInTouchMode = false;
                add_answer_btn.Click += (sender, args) =>
                {
                    // This starts NewQueryActivity whichever row was tapped, and no item is passed
                    // to it.
                    activity.StartActivity(typeof(NewQueryActivity));
                };

                ImageView imgThumb = row.FindViewById<ImageView>(Resource.Id.nearby_answers);
                imgThumb.Click += (callout_sender, callout_args) =>
                {
                    // The tapped view's own Tag holds the position set on the latest bind.
                    CustomDeclaration.SelectedQuery = this.items[(int)((ImageView)callout_sender).Tag];
                    activity.StartActivity(typeof(AnswerForAQueryActivity));
                };

                holder.userImage = row.FindViewById<ImageView>(Resource.Id.nearby_userImage);
                row.Tag = holder;
            }
            // This is set on every bind, reused rows included, so the handler wired once at
            // inflate reads the current position.
            row.FindViewById<ImageView>(Resource.Id.nearby_answers).Tag = position;

            // Transient state asks the list not to recycle these views while the fade runs, and
            // AnimationEnd clears it again.
            holder.userImage.HasTransientState = true;
            holder.TextContent.HasTransientState = true;
            holder.TextSubContent1.HasTransientState = true;
            holder.TextSubContent2.HasTransientState = true;
            holder.TextNumberOfAnswers.HasTransientState = true;

            // All five views start invisible so the animator can fade them in.
            holder.userImage.Alpha = 0f;
            holder.TextContent.Alpha = 0f;
            holder.TextSubContent1.Alpha = 0f;
            holder.TextSubContent2.Alpha = 0f;
            holder.TextNumberOfAnswers.Alpha = 0f;

            // The animator waits 1000 ms, then takes 1000 ms to go from 0 to 1, and each update
            // copies the current value into the alpha of all five views.
            ValueAnimator animator = ValueAnimator.OfFloat(new[] { 0f, 1f });
            animator.StartDelay = 1000;
            animator.SetDuration(1000);
            // The lambdas capture the holder of this bind, so they act on whatever views that row
            // holds.
            animator.Update += (o, animatorUpdateEventArgs) =>
            {
                holder.userImage.Alpha = (float)animatorUpdateEventArgs.Animation.AnimatedValue;
                holder.userImage.Alpha = (float)animatorUpdateEventArgs.Animation.AnimatedValue;
                holder.TextContent.Alpha = (float)animatorUpdateEventArgs.Animation.AnimatedValue;
                holder.TextSubContent1.Alpha = (float)animatorUpdateEventArgs.Animation.AnimatedValue;
                holder.TextSubContent2.Alpha = (float)animatorUpdateEventArgs.Animation.AnimatedValue;
                holder.TextNumberOfAnswers.Alpha = (float)animatorUpdateEventArgs.Animation.AnimatedValue;
            };
            animator.AnimationEnd += (o, e) =>
            {
                holder.userImage.HasTransientState = false;
                holder.TextContent.HasTransientState = false;
                holder.TextSubContent1.HasTransientState = false;
                holder.TextSubContent2.HasTransientState = false;
                holder.TextNumberOfAnswers.HasTransientState = false;
            };
            animator.Start();

            if (holder.TextNumberOfAnswers != null)
            {
                holder.TextNumberOfAnswers.Text = currentItem.NumberOfAnswers.ToString();
            }
            holder.TextContent.Text = currentItem.Content;
            holder.TextSubContent1.Text = currentItem.CreatedAtRel;
            holder.TextSubContent2.Text = currentItem.By.UserName;
            // The image is set only when the author has a non-empty image URI.
            if (!string.IsNullOrEmpty(currentItem.By.ImageUri))
            {
				holder.userImage.SetUrlDrawable(currentItem.By.ImageUri);
            }

            return row;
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
