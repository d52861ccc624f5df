/*
 * Data object for an app user's profile as exchanged with the mobile service. CouponHeaderItem
 * reads Points to decide whether a deal is available. CustomDeclaration embeds RegistrationCode in
 * its invite messages. The nullable members can hold null, so readers must check for a value
 * before using them.
 */
using System;
using Microsoft.WindowsAzure.MobileServices;

namespace SolneNia.Droid.Classes.DataObject
{
    public class UserItem
    {
         public string id { get; set; }

        public string UserName { get; set; }

        public string Gender { get; set; }

        public string BaseLocation { get; set; }

        public int Age { get; set; }

        public int Points { get; set; }
                        
        public string UserChannel { get; set; }

        public byte[] ImageStream { get; set; }

        public int NumberOfQueries { get; set; }

        public int NumberOfAnswers { get; set; }

        public string ImageUri { get; set; }

        public string Email { get; set; }

        public string DeviceUniqueId { get; set; }


        public string RegistrationCode { get; set; }

        public DateTime? LastActiveTime { get; set; }

        public int? NumberOfNewQuestions { get; set; }

        public int? NumberOfNewAnswers { get; set; }

        public string ReferalCode { get; set; }

        public int? PointsCashed { get; set; }
    }
}
