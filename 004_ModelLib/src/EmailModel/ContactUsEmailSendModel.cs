/*
 * Input to the enquiry and welcome mails: the sender's details and message, plus the admin and
 * vendor recipient addresses.
 */
namespace ModelLib.EmailModel
{
    public class ContactUsEmailSendModel
    {
        public string Email { get; set; }
        public string Name { get; set; }
        public string PhoneNumber { get; set; }
        public string Messages { get; set; }
        public string AdminEmail { get; set; }
        public string VendorEmail { get; set; }
    }
}
