/*
 * Notification record for administrators, with text, a redirect target and a seen flag. It does
 * not derive from BaseClass, so both timestamps default to UTC construction time.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ModelLib.DatabaseModels
{
    public class AdminNotifications
    {
        [Key]
        public long AdminNotificationId { get; set; }
        public string Text { get; set; }
        public string RedirectUrl { get; set; }
        public bool IsSeen { get; set; }
        public DateTime CreatedDate { get; set; } = DateTime.UtcNow;
        public DateTime ModifiedDate { get; set; } = DateTime.UtcNow;
    }
}
