/*
 * Holds a badge's id, name and image path. It has no access modifier, so it is internal.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Microsoft.WindowsAzure.MobileServices;
using Newtonsoft.Json;
using System.Net.Http;
using System.Net.Http.Headers;
using Newtonsoft.Json.Linq;

namespace SolneNia.Droid.Classes.DataObject
{
    class BadgeItem
    {
        public string Id { get; set; }
        public string BadgeName { get; set; }
        public string BadgeImagePath { get; set; }
    }
}
