/*
 * One use of a coupon. It refers to its header coupon and to the user, both by object and by id,
 * and records when and whether the coupon was used.
 */
using System;
using SolneNia.Droid.Classes.DataObject;

namespace SolneNia.Droid.Classes
{
    public class CouponFooterItem
    {
        public string Id { get; set; }
        public CouponHeaderItem ForCoupon { get; set; }
        public string ForCouponId { get; set; }
        public string CouponUniqueId { get; set; }
        public UserItem UsedBy { get; set; }
        public string UsedById { get; set; }
        public DateTime UsedOn { get; set; }
        public Boolean IsUsed { get; set; }
    }
}
