/*
 * Invite token for a registration, keyed by a Guid.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ModelLib.DatabaseModels
{
    public class UserInviteLink : BaseClass
    {
        [Key]
        public Guid UserInviteID { get; set; }
        public long RegistrationID { get; set; }
        public bool IsUsed { get; set; }
        /// <summary>
        /// Nullable, but defaults to one day after construction in local time.
        /// </summary>
        public DateTime? ExpiryDate { get; set; } = DateTime.Now.AddDays(1);
    }
}
