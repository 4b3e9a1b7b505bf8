/*
 * Per-user notification with text, a redirect URL and a seen flag. RegistrationId links to
 * Registration through the ForeignKey attribute. It has no BaseClass fields, and its timestamps
 * default to UTC construction time.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ModelLib.DatabaseModels
{
    public class UserNotifications
    {
        [Key]
        public long UserNotificationId { get; set; }
        public long RegistrationId { get; set; }
        public string Text { get; set; }
        public string RedirectUrl { get; set; }
        public bool IsSeen { get; set; }
        [ForeignKey("RegistrationId")]
        public Registration Registration { get; set; }
        public DateTime CreatedDate { get; set; } = DateTime.UtcNow;
        public DateTime ModifiedDate { get; set; } = DateTime.UtcNow;
    }
}
