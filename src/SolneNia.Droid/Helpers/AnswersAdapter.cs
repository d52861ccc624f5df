/*
 * Binds answers to list rows and turns taps in a row into navigation to other screens. GetView
 * inflates a row only when the recycled view carries no ViewHolderAnswers, and it wires the three
 * click handlers once at that point. Each later bind just refreshes texts, icons and the position
 * stored in the rate icon's Tag, which those handlers read to find their answer. The handlers pass
 * the chosen answer, user or question to the next activity through static fields on
 * CustomDeclaration, then start that activity. Add, Clear and Remove change the items list and
 * call NotifyDataSetChanged so the list rebinds.
 */
using System;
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
using SolneNia.Droid.Classes;
using SolneNia.Droid.Classes.DataObject;
using SolneNia.Droid.Activities;

namespace SolneNia.Droid.Helpers
{
    class AnswersAdapter : BaseAdapter<AnswerItem>
    {
        Activity activity;
        int layoutResourceId;
        /// <summary>
        /// All rows share these fields, and each tap replaces the spring system and its spring, so
        /// only the latest tap's springs are held here.
        /// </summary>
        SpringSystem _springSystem;
        Spring _springReview;
        Spring _springDiscussMore;

        /// <summary>
        /// GetView and the click handlers read this list by index, so any change made outside Add,
        /// Clear and Remove needs its own NotifyDataSetChanged call.
        /// </summary>
        public List<AnswerItem> items = new List<AnswerItem>();

        public AnswersAdapter(Activity activity, int layoutResourceId)
            : base()
        {
            this.activity = activity;
            this.layoutResourceId = layoutResourceId;
        }

        public override long GetItemId(int position)
        {
            // The position doubles as the id, so ids shift when items before it are removed.
            return position;
        }

        public override AnswerItem this[int position]
        {
            get { return items[position]; }
        }

        public override int Count
        {
            // A null list is reported as zero rows.
            get { return items == null ? 0 : items.Count; }
        }

