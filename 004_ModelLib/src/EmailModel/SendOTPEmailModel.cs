/*
 * Values for an OTP email. OTP is held as a string, and Year defaults to the current local year.
 */
using ModelLib.DatabaseModels;
using System;

namespace ModelLib.EmailModel
{
    public class SendOTPEmailModel
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public string OTP { get; set; }
        public string Year { get; set; } = DateTime.Now.Year.ToString();
    }
}
