/*
 * Declares account operations: mobile-number login by password or OTP, first-time setup, profile
 * updates, password change, reset and set, user listings and paging, area-of-interest management,
 * OTP verification and resend, and adding or inviting users. The interface mixes Task-returning
 * and synchronous members, so callers await only the Task-returning ones.
 */
using ModelLib.DatabaseModels;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BusinessLib.Login
{
    public interface ILogin
    {
        Task<string> UserLogin(string MobileNumber, string Password);

        Task<string> UserFirstTimeUpdate(long RegistrationId, int UserType, string fullname, string Email, string Username, bool IsVerifyNow, string Url);

        Task<string> SendOTPForLogin(string MobileNumber);

        Task<string> ResendOTPForLogin(string MobileNumber);

        Task<string> CheckIfUserExists(string MobileNumber);
        Task<string> List();
        Task<string> ListOfUsers();
        /// <summary>
        /// Takes the whole editable profile as separate arguments in one call, so adding a profile
        /// field changes this signature and every implementation and caller with it.
        /// </summary>
        Task<string> UpdateProfile(string Name, string Username, string MobileNumber, long RegistrationId, int Gender, string Email, string Description, string FBLink,
      string InstaLink, string TwitterLink, string PinterestLink, string YoutubeLink, string Website, string BannerImage, string CardImage, int Customers,
      int FinishedProject, int Photography, int Cinematography, int Videography, int VideoEditing, bool IsAvailableForHire, string Shortdescription, int Googlestarrating, int Facebookstarrating, string TagsMapping, long State,
      long City, string Pricerange, string Address1, string Address2, string Country, int PinCode, string Image, string Url);

        public string ListOfIncompleteProfile();

        Task<Tuple<string, int>> GetAllUser(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir);

        Task<Tuple<string, int>> GetAllUserProfile(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir);

        string ChangePassword(string OldPassword, string NewPassword, long RegistrationID);
        string ResetPassword(string Mobile);
        /// <summary>
        /// Identifies its target by a Guid instead of a registration id; this is the same key type
        /// that CheckResetLinkAvailabitity checks.
        /// </summary>
        string SetPassword(string Password, Guid ID);

        bool CheckResetLinkAvailabitity(Guid Id);

        /// <summary>
        /// Returns nothing, so an implementation has no result value through which to report
        /// failure.
        /// </summary>
        void MapFileUrl(long RegistrationID, string FileUrl);

        string GetUserById(long RegistrationId);
        string GetUserDataById(long RegistrationId);
        string DeleteUser(long LoginUserId, long RegistrationID);

        string AddIncompleteDetails(long UserId, string InterestAreaId);

        string GetAreaOfInterest(long RegistrationId);

        string ManageAreaOfInterest(long Id, long RegistrationId, bool IsSelected);

        /// <summary>
        /// The only bool result here, and it is asynchronous; it checks a Guid against a
        /// registration id.
        /// </summary>
        Task<bool> GetClaimsDetailsByGuidRegistrationId(Guid currentGuid, long registrationId);
        string EditUser(Registration oldprofile, long registrationID);

        /// <summary>
        /// VerifyOtp and ResendOtp take an extra int Type that VerifyLoginOtp does not have.
        /// </summary>
        Task<string> VerifyOtp(long RegistrationId, int OTP, int Type);

        Task<string> VerifyLoginOtp(long RegistrationId, int OTP);

        Task<string> ResendOtp(long RegistrationId, int Type);
        Task<string> AddWebsiteUser(Registration registraton);
        Task<string> InviteUser(Registration registrationData);

    }
}
