/*
 * Password-reset token keyed by a Guid. ExpiryDate has no initializer, so it is DateTime.MinValue
 * until set.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ModelLib.DatabaseModels
{
    public class ResetPasswordLink : BaseClass
    {
        [Key]
        public Guid ResetPasswodID { get; set; }
        public long RegistrationID { get; set; }
        public bool IsUsed { get; set; }
        public DateTime ExpiryDate { get; set; }
    }
}
