/*
 * Lists contacts to invite, each with a checkbox, and narrows them by name as the user types. Two
 * lists back the adapter: items is what the indexer reads and what checkbox changes write to, and
 * filteredItems sets the row count. SuggestionsFilter searches
 * ShareLinkActivity.selectedContactList rather than the adapter's lists, so each search starts
 * from the full set, and its matches replace both adapter lists. Checkbox changes are copied back
 * to the matching entry of that shared list by Id, so selections carry over into later searches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Java.Lang;

using SolneNia.Droid.Classes;

namespace SolneNia.Droid.Helpers
{
    class ContactsSharingAdapter : BaseAdapter<Classes.EmailContacts>, IFilterable
    {
        Activity activity;
        int layoutResourceId;
        /// <summary>
        /// Created once in the constructor and returned by the Filter property, so every search
        /// goes through the same SuggestionsFilter.
        /// </summary>
        Filter filter;
        
        public List<Classes.EmailContacts> items = new List<Classes.EmailContacts>();
        public List<Classes.EmailContacts> filteredItems = new List<Classes.EmailContacts>();

        public ContactsSharingAdapter(Activity activity, int layoutResourceId)
        {
            this.activity = activity;
            this.layoutResourceId = layoutResourceId;
            this.filter = new SuggestionsFilter(this);
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        /// <summary>
        /// Reads items while Count reads filteredItems; Add, Remove, Clear and PublishResults
        /// change both so they stay the same length.
        /// </summary>
        public override Classes.EmailContacts this[int position]
        {
            get { return items[position]; }
        }

        public override int Count
        {
            get { return filteredItems != null ? filteredItems.Count : 0; }
        }


        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            View row = convertView;
            Classes.EmailContacts currentItem = this[position];

            if (row == null)
            {
                var inflater = activity.LayoutInflater;
                row = inflater.Inflate(layoutResourceId, parent, false);

                CreateRowWithData(row, currentItem, position);   
            }
            else
            {
                CreateRowWithData(row, currentItem, position);            
            }

            return row;
        }

        private void CreateRowWithData(View row, Classes.EmailContacts currentItem, int position)
        {
            try
            {
                CheckBox checkContactSelect = row.FindViewById<CheckBox>(Resource.Id.checkContactSelect);
                // The position is stored before Checked is set, so a handler still attached from
                // an earlier bind writes to the current item, which only gets its own value back.
                checkContactSelect.Tag = position;
                checkContactSelect.Checked = currentItem.IsSelected;                
                // Removing before adding keeps exactly one handler on a recycled checkbox;
                // otherwise each rebind would add another.
                checkContactSelect.CheckedChange -= checkContactSelect_CheckedChange;
                checkContactSelect.CheckedChange += checkContactSelect_CheckedChange;


                TextView txtContactName = row.FindViewById<TextView>(Resource.Id.txtContactName);
                txtContactName.Text = currentItem.ContactName;

                ImageView customTypeImage = row.FindViewById<ImageView>(Resource.Id.customTypeImage);

                // Email takes precedence: a contact with an email shows the mail icon and "Invite
                // Via Email", and one with only a phone shows "Invite Via Phone" and the number.
                if (!System.String.IsNullOrEmpty(currentItem.EmailContact))
                {
                    customTypeImage.SetImageResource(Resource.Drawable.mail_read);
                    TextView txtPhone = row.FindViewById<TextView>(Resource.Id.txtPhone);
                    txtPhone.Text = "Invite Via Email";                    
                }
                else if (!System.String.IsNullOrEmpty(currentItem.PhoneNumber))
                {
                    TextView txtPhone = row.FindViewById<TextView>(Resource.Id.txtPhone);
                    txtPhone.Text = "Invite Via Phone "+currentItem.PhoneNumber;  
                    customTypeImage.SetImageResource(Resource.Drawable.call);
                }
            }
            catch (System.Exception ex)
            {                
                CustomDeclaration.ReportBug(ex);
            }
        }

        void checkContactSelect_CheckedChange(object s, CompoundButton.CheckedChangeEventArgs e)
        {
            // The Tag holds the item's index in items, set in CreateRowWithData.
            int correctPosition = (int)((CheckBox)s).Tag;
            Classes.EmailContacts selectedContact = items[correctPosition];
            selectedContact.IsSelected = ((CheckBox)s).Checked;

            // Copies the new state to the entry with the same Id in the shared list that searches
            // read; an Id not found there is skipped.
            Classes.EmailContacts contact =
                Activities.ShareLinkActivity.selectedContactList.FirstOrDefault(x => x.Id == selectedContact.Id);
            if (contact != null)
            {
                contact.IsSelected = selectedContact.IsSelected;
            }
        }

        public void Add(Classes.EmailContacts item)
        {
            items.Add(item);
            filteredItems.Add(item);
            NotifyDataSetChanged();
        }
        /// <summary>
        /// filteredItems is replaced rather than cleared because after a search it is the very list
        /// the filter keeps in filtered, and emptying it in place would empty that too.
        /// </summary>
        public void Clear()
        {
            items.Clear();
            filteredItems = new List<Classes.EmailContacts>();
            NotifyDataSetChanged();
        }
        public void Remove(Classes.EmailContacts item)
        {
            items.Remove(item);
            filteredItems.Remove(item);
            NotifyDataSetChanged();
        }



        public Filter Filter
        {
            get { return filter; }
        }        
    }

    /// <summary>
    /// Runs searches for ContactsSharingAdapter: PerformFiltering builds the matching list on a
    /// worker thread and keeps it in filtered, then PublishResults hands it to the adapter.
    /// </summary>
    class SuggestionsFilter : Filter
    {
        private ContactsSharingAdapter customAdapter;
        private List<EmailContacts> filtered;
        public SuggestionsFilter(ContactsSharingAdapter adapter)
        {
            customAdapter = adapter;
        }

        protected override Filter.FilterResults PerformFiltering(Java.Lang.ICharSequence constraint)
        {
            FilterResults results = new FilterResults();
            // A null constraint leaves results empty and the adapter's lists unchanged.
            if (constraint != null)
            {
                string searchFor = constraint.ToString();

                var currentResult = new List<EmailContacts>();                
                List<EmailContacts> contactLists = Activities.ShareLinkActivity.selectedContactList;
                // Case-insensitive substring match, sorted by name: searching "an" matches "Anna"
                // and "Dan" and lists Anna first.
                var filterResult = contactLists.Where(x => x.ContactName.ToLower().Contains(searchFor.ToLower()));
                
                filterResult = filterResult.OrderBy(x => x.ContactName);

                    foreach (EmailContacts result in filterResult)
                    {
                        
                        currentResult.Add(result);                        
                    }

                filtered = currentResult;

                Console.WriteLine("resultCount:" + currentResult.Count);
                // The framework result carries only the matched names as Java strings plus their
                // count; the contacts themselves reach the adapter through filtered.
                Java.Lang.Object[] filteredResults = new Java.Lang.Object[currentResult.Count];

                for (int i = 0; i < currentResult.Count; i++)
                {
                    filteredResults[i] = new Java.Lang.String(currentResult[i].ContactName);
                }

                results.Values = filteredResults;
                results.Count = currentResult.Count;
            }

            return results;
        }

        protected override void PublishResults(Java.Lang.ICharSequence constraint, Filter.FilterResults results)
        {
            //The adapter's lists change here, on the UI thread that reads them, and each keeps its own list
            if (constraint != null)
            {
                customAdapter.filteredItems = filtered;
                customAdapter.items = filtered.ToList();
            }
            // The view is notified even for a null constraint, so it redraws after every search
            // request.
            customAdapter.NotifyDataSetChanged();
        }
    }
}
