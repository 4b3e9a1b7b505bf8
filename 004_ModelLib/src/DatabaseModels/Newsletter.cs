/*
 * Subscriber email. SubscribeDate defaults to UTC time when the object is constructed.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ModelLib.DatabaseModels
{
    public class Newsletter
    {
        [Key]
        public long NewsletterId { get; set; }
        public string Email { get; set; }
        public DateTime SubscribeDate { get; set; } = DateTime.UtcNow;
    }
}
