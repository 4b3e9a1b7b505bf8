/*
 * Composes plain-text mails and sends each one through SendAsync, which opens a new SMTP
 * connection to the host and port from the SmtpOptions bound at startup and sends from FromEmail.
 * The recipient always comes from the passed model: the sender's own Email for confirmation,
 * welcome, OTP and reset mails, and the model's AdminEmail or VendorEmail for enquiry notices.
 * Nothing is caught here, so a failed send reaches the caller through the returned task.
 */
using System.Net.Mail;
using System.Threading.Tasks;
using Microsoft.Extensions.Options;
using ModelLib.EmailModel;

namespace UtilityLib.Email
{
    /// <summary>
    /// Sends every mail over SMTP to the server that SmtpOptions names.
    /// </summary>
    public class EmailService : IEmailService
    {
        private readonly SmtpOptions _options;

        public EmailService(IOptions<SmtpOptions> options)
        {
            // The options are read once here, as the values IOptions bound at startup.
            _options = options.Value;
        }

        public Task SendContactUsQueryEmailAsync(ContactUsEmailSendModel model)
        {
            return SendAsync(model.Email, "We have received your enquiry",
                $"Dear {model.Name},\n\nThank you for contacting us. We have received your message:\n\n{model.Messages}\n\nWe will get back to you soon.");
        }

        public Task SendAdminContactUsQueryEmailAsync(ContactUsEmailSendModel model)
        {
            // Admin and vendor notices share EnquiryText, so their bodies match and only the
            // subject and recipient differ.
            return SendAsync(model.AdminEmail, "New enquiry from " + model.Name, EnquiryText(model));
        }

        public Task SendVendorContactUsQueryEmailAsync(ContactUsEmailSendModel model)
        {
            return SendAsync(model.VendorEmail, "New enquiry for you from " + model.Name, EnquiryText(model));
        }

        public Task SendregistraionQueryEmailAsync(ContactUsEmailSendModel model)
        {
            return SendAsync(model.Email, "Welcome", "Hello,\n\nWelcome! Your account has been registered successfully.");
        }

        public Task SendOTPEmailAsync(SendOTPEmailModel model)
        {
            return SendAsync(model.Email, "Your OTP", $"Dear {model.Name},\n\nYour OTP is {model.OTP}. It is valid for 10 minutes.\n\n{model.Year}");
        }

        public Task SendForgotPasswordEmailAsync(ForgotPasswordEmailSendModel model)
        {
            return SendAsync(model.Email, "Reset your password", $"Hello,\n\nOpen this link within a day to set a new password:\n{model.Link}\n\n{model.Year}");
        }

        private static string EnquiryText(ContactUsEmailSendModel model)
        {
            return $"Name: {model.Name}\nEmail: {model.Email}\nPhone: {model.PhoneNumber}\nMessage: {model.Messages}";
        }

        private async Task SendAsync(string to, string subject, string body)
        {
            using var client = new SmtpClient(_options.Host, _options.Port);
            // MailMessage throws when the recipient address is null or empty, before anything is
            // sent.
            using var message = new MailMessage(_options.FromEmail, to, subject, body);
            await client.SendMailAsync(message);
        }
    }
}
