/*
 * Verification code record for a registration, distinguished by an integer Type and carrying a
 * used flag.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ModelLib.DatabaseModels
{
    public class MobileEmailVerifications : BaseClass
    {
        [Key]
        public long VerificationId { get; set; }
        public long RegistrationId { get; set; }
        public int OTP { get; set; }
        public int Type { get; set; }
        public bool IsUsed { get; set; }
        /// <summary>
        /// Set at construction: a record built at 09:00 local time expires at 09:10.
        /// </summary>
        public DateTime ExpiryDate { get; set; } = DateTime.Now.AddMinutes(10);
    }
}
