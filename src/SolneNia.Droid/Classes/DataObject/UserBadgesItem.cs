/*
 * Data object linking a user to a badge they earned, holding each side both as an object and as an
 * id.
 */
using Microsoft.WindowsAzure.MobileServices;

namespace SolneNia.Droid.Classes.DataObject
{
    class UserBadgesItem
    {
        public string Id { get; set; }

        public UserItem ForUser { get; set; }

        public string ForUserId { get; set; }

        public BadgeItem BadgeEarned { get; set; }

        public string BadgeEarnedId { get; set; }
    }
}
