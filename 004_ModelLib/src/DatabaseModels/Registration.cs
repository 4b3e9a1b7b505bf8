/*
 * Entity for a user account: identity and contact details, password, profile picture, gender, and
 * a UserType number that login uses to choose where to send the user. It also holds flags
 * recording profile completion and mobile and email verification.
 */
using System.ComponentModel.DataAnnotations;

namespace ModelLib.DatabaseModels
{
    public class Registration : BaseClass
    {
        [Key]
        public long RegistrationID { get; set; }
        public string Name { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public string MobileNumber { get; set; }
        public string Password { get; set; }
        public string ProfilePic { get; set; }
        public int UserType { get; set; }
        public int Gender { get; set; }
        public bool IsProfileComplete { get; set; }
        public bool IsMobileVerified { get; set; }
        public bool IsEmailVerified { get; set; }
    }
}
