/*
 * Entity storing one contact form message with the sender's name, email, mobile and text, plus the
 * BaseClass fields.
 */
using System.ComponentModel.DataAnnotations;

namespace ModelLib.DatabaseModels
{
    public class ContactUs : BaseClass
    {
        [Key]
        public long ContactUsID { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public string Message { get; set; }
    }
}
