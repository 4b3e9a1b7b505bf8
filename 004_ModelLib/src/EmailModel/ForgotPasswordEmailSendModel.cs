/*
 * Values for a password-reset email. Year defaults to the current UTC year as text.
 */
using ModelLib.DatabaseModels;
using System;

namespace ModelLib.EmailModel
{
    public class ForgotPasswordEmailSendModel
    {
        public string Email { get; set; }
        public string Link { get; set; }
        public string Year { get; set; } = DateTime.UtcNow.Year.ToString();
    }
}
