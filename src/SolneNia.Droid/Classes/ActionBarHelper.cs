/*
 * Declares a handler delegate and an argument type for drawer-change events; the arguments carry
 * no data beyond EventArgs.
 */
using Android.App;
using Android.OS;
using Android.Widget;
using System.Net.Http;
using Android.Net;
using Android.Views;
using Android.Graphics;
using SolneNia.Droid.Classes;
using Android.Views.InputMethods;

namespace SolneNia.Droid.Classes
{
	public delegate void ActionBarDrawerChangedEventHandler (object s,ActionBarDrawerEventArgs e);

	public class ActionBarDrawerEventArgs : System.EventArgs
	{
	}

	
	
}
