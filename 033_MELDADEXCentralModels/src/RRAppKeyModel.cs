/*
 * License key record whose Status and Action are computed on every read from ExpDate, FailReason,
 * LicenseMode and LicProductType against the current local time. Neither result is cached, so the
 * same object can report different results as time passes. licStatus picks a caption and licAction
 * a numeric code.
 */
using MELDADEX.Central.Models;
using System;

namespace MELDADEX.ProdLicense.Rules
{
    public class RRAppKeyModel : SynchronizableModel
    {
        public int ID { get; set; }
        public string Code { get; set; }
        public string Name { get; set; }
        public string Version { get; set; }
        public int Data1 { get; set; }
        public int Data2 { get; set; }
        public int Data3 { get; set; }
        public DateTime KeyDate { get; set; }
        public DateTime? ExpDate { get; set; }
        public int ExtData { get; set; }
        public string ProdCode { get; set; }
        public bool valid { get; set; }
        public int Action
        {
            get
            {
                return licAction();
            }

        }

        public EnumLicenseCaption Status
        {
            get
            {
                return licStatus();
            }

        }

        public EnumLicenseMode LicenseMode { get; set; }

        public EnumLicenseType LicProductType { get; set; }

        /// <summary>
        /// Only compared with 1, in licStatus; licAction never reads it.
        /// </summary>
        public int FailReason { get; set; }

        public int SubsriptionLicenseID { get; set; }

        /// <summary>
        /// Method is used to assign the license status.
        /// </summary>
        /// <returns></returns>
        private EnumLicenseCaption licStatus()
        {
            EnumLicenseCaption licStatus;
            if (ExpDate != null)
            {
                // TimeSpan.Days truncates toward zero, so an ExpDate 12 hours in the past still
                // gives 0 and counts as current, while 25 hours past gives -1 and Expired.
                if ((ExpDate.Value - DateTime.Now).Days >= 0)     // Check License Expiry
                {
                    // FailReason 1 overrides an unexpired date.
                    if (FailReason == 1)
                    {
                        licStatus = EnumLicenseCaption.Invalid;
                    }
                    else
                    {
                        licStatus = EnumLicenseCaption.Active;
                    }
                }
                else
                {
                    licStatus = EnumLicenseCaption.Expired;
                }
            }
            else if (LicProductType == EnumLicenseType.Perpetual && LicenseMode == EnumLicenseMode.Normal)
            {
                licStatus = EnumLicenseCaption.Active;
            }
            else if (FailReason == 1)
            {
                licStatus = EnumLicenseCaption.Invalid;
            }
            else
            {
                licStatus = EnumLicenseCaption.Unregistered;
            }

            return licStatus;
        }

        /// <summary>
        /// Method is used to validate license based on license details.
        /// </summary>
        /// <returns></returns>
        private int licAction()
        {
            // Any mode other than Normal returns 0 whatever the dates are.
            if (LicenseMode == EnumLicenseMode.Normal)
            {
                if (ExpDate.HasValue)
                {
                    // Same truncating Days test as licStatus: 9 until a full day past ExpDate,
                    // then 1.
                    if ((ExpDate.Value - DateTime.Now).Days >= 0)
                    {
                        return 9;
                    }
                    else
                    {
                        return 1;
                    }
                }
                else if (LicProductType == EnumLicenseType.Perpetual && LicenseMode == EnumLicenseMode.Normal)
                {
                    return 9;
                }
                else
                {
                    return 0;
                }
            }
            else
            {
                return 0;
            }

        }
    }
}