        public override View GetView(int position, View convertView, ViewGroup parent)
        {

            View row = convertView;

            var currentItem = this[position];
            ViewHolderAnswers holder = null;

            // A recycled row is reused only if its Tag holds this adapter's holder type; any other
            // view falls through to a fresh inflate.
            if (row != null)
            {
                holder = row.Tag as ViewHolderAnswers;
            }

            if (holder == null)
            {
                holder = new ViewHolderAnswers();
                var inflater = activity.LayoutInflater;
                // Passing parent with attachToRoot false applies the parent's layout params
                // without adding the row, which the list adds itself.
                row = inflater.Inflate(layoutResourceId, parent, false);

                holder.TextContent = row.FindViewById<TextView>(Resource.Id.itemDescription);
                holder.TextSubContent1 = row.FindViewById<TextView>(Resource.Id.itemSubDescription1);
                holder.TextSubContent2 = row.FindViewById<TextView>(Resource.Id.itemSubDescription2);
                row.Tag = holder;

                var rateToolBar = row.FindViewById<ImageView>(Resource.Id.rateToolBar);
                var discussMoreButton = row.FindViewById<ImageView>(Resource.Id.discussMoreButton);
                ImageView imgThumb = row.FindViewById<ImageView>(Resource.Id.itemIcon);

                //The row may be reused for another answer: the handlers read the answer of the row's current position
                imgThumb.Click += (s, e) =>
                {
                    // The position is read from the rate icon's Tag, not the avatar's, because
                    // only the rate icon is tagged in GetView.
                    CustomDeclaration.SelectedUser = this.items[(int)rateToolBar.Tag].By;
                    activity.StartActivity(typeof(ProfileActivity));
                };

                rateToolBar.Click += (s, e) =>
                {
                    // Each tap builds a new spring that runs from 1 down to 0 with tension 10 and
                    // friction 4, and it drives the listener tied to the tapped icon.
                    _springSystem = SpringSystem.Create();
                    _springReview = _springSystem.CreateSpring();
                    _springReview.AddListener(new SimpleSpringListener((ImageView)s, "click", "other"));
                    _springReview.SetSpringConfig(SpringConfig.FromOrigamiTensionAndFriction(10, 4));
                    _springReview.SetCurrentValue(1);
                    _springReview.SetEndValue(0);

                    int InvokedPosition = (int)((ImageView)s).Tag;
                    // A set flag blocks a second review screen from opening, and the flag is set
                    // just before the activity starts.
                    if (CustomDeclaration.IsReviewScreenOpen)
                        return;
                    try
                    {
                        CustomDeclaration.SelectedAnswer = this.items[InvokedPosition];
                        CustomDeclaration.IsReviewScreenOpen = true;
                        activity.StartActivity(typeof(AnswerReviewActivity));
                    }
                    catch (Exception ex)
                    {
                        // The flag is cleared on failure so that later taps can still open the
                        // review screen.
                        CustomDeclaration.IsReviewScreenOpen = false;
                        CustomDeclaration.ReportBug(ex);
                    }
                };

                discussMoreButton.Click += (s, e) =>
                {
                    _springSystem = SpringSystem.Create();
                    _springDiscussMore = _springSystem.CreateSpring();
                    _springDiscussMore.AddListener(new SimpleSpringListener((ImageView)s, "click", "other"));
                    _springDiscussMore.SetSpringConfig(SpringConfig.FromOrigamiTensionAndFriction(10, 4));
                    _springDiscussMore.SetCurrentValue(1);
                    _springDiscussMore.SetEndValue(0);

                    // The answer's question goes along with it, so the chat screen receives both.
                    var answer = this.items[(int)rateToolBar.Tag];
                    CustomDeclaration.NavigateToChatAnswer = answer;
                    CustomDeclaration.NavigateToChatQuestion = answer.ForQuestion;
                    activity.StartActivity(typeof(Activities.PrivateChat));
                };

                holder.imageRate = rateToolBar;
                holder.discussMore = discussMoreButton;
                holder.userImage = imgThumb;
            }

            // The button is hidden first on each bind because a recycled row may still show it
            // from an earlier answer.
            holder.discussMore.Visibility = ViewStates.Gone;

            // The button shows only when the logged-in user asked the question or wrote the
            // answer; an empty id on either side never matches.
            if ((!string.IsNullOrEmpty(currentItem.ForQuestion.ById) && currentItem.ForQuestion.ById == CustomDeclaration.LoggedInUseId)||
                (!string.IsNullOrEmpty(currentItem.ById) && currentItem.ById == CustomDeclaration.LoggedInUseId))
            {
                holder.discussMore.Visibility = ViewStates.Visible;
            }

            if (!string.IsNullOrEmpty(currentItem.By.ImageUri))
            {
                holder.userImage.SetUrlDrawable(currentItem.By.ImageUri);
            }


            // An answer counts as reviewed, with the filled star, if it has a non-blank comment or
            // a non-zero rating; for example, Rating 0 with a comment of only spaces gets the
            // plain star.
            if (!string.IsNullOrWhiteSpace(currentItem.Comment) || currentItem.Rating != 0)
            {
                holder.imageRate.SetImageResource(Resource.Drawable.starred);
            }
            else
            {
                holder.imageRate.SetImageResource(Resource.Drawable.star);
            }

            // Every bind stores the current position here, which keeps the handlers wired at
            // inflate time pointing at the right answer.
            holder.imageRate.Tag = position;
            holder.TextContent.Text = currentItem.Content;
            holder.TextSubContent1.Text = currentItem.CreatedAtRel;
            // A missing author leaves the name line empty.
            holder.TextSubContent2.Text = currentItem.By == null ? string.Empty : currentItem.By.UserName;

            return row;
        }

        public void Add(AnswerItem item)
        {
            this.items.Add(item);
            this.NotifyDataSetChanged();
        }

        public void Clear()
        {
            this.items.Clear();
            this.NotifyDataSetChanged();
        }

        public void Remove(AnswerItem item)
        {
            this.items.Remove(item);
            this.NotifyDataSetChanged();
        }
    }
}
