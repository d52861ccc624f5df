/*
 * Data object for a coupon or deal offered by a business, with its value, validity window, stock
 * and points cost. IsDealAvailable is not stored. It is worked out on each read from the coupon's
 * Type and Value and the Points of CustomDeclaration.LoggendInUser, so that user must be set
 * first.
 */
using System;
using Newtonsoft.Json;
using Microsoft.WindowsAzure.MobileServices;
using Newtonsoft.Json.Converters;

namespace SolneNia.Droid.Classes.DataObject
{
    public class CouponHeaderItem
    {
        public string Id { get; set; }

        public string Name { get; set; }

        public string Code { get; set; }

        public string Type { get; set; }

        public double Value { get; set; }

        public double MinPurchaseValue { get; set; }
        
        public DateTime ValidFrom { get; set; }

        public DateTime ValidTo { get; set; }

        public int Quantity { get; set; }

        public string Remarks { get; set; }

        public string TermsNConditions { get; set; }

        public bool IsActive { get; set; }

        public int NumberOfUsedCoupons { get; set; }

        public int PointsRequired { get; set; }
        
        public BussinessUserItem ForBusiness { get; set; }

        public string ForBusinessId { get; set; }

        public string CouponCity { get; set; }

        public bool IsGlobalDeal { get; set; }

        public bool IsException { get; set; }

        public string XmlContent { get; set; }

        private bool _IsDealAvailable;
        /// <summary>
        /// The getter recomputes through IsDealEnable every time, so it follows the user's current
        /// points.
        /// </summary>
        public bool IsDealAvailable 
        {
            get
            {
                return IsDealEnable();
            }
            set
            {
                _IsDealAvailable = value;
            }
        }

        /// <summary>
        /// Each full 50 points is worth 100 for an "absolute" coupon, compared case-insensitively,
        /// or 10 for any other Type. The deal is enabled when Value is at most that amount, and
        /// points must exceed 50. For example, 175 points give a quotient of 3, so 300 for absolute
        /// or 30 otherwise; a Value of 250 or 25 passes. Exactly 50 points always gives false. A
        /// null Type throws NullReferenceException.
        /// </summary>
        private bool IsDealEnable()
        {
            bool returnValue = false;
            if ( this.Type.ToLower() == "absolute")
            {
                int remainingPoints = CustomDeclaration.LoggendInUser.Points;
                if (remainingPoints > 50)
                {
                    int quotient = remainingPoints / 50;
                    int valueInRupees = quotient * 100;
                    if (this.Value <= valueInRupees)
                        returnValue = true;
                    else
                        returnValue = false;
                }
                else
                    returnValue = false;
            }
            else
            {
                int remainingPoints = CustomDeclaration.LoggendInUser.Points;
                if (remainingPoints > 50)
                {
                    int quotient = remainingPoints / 50;
                    int valueInPerc = quotient * 10;
                    if (this.Value <= valueInPerc)
                        returnValue = true;
                    else
                        returnValue = false;
                }
                else
                    returnValue = false;
            }
            return returnValue;
        }

        /// <summary>
        /// Service-managed creation time.
        /// </summary>
        [CreatedAt()]
        public DateTime CreatedAt
        {
            get;
            set;
        }
    }
}
