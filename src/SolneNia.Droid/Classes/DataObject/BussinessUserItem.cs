/*
 * Holds a business user's id, business name and logo path.
 */
namespace SolneNia.Droid.Classes.DataObject
{
    public class BussinessUserItem
    {
        public string id { get; set; }
        public string BusinessName { get; set; }
        public string LogoPath { get; set; }
    }
}
