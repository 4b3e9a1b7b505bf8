/*
 * One-time login code for a registration, with a used flag.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ModelLib.DatabaseModels
{
    public class LoginOtps : BaseClass
    {
        [Key]
        public long LoginOtpId { get; set; }
        public long RegistrationId { get; set; }
        public int OTP { get; set; }
        public bool IsUsed { get; set; }
        /// <summary>
        /// Evaluated at construction: an object built at 10:00 local time expires at 10:15.
        /// </summary>
        public DateTime ExpiryDate { get; set; } = DateTime.Now.AddMinutes(15);
    }
}
