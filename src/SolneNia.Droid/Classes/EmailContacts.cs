/*
 * Holds one contact's name, email address and phone number, with a flag marking whether it is
 * selected.
 */
namespace SolneNia.Droid.Classes
{
    public class EmailContacts
    {
        public string Id { get; set; }

        public string ContactName { get; set; }

        public string EmailContact { get; set; }

        public bool IsSelected { get; set; }

        public string PhoneNumber { get; set; }
    }
}
