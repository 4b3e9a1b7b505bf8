/*
 * Holds the fixed reply texts of the services. A text with @Type becomes specific once a subject
 * is put in its place. For example, the tests expect "Mobile Number already exists.", "User not
 * found." and "No Email found.", which match AlreadyExists, DataNotFound and NoDataFound. The OTP,
 * login and registration texts carry no placeholder and are used as written.
 */
namespace UtilityLib.StaticMessages
{
    /// <summary>
    /// Texts the services answer with; @Type is replaced by what the message is about.
    /// </summary>
    public static class Messages
    {
        public const string AlreadyExists = "@Type already exists.";
        public const string ChangeMessage = "@Type changed successfully.";
        public const string DataActive = "@Type activated successfully.";
        public const string DataAdded = "@Type added successfully.";
        public const string DataDeleted = "@Type deleted successfully.";
        public const string DataNotActive = "@Type deactivated successfully.";
        public const string DataNotAdded = "@Type could not be added.";
        public const string DataNotDeleted = "@Type could not be deleted.";
        public const string DataNotFound = "@Type not found.";
        public const string DataNotUpdated = "@Type could not be updated.";
        public const string DataUpdated = "@Type updated successfully.";
        public const string NoDataFound = "No @Type found.";
        public const string OTPExpire = "The OTP has expired or was already used.";
        public const string OTPSent = "OTP sent to your @Type.";
        public const string OTPWrong = "The OTP is wrong.";
        /// <summary>
        /// With "Old" as the subject this reads "Old password does not match.", the text a wrong
        /// current password gets.
        /// </summary>
        public const string PasswordNotMatch = "@Type password does not match.";
        public const string UserIdPasswordSuccess = "Logged in successfully.";
        public const string UserIdPasswordWrong = "Mobile number or password is wrong.";
        public const string UserRegister = "User registered successfully.";
    }
}
