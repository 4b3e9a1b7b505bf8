/*
 * Contract for the app's outgoing mails: enquiry notices to the sender, the admin and a vendor, a
 * registration welcome, OTP codes and password reset links.
 */
using System.Threading.Tasks;
using ModelLib.EmailModel;

namespace UtilityLib.Email
{
    public interface IEmailService
    {
        Task SendContactUsQueryEmailAsync(ContactUsEmailSendModel model);
        Task SendAdminContactUsQueryEmailAsync(ContactUsEmailSendModel model);
        Task SendVendorContactUsQueryEmailAsync(ContactUsEmailSendModel model);
        Task SendregistraionQueryEmailAsync(ContactUsEmailSendModel model);
        Task SendOTPEmailAsync(SendOTPEmailModel model);
        Task SendForgotPasswordEmailAsync(ForgotPasswordEmailSendModel model);
    }
}
