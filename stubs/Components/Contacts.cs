// Stand-in for Xamarin.Mobile's address book (needs a phone): the contacts in the phone's settings.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;

namespace Xamarin.Contacts
{
    public class AddressBook : IEnumerable<Contact>
    {
        public AddressBook(Context context)
        {
        }

        public bool PreferContactAggregation { get; set; }

        /// <summary>
        /// Contact ids here are positions in the phone settings' list, counting from 1, not
        /// contact-provider row ids. PreferContactAggregation is ignored.
        /// </summary>
        public IEnumerator<Contact> GetEnumerator() => Android.Host.Phone.Settings.Contacts.Select((c, i) => new Contact
        {
            Id = (i + 1).ToString(),
            DisplayName = c.Name,
            Emails = c.Emails.Select(e => new Email { Address = e }).ToList(),
            Phones = c.Phones.Select(n => new Phone { Number = n }).ToList()
        }).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Contact
    {
        public string Id { get; set; }
        public string DisplayName { get; set; }
        public IEnumerable<Email> Emails { get; set; }
        public IEnumerable<Phone> Phones { get; set; }
    }

    public class Email
    {
        public string Address { get; set; }
    }

    public class Phone
    {
        public string Number { get; set; }
    }
}
