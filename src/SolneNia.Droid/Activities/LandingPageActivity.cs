/*
 * Shows the main menu as a list of nine rows and opens the matching screen when a row is tapped.
 * On creation it also loads the signed-in user's record from the mobile service table into
 * CustomDeclaration.LoggendInUser, but only when that holds no user or a user whose id differs
 * from LoggedInUseId. A network failure shows a dialog, and any other failure is passed to
 * ReportBug.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using Microsoft.WindowsAzure.MobileServices;
using SolneNia.Droid.Classes;
using SolneNia.Droid.Classes.DataObject;

namespace SolneNia.Droid.Activities
{
    [Activity(Label = "SolneNia", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class LandingPageActivity : Activity
    {
        /// <summary>
        /// Taken from CustomDeclaration.MobileService when the activity object is constructed, so
        /// that service must already exist before this screen starts.
        /// </summary>
        private IMobileServiceTable<UserItem> userTable = CustomDeclaration.MobileService.GetTable<UserItem>();

        //The screens opened by the menu rows, in the order of the rows
        private List<MenuItem> menuItems = new List<MenuItem>()
        {
            new MenuItem() { text = "Questions nearby", image = Resource.Drawable.ic_action_maps_selected },
            new MenuItem() { text = "Ask a question", image = Resource.Drawable.ic_action_new_selected },
            new MenuItem() { text = "Answered near you", image = Resource.Drawable.ic_action_answer },
            new MenuItem() { text = "My queries", image = Resource.Drawable.ic_action_labels },
            new MenuItem() { text = "My answers", image = Resource.Drawable.ic_action_read },
            new MenuItem() { text = "Deals", image = Resource.Drawable.ic_action_important },
            new MenuItem() { text = "Invite friends", image = Resource.Drawable.ic_action_add_group },
            new MenuItem() { text = "Profile", image = Resource.Drawable.ic_action_person },
            new MenuItem() { text = "About", image = Resource.Drawable.ic_action_info },
        };
        /// <summary>
        /// Parallel to menuItems: row n opens screens[n], so both must keep the same order and
        /// length, and a row past the end of this array would throw on tap.
        /// </summary>
        private Type[] screens = new Type[]
        {
            typeof(AllQuestionsActivity), typeof(NewQueryActivity), typeof(MainActivity), typeof(MyQueries),
            typeof(MyAnswersActivity), typeof(AvailableDealsActivity), typeof(SharingActivity), typeof(ProfileActivity),
            typeof(AboutActivity)
        };

        /// <summary>
        /// Being async void, OnCreate hands control back to Android at the first await, so the menu
        /// is usable before the user has loaded and LoggendInUser keeps its old value until the
        /// query returns.
        /// </summary>
        protected override async void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            RequestWindowFeature(WindowFeatures.IndeterminateProgress);
            SetContentView(Resource.Layout.LandingPage);

            var listMenu = FindViewById<ListView>(Resource.Id.left_drawer);
            listMenu.Adapter = new MenuAdapter(this, menuItems);
            listMenu.ItemClick += listMenu_ItemClick;

            try
            {
                //The splash only reads the stored user id: load the user the other screens read
                if (CustomDeclaration.LoggendInUser == null || CustomDeclaration.LoggendInUser.id != CustomDeclaration.LoggedInUseId)
                {
                    SetProgressBarIndeterminateVisibility(true);
                    // A query that matches no row gives an empty list, so FirstOrDefault stores
                    // null and LoggendInUser can stay empty even after a successful call.
                    var users = await userTable.Where(x => x.id == CustomDeclaration.LoggedInUseId).ToListAsync();
                    SetProgressBarIndeterminateVisibility(false);
                    CustomDeclaration.LoggendInUser = users.FirstOrDefault();
                }
            }
            catch (System.Net.WebException)
            {
                // On a network error the spinner is turned off and a dialog asks the user to check
                // the connection; LoggendInUser keeps its earlier value.
                SetProgressBarIndeterminateVisibility(false);
                var builder = new AlertDialog.Builder(this);
                builder.SetMessage("Please check your internet connection");
                builder.SetPositiveButton("OK", (s, ef) => { return; });
                builder.Create().Show();
            }
            catch (Exception ex)
            {
                SetProgressBarIndeterminateVisibility(false);
                // Any other failure is reported and the menu stays usable.
                await CustomDeclaration.ReportBug(ex);
            }
        }

        void listMenu_ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            if (screens[e.Position] == typeof(ProfileActivity))
            {
                //No selected user: the profile shows the signed-in user's own profile
                CustomDeclaration.SelectedUser = null;
            }
            // StartActivity(Type) wraps the type in an Intent built from this activity.
            StartActivity(screens[e.Position]);
        }

        /// <summary>
        /// Binds each menu entry to a DrawerListItem row showing its text and icon; the item id is
        /// simply the row position.
        /// </summary>
        class MenuAdapter : BaseAdapter<MenuItem>
        {
            Activity activity;
            List<MenuItem> items;

            public MenuAdapter(Activity activity, List<MenuItem> items)
            {
                this.activity = activity;
                this.items = items;
            }

            public override MenuItem this[int position]
            {
                get { return items[position]; }
            }

            public override int Count
            {
                get { return items.Count; }
            }

            public override long GetItemId(int position)
            {
                return position;
            }

            public override View GetView(int position, View convertView, ViewGroup parent)
            {
                // A recycled row is reused when the list passes one, and a new row is inflated
                // only otherwise; text and icon are set on every call because a reused row still
                // shows its old entry.
                View row = convertView ?? activity.LayoutInflater.Inflate(Resource.Layout.DrawerListItem, parent, false);
                row.FindViewById<TextView>(Resource.Id.menuTxt).Text = items[position].text;
                row.FindViewById<ImageView>(Resource.Id.menuImage).SetImageResource(items[position].image);
                return row;
            }
        }
    }
}
