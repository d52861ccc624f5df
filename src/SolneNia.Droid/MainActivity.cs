/*
 * Hosts the app's one screen: OnCreate loads the Main layout and puts a BaseLocationFragment into
 * its content frame, each options menu entry swaps a new fragment into that frame, and the
 * CreateAndShowDialog overloads show an alert, the exception form passing only its Message.
 */
using System;
using Android.App;
using Android.OS;
using Android.Views;

namespace SolneNia.Droid
{
    [Activity(Label = "", ScreenOrientation = Android.Content.PM.ScreenOrientation.Portrait)]
    public class MainActivity : Activity
    {
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            SetContentView(Resource.Layout.Main);
            ShowFragment(new Fragments.BaseLocationFragment());
        }

        public override bool OnCreateOptionsMenu(IMenu menu)
        {
            menu.Add("Answered near you");
            menu.Add("My queries");
            menu.Add("Ask a question");

            return base.OnCreateOptionsMenu(menu);
        }

        public override bool OnMenuItemSelected(int featureId, IMenuItem item)
        {
            // Items are added without ids, so the choice is matched on the title; these strings
            // must stay identical to those in OnCreateOptionsMenu, and an unknown title changes
            // nothing yet still returns true.
            switch (item.TitleFormatted.ToString())
            {
                case "Answered near you":
                    ShowFragment(new Fragments.BaseLocationFragment());
                    break;
                case "My queries":
                    ShowFragment(new Fragments.MyQueriesFragment());
                    break;
                case "Ask a question":
                    ShowFragment(new Fragments.NewQueryFragment());
                    break;
            }

            return true;
        }

        void ShowFragment(Fragment fragment)
        {
            // The transaction is not added to the back stack, so Back does not return to the
            // fragment this replaces.
            FragmentManager.BeginTransaction().Replace(Resource.Id.content_frame, fragment).Commit();
        }

        public void CreateAndShowDialog(Exception exception, String title)
        {
            CreateAndShowDialog(exception.Message, title);
        }

        public void CreateAndShowDialog(string message, string title)
        {
            var builder = new AlertDialog.Builder(this);
            builder.SetMessage(message);
            builder.SetTitle(title);
            builder.Create().Show();
        }
    }
}
