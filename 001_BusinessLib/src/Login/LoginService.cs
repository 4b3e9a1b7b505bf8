/*
 * Runs the account side of the application over the Entity Framework context. It covers password
 * and one-time-code sign-in, first-time profile setup, profile edits with tag mappings, password
 * reset links, soft deletion and paged user listings. Most public methods fill the single
 * ResponseModel held in a field and return it serialized as JSON, so any property a method leaves
 * untouched keeps whatever an earlier call on the same instance put there. A mobile number unknown
 * to SendOTPForLogin becomes a new registration with UserType 0; VerifyLoginOtp sends it to
 * first-time setup while Name is empty, and UserFirstTimeUpdate fills in name, email, type and an
 * empty profile. Verification and login codes come from the two private helpers at the end, which
 * save a code and then send it by SMS or email; VerifyOtp and VerifyLoginOtp consume those codes.
 */
using Microsoft.Extensions.Options;
using DatabaseLib;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Ml = ModelLib.DatabaseModels;
using Mr = ModelLib.DatabaseResponse;
using Mu = ModelLib.UtilityModel;
using Mp = ModelLib.Paging;
using ModelLib.ResponseModel;
using ModelLib.EmailModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using UtilityLib.EncryptDecrypt;
using UtilityLib.Message;
using UtilityLib.StaticMessages;
using UtilityLib.Email;
using UtilityLib.Extensions;
using UtilityLib.SMS;

namespace BusinessLib.Login
{
    /// <summary>
    /// Account service behind ILogin. One instance holds one DbContext and one ResponseModel, so
    /// all its methods share the same tracked entities and the same response object.
    /// </summary>
    public class LoginService : ILogin
    {
        /// <summary>
        /// Every query and save goes through this one context. Entities loaded by one method stay
        /// tracked, so a later SaveChanges on the same instance also writes any changes left on
        /// them.
        /// </summary>
        private readonly DatabaseContext _context;
        /// <summary>
        /// UserLogin compares Encrypt output with the stored password, while ChangePassword
        /// compares Decrypt of the stored value with plain text. Both checks only agree if Encrypt
        /// is repeatable and Decrypt reverses it.
        /// </summary>
        private readonly IEncrypDecrypt _Encrypt;
        /// <summary>
        /// Sends the registration notice, the password reset link and the email verification codes.
        /// </summary>
        private readonly IEmailService _EmailService;
        /// <summary>
        /// WebsiteLink is the prefix that ResetPassword puts in front of the reset Guid.
        /// </summary>
        private Mu.WebLinkConfiguration Weblinks { get; }
        private Mu.Configration Configration { get; }
        #region Response
        /// <summary>
        /// Shared response object that is reused by every call rather than created per call. A
        /// method that sets only IsSuccess and Data leaves Url, ErrorMessage and SuccessMessage as
        /// an earlier call on this instance set them.
        /// </summary>
        private readonly ResponseModel ResponseMessage = new ResponseModel();
        #endregion
        /// <summary>
        /// All dependencies are injected; the two options objects are unwrapped to their Value once
        /// here and kept for the life of the service.
        /// </summary>
        public LoginService(DatabaseContext DatabaseContext, IEncrypDecrypt Encrypt, IEmailService EmailService, IOptions<Mu.WebLinkConfiguration> Weblinks, IOptions<Mu.Configration> Configration)
        {
            _context = DatabaseContext; _Encrypt = Encrypt; _EmailService = EmailService; this.Weblinks = Weblinks.Value; this.Configration = Configration.Value;
        }

        /// <summary>
        /// Password sign-in by mobile number. The lookup needs a valid registration whose trimmed,
        /// lower-cased mobile number equals the trimmed, lower-cased input and whose stored
        /// password equals Encrypt(Password). On success, Data holds a serialized LoginSession and
        /// Url says where the client should go next.
        /// </summary>
        public async Task<string> UserLogin(string MobileNumber, string Password)
        {
            string EncryptPassword;
            try
            {
                EncryptPassword = _Encrypt.Encrypt(Password);
                // The trim and lower-case happen on both sides inside the query, so " 98765 " and
                // "98765" find the same row. The password must match exactly in its encrypted
                // form.
                var data = await _context.Registrations.FirstOrDefaultAsync(g => g.MobileNumber.Trim().ToLower() == MobileNumber.Trim().ToLower() && g.Password == EncryptPassword && g.IsValid == true);
                if (data != null)
                {
                    // Rows with UserType 0, which is what SendOTPForLogin gives a newly seen
                    // number, are answered as not found even when the password matches. They can
                    // sign in this way once UserFirstTimeUpdate has given them another type.
                    if (data.UserType == 0)
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.IsRedirect = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "User");
                    }
                    else
                    {
                        // The session is built from the stored row before the redirect is chosen.
                        // Its five fields are the only user data handed back to the caller.
                        Mr.LoginSession SessionUser = new Mr.LoginSession() { Email = data.Email, Mobile = data.MobileNumber, Id = data.RegistrationID, Name = data.Name, UserType = data.UserType };
                        // UserType 1 goes straight to the admin dashboard with no verification
                        // step. Every other type is checked for email verification first, then
                        // mobile, then sent to the profile page.
                        if (data.UserType == 1)
                        {
                            ResponseMessage.Url = "/account/admindashboard";
                        }
                        else
                        {
                            // Email wins over mobile: a user with both unverified gets an email
                            // code now. The mobile code follows later, when VerifyOtp for the
                            // email chains to it.
                            if (!data.IsEmailVerified && !string.IsNullOrEmpty(data.Email))
                            {
                                // Marks this user's older unused email codes as used, saves a
                                // fresh one and emails it before the redirect URL is set.
                                InsertIntoVerificationTable(data.RegistrationID, 2);
                                ResponseMessage.Url = "/account/verifyemail/" + data.RegistrationID.ToString();
                            }
                            else if (!data.IsMobileVerified && !string.IsNullOrEmpty(data.MobileNumber))
                            {
                                // Reached only when the email is verified or absent and the mobile
                                // is unverified; a mobile code is saved and sent by SMS.
                                InsertIntoVerificationTable(data.RegistrationID, 1);
                                ResponseMessage.Url = "/account/verifymobile/" + data.RegistrationID.ToString();
                            }
                            else
                            {
                                ResponseMessage.Url = "/account/userprofile/" + data.RegistrationID.ToString();
                            }
                        }
                        // Success is reported with a redirect on every non-zero UserType path,
                        // whichever URL was chosen above.
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.IsRedirect = true;
                        ResponseMessage.SuccessMessage = Messages.UserIdPasswordSuccess;
                        // Data is itself a JSON string, so the returned text carries the session
                        // serialized twice and the client must parse Data a second time.
                        ResponseMessage.Data = JsonConvert.SerializeObject(SessionUser);
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.IsRedirect = false;
                    ResponseMessage.ErrorMessage = Messages.UserIdPasswordWrong;
                }
                return JsonConvert.SerializeObject(ResponseMessage);
            }
            catch (Exception)
            {
                // The catch only rethrows, so database, mail and serialization errors reach the
                // caller unchanged.
                throw;
            }
        }

        /// <summary>
        /// Completes an account created through the one-time code flow. An account that already has
        /// a Name is not changed and only receives a session and a redirect. Otherwise, the chosen
        /// Username must not be used by any other registration, whether valid or not. Then name,
        /// email, type and username are written and a UserProfile row holding only RegistrationId
        /// and Url is added.
        /// </summary>
        public async Task<string> UserFirstTimeUpdate(long RegistrationId, int UserType, string fullname, string Email, string Username, bool IsVerifyNow, string Url)
        {
            try
            {
                // FindAsync looks the row up by primary key and returns the tracked instance if
                // this context already loaded it.
                var data = await _context.Registrations.FindAsync(RegistrationId);
                if (data != null)
                {
                    // A non-empty Name is what marks first-time setup as done; the incoming fields
                    // are ignored in this branch.
                    if (!string.IsNullOrEmpty(data.Name))
                    {
                        ResponseMessage.SuccessMessage = Messages.DataNotUpdated.Replace("@Type", "Profile");
                        ResponseMessage.IsRedirect = true;
                        ResponseMessage.IsSuccess = true;
                        Mr.LoginSession SessionUser = new Mr.LoginSession() { Email = data.Email, Mobile = data.MobileNumber, Id = data.RegistrationID, Name = data.Name, UserType = data.UserType };
                        // IsVerifyNow lets the caller put off email verification. When it is
                        // false, or the email is already verified or empty, the user goes to the
                        // profile page.
                        if (IsVerifyNow && !data.IsEmailVerified && !string.IsNullOrEmpty(data.Email))
                        {
                            InsertIntoVerificationTable(data.RegistrationID, 2);
                            ResponseMessage.Url = "/account/verifyemail/" + data.RegistrationID.ToString();
                        }
                        else
                        {
                            ResponseMessage.Url = "/account/userprofile/" + data.RegistrationID.ToString();
                        }
                        ResponseMessage.SuccessMessage = Messages.UserIdPasswordSuccess;
                        ResponseMessage.Data = JsonConvert.SerializeObject(SessionUser);
                    }
                    else if (_context.Registrations.Any(p => p.UserName == Username))
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "User Name");
                    }
                    else
                    {
                        data.Name = fullname;
                        data.Email = Email;
                        data.UserType = UserType;
                        data.UserName = Username;
                        // The registration update and the new profile row are queued here and
                        // written together by the single SaveChanges below.
                        _context.Update(data);
                        Ml.UserProfile userProfile = new Ml.UserProfile();
                        userProfile.RegistrationId = RegistrationId;
                        userProfile.Url = Url;
                        _context.Add(userProfile);
                        _context.SaveChanges();
                        // Built after the save, so the session reflects the new name, email and
                        // type.
                        Mr.LoginSession SessionUser = new Mr.LoginSession() { Email = data.Email, Mobile = data.MobileNumber, Id = data.RegistrationID, Name = data.Name, UserType = data.UserType };
                        // UserType here is the value the caller just passed in, so passing 1 sends
                        // the user to the admin dashboard.
                        if (data.UserType == 1)
                        {
                            ResponseMessage.Url = "/account/admindashboard";
                        }
                        else
                        {
                            if (IsVerifyNow && !data.IsEmailVerified && !string.IsNullOrEmpty(data.Email))
                            {
                                InsertIntoVerificationTable(data.RegistrationID, 2);
                                ResponseMessage.Url = "/account/verifyemail/" + data.RegistrationID.ToString();
                            }
                            else
                            {
                                ResponseMessage.Url = "/account/userprofile/" + data.RegistrationID.ToString();
                            }
                        }
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.IsRedirect = true;
                        ContactUsEmailSendModel EmailRegistraion = new ContactUsEmailSendModel();
                        EmailRegistraion.Email = data.Email;
                        // The notice goes to the address just saved. It is awaited after
                        // SaveChanges, so a failing mail service throws while the profile data is
                        // already stored.
                        await _EmailService.SendregistraionQueryEmailAsync(EmailRegistraion);
                        ResponseMessage.SuccessMessage = Messages.UserIdPasswordSuccess;
                        ResponseMessage.Data = JsonConvert.SerializeObject(SessionUser);
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.IsRedirect = false;
                    ResponseMessage.ErrorMessage = Messages.UserIdPasswordWrong;
                }
                return JsonConvert.SerializeObject(ResponseMessage);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Starts code-based sign-in and doubles as sign-up. A valid registration with the same
        /// trimmed, lower-cased number gets a login code; an unknown number is first inserted as a
        /// new registration and then gets one. Data carries the serialized registration, whose
        /// RegistrationID the client needs for VerifyLoginOtp.
        /// </summary>
        public async Task<string> SendOTPForLogin(string MobileNumber)
        {
            try
            {
                var data = await _context.Registrations.FirstOrDefaultAsync(g => g.MobileNumber.Trim().ToLower() == MobileNumber.Trim().ToLower() && g.IsValid == true);
                if (data != null)
                {
                    // Reuses a still-live unused code, with a new 15-minute window, or creates a
                    // new one, then sends it by SMS.
                    InsertIntoLoginOTPTable(data.RegistrationID);
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = data.SerializeObjectWithLoopHandling();
                }
                else
                {
                    // The new row stores the number exactly as typed, untrimmed. Gender and
                    // UserType are 0 and IsMobileVerified is already true, so VerifyLoginOtp never
                    // asks this user for mobile verification.
                    Ml.Registration registration = new Ml.Registration();
                    registration.MobileNumber = MobileNumber;
                    registration.Gender = 0;
                    registration.UserType = 0;
                    registration.IsMobileVerified = true;
                    _context.Add(registration);
                    // Saving first means the OTP row and the SMS lookup inside
                    // InsertIntoLoginOTPTable use the RegistrationID the new row was stored with.
                    _context.SaveChanges();
                    InsertIntoLoginOTPTable(registration.RegistrationID);
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = JsonConvert.SerializeObject(registration);
                }
                return JsonConvert.SerializeObject(ResponseMessage);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Same lookup as SendOTPForLogin, but it never creates a registration. For an unknown
        /// number nothing is set, so the response repeats whatever the shared ResponseMessage
        /// already held.
        /// </summary>
        public async Task<string> ResendOTPForLogin(string MobileNumber)
        {
            try
            {
                var data = await _context.Registrations.FirstOrDefaultAsync(g => g.MobileNumber.Trim().ToLower() == MobileNumber.Trim().ToLower() && g.IsValid == true);
                if (data != null)
                {
                    // Resends the existing unexpired code with ExpiryDate moved to 15 minutes from
                    // now, or creates and sends a new one if none is live.
                    InsertIntoLoginOTPTable(data.RegistrationID);
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.SuccessMessage = Messages.OTPSent.Replace("@Type", "Mobile number");
                    ResponseMessage.Data = JsonConvert.SerializeObject(data);
                }
                return JsonConvert.SerializeObject(ResponseMessage);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Lists every valid registration whose UserType is not 1, whether its profile is complete
        /// or not.
        /// </summary>
        public async Task<string> List()
        {
            try
            {
                // ToListAsync returns an empty list rather than null when nothing matches, so an
                // empty result still reports success with Data "[]".
                var data = await _context.Registrations.Where(p => p.UserType != 1 && p.IsValid == true).ToListAsync();
                if (data != null)
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = JsonConvert.SerializeObject(data);
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "User");
                }
                return JsonConvert.SerializeObject(ResponseMessage);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Same as List but limited to IsProfileComplete true; ListOfIncompleteProfile returns the
        /// other half of the valid, non-type-1 rows.
        /// </summary>
        public async Task<string> ListOfUsers()
        {
            try
            {
                var data = await _context.Registrations.Where(p => p.UserType != 1 && p.IsValid == true && p.IsProfileComplete == true).ToListAsync();
                if (data != null)
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = data.SerializeObjectWithLoopHandling();
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "User");
                }
                return JsonConvert.SerializeObject(ResponseMessage);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Saves the full profile form inside one database transaction. It writes registration
        /// fields, updates or creates the UserProfile row and, when TagsMapping is not empty,
        /// replaces all of the user's tag rows. Commit happens only on the success paths. Leaving
        /// the using block without Commit, including through an exception, discards every write
        /// made inside it.
        /// </summary>
        public async Task<string> UpdateProfile(string Name, string Username, string MobileNumber, long RegistrationId, int Gender, string Email, string Description,
  string FBLink, string InstaLink, string TwitterLink, string PinterestLink, string YoutubeLink, string Website, string BannerImage, string CardImage,
  int Customers, int FinishedProject, int Photography, int Cinematography, int Videography, int VideoEditing, bool IsAvailableForHire,
  string Shortdescription, int Googlestarrating, int Facebookstarrating, string TagsMapping, long State, long City, string Pricerange, string Address1,
  string Address2, string Country, int PinCode, string Image, string Url)
        {
            try
            {
                // The transaction spans both SaveChangesAsync calls below, so the profile and the
                // tag replacement are committed together or not at all.
                using (IDbContextTransaction Transactions = _context.Database.BeginTransaction())
                {
                    var data = await _context.Registrations.Where(p => p.RegistrationID == RegistrationId).FirstOrDefaultAsync();
                    if (data != null)
                    {
                        // The username must be unique among all other registrations, valid or not;
                        // excluding the user's own RegistrationID lets them keep their current
                        // name.
                        if (await _context.Registrations.AnyAsync(p => p.RegistrationID != RegistrationId && p.UserName == Username))
                        {
                            ResponseMessage.IsSuccess = false;
                            ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Username");
                        }
                        else
                        {
                            data.Name = Name;
                            data.UserName = Username;
                            data.MobileNumber = MobileNumber;
                            data.Gender = Gender;
                            data.Email = Email;
                            // A registration may not have a UserProfile yet, so the row is updated
                            // in place when found and inserted with the same values otherwise.
                            var userprofileData = await _context.UserProfile.Where(p => p.RegistrationId == RegistrationId).FirstOrDefaultAsync();
                            if (userprofileData != null)
                            {
                                userprofileData.Description = Description;
                                userprofileData.FBLink = FBLink;
                                userprofileData.InstaLink = InstaLink;
                                userprofileData.Twitter = TwitterLink;
                                userprofileData.Pinterest = PinterestLink;
                                userprofileData.Youtube = YoutubeLink;
                                userprofileData.Website = Website;
                                userprofileData.FinishedProject = FinishedProject;
                                userprofileData.IsAvailableForHire = IsAvailableForHire;
                                userprofileData.Customers = Customers;
                                userprofileData.Photography = Photography;
                                userprofileData.Cinematography = Cinematography;
                                userprofileData.Videography = Videography;
                                userprofileData.VideoEditing = VideoEditing;
                                userprofileData.Shortdescription = Shortdescription;
                                userprofileData.Googlestarrating = Googlestarrating;
                                userprofileData.Facebookstarrating = Facebookstarrating;
                                userprofileData.State = State;
                                userprofileData.City = City;
                                userprofileData.Pricerange = Pricerange;
                                userprofileData.Address1 = Address1;
                                userprofileData.Address2 = Address2;
                                userprofileData.Country = Country;
                                userprofileData.PinCode = PinCode;
                                userprofileData.BannerImage = BannerImage;
                                userprofileData.CardImage = CardImage;
                                data.ProfilePic = Image;
                                userprofileData.Url = Url;
                                _context.Update(userprofileData);
                            }
                            else
                            {
                                Ml.UserProfile userprofileadd = new Ml.UserProfile()
                                {
                                    RegistrationId = RegistrationId,
                                    Description = Description,
                                    FBLink = FBLink,
                                    InstaLink = InstaLink,
                                    Twitter = TwitterLink,
                                    Pinterest = PinterestLink,
                                    Youtube = YoutubeLink,
                                    Website = Website,
                                    FinishedProject = FinishedProject,
                                    Customers = Customers,
                                    Photography = Photography,
                                    Cinematography = Cinematography,
                                    Videography = Videography,
                                    VideoEditing = VideoEditing,
                                    Shortdescription = Shortdescription,
                                    Googlestarrating = Googlestarrating,
                                    Facebookstarrating = Facebookstarrating,
                                    State = State,
                                    City = City,
                                    Pricerange = Pricerange,
                                    Address1 = Address1,
                                    Address2 = Address2,
                                    Country = Country,
                                    PinCode = PinCode,
                                    BannerImage = BannerImage,
                                    CardImage = CardImage,
                                    Url = Url
                                };
                                await _context.AddAsync(userprofileadd);
                            }
                            // Update marks every column of the registration as modified, so the
                            // save below writes at least this row whenever the user was found.
                            _context.Update(data);
                            // SaveChangesAsync returns the number of rows written, and
                            // Convert.ToBoolean turns any non-zero count into true. For example, 2
                            // rows gives true and 0 gives false.
                            if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                            {
                                // A null or empty TagsMapping leaves the user's existing tag rows
                                // as they are rather than clearing them.
                                if (TagsMapping == null || TagsMapping == "")
                                {
                                    Transactions.Commit();
                                    ResponseMessage.IsSuccess = true;
                                    ResponseMessage.SuccessMessage = Messages.DataUpdated.Replace("@Type", "User");
                                }
                                else
                                {
                                    List<Ml.UserTagMapping> userTagMappingsList = new List<Ml.UserTagMapping>();
                                    // TagsMapping is a comma-separated list of ids, so "3,7,12"
                                    // gives three rows with TagId 3, 7 and 12. An empty piece, as
                                    // in "3,,7", or any non-number makes Convert.ToInt64 throw,
                                    // and that abandons the whole transaction.
                                    foreach (var val in TagsMapping.Split(","))
                                    {
                                        Ml.UserTagMapping userTagMapping = new Ml.UserTagMapping
                                        {
                                            RegistrationId = data.RegistrationID,
                                            TagId = Convert.ToInt64(val)
                                        };
                                        userTagMappingsList.Add(userTagMapping);
                                    }
                                    // The old rows are loaded so they can be deleted in the same
                                    // save that inserts the new list; any id left out of
                                    // TagsMapping loses its mapping.
                                    var rolesid = await _context.UserTagMapping.Where(p => p.RegistrationId == data.RegistrationID).ToListAsync();
                                    _context.RemoveRange(rolesid);//Remove ids from table
                                    await _context.AddRangeAsync(userTagMappingsList);//Add ids into table
                                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                                    {
                                        Transactions.Commit();
                                        ResponseMessage.IsSuccess = true;
                                        ResponseMessage.SuccessMessage = Messages.DataUpdated.Replace("@Type", "User");
                                    }
                                    else
                                    {
                                        // Explicit rollback when the tag save reports no rows, so
                                        // the profile changes saved just before it are undone as
                                        // well.
                                        Transactions.Rollback();
                                        ResponseMessage.IsSuccess = false;
                                        ResponseMessage.ErrorMessage = Messages.DataNotUpdated.Replace("@Type", "User");
                                    }
                                }
                            }
                            else
                            {
                                // No Commit on this path, so disposing the transaction at the end
                                // of the using block drops it.
                                ResponseMessage.IsSuccess = false;
                                ResponseMessage.ErrorMessage = Messages.DataNotUpdated.Replace("@Type", "User");
                            }
                        }
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "User");
                    }
                    // Returned from inside the using block, so the transaction is disposed after
                    // the response is serialized.
                    return JsonConvert.SerializeObject(ResponseMessage);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Synchronous listing of valid, non-type-1 registrations whose profile is not complete.
        /// The guard counts every valid registration, type 1 included, so it can report success
        /// with an empty list.
        /// </summary>
        public string ListOfIncompleteProfile()
        {
            if (_context.Registrations.Count(p => p.IsValid == true) > 0)
            {
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = _context.Registrations.Where(p => p.UserType != 1 && p.IsValid == true && p.IsProfileComplete == false).ToList().SerializeObjectWithLoopHandling();
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "User");
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }
        /// <summary>
        /// Returns one page of valid, non-type-1 registrations with IsProfileComplete false,
        /// filtered by name, together with the total number of matches for the pager. The page is
        /// serialized JSON; the count covers all pages.
        /// </summary>
        public async Task<Tuple<string, int>> GetAllUser(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir = "desc")
        {
            try
            {
                // With no OrderBy given, the sort column is the one named by Paging.ModifiedDate;
                // the direction comes from OrderDir, which defaults to descending.
                if (string.IsNullOrWhiteSpace(OrderBy)) { OrderBy = nameof(Mp.Paging.ModifiedDate); }
                if (string.IsNullOrWhiteSpace(SearchText)) { SearchText = string.Empty; }

                var TotalCount = 0;
                // After the line above, a blank search is the empty string, so hasSearchText is
                // true and Contains("") matches every name. A term such as "Ann" keeps names
                // containing "ann" in any case. Only the literal text "null" makes hasSearchText
                // false; then each name is compared with itself and every row passes.
                bool hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";
                // The count runs the same filter as the page query but without sorting or paging,
                // which gives the total across all pages.
                TotalCount = await _context.Registrations.Where(p => p.Name.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Name.ToLower()) && p.UserType != 1 && p.IsProfileComplete == false && p.IsValid == true).CountAsync();
                // The string-based OrderBy from the imported extensions sorts before paging, so
                // each page is cut from the sorted list. For example, page 1 with size 10 skips 0
                // rows and takes 10, and page 3 skips 20.
                return new Tuple<string, int>((await _context.Registrations.Where(p => p.Name.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Name.ToLower()) && p.UserType != 1 && p.IsProfileComplete == false && p.IsValid == true).AsQueryable().OrderBy(OrderBy, OrderDir)
                    .Skip((PageNumber - 1) * PageSize).Take(PageSize).ToListAsync()).SerializeObjectWithLoopHandling(), TotalCount);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Same as GetAllUser but over registrations with IsProfileComplete true. The search,
        /// default sort, total count and paging work the same way.
        /// </summary>
        public async Task<Tuple<string, int>> GetAllUserProfile(string SearchText, int PageNumber, int PageSize, string OrderBy, string OrderDir = "desc")
        {
            try
            {
                if (string.IsNullOrWhiteSpace(OrderBy)) { OrderBy = nameof(Mp.Paging.ModifiedDate); }
                if (string.IsNullOrWhiteSpace(SearchText)) { SearchText = string.Empty; }

                var TotalCount = 0;
                bool hasSearchText = string.IsNullOrWhiteSpace(SearchText) || SearchText != "null";

                TotalCount = await _context.Registrations.Where(p => p.Name.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Name.ToLower()) && p.UserType != 1 && p.IsProfileComplete == true && p.IsValid == true).CountAsync();
                return new Tuple<string, int>((await _context.Registrations.Where(p => p.Name.ToLower().Contains(hasSearchText ? SearchText.ToLower() : p.Name.ToLower()) && p.UserType != 1 && p.IsProfileComplete == true && p.IsValid == true).AsQueryable().OrderBy(OrderBy, OrderDir)
                    .Skip((PageNumber - 1) * PageSize).Take(PageSize).ToListAsync()).SerializeObjectWithLoopHandling(), TotalCount);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Checks the old password by decrypting the stored value and comparing plain text, then
        /// stores the new one encrypted. It looks the user up by primary key.
        /// </summary>
        public string ChangePassword(string OldPassword, string NewPassword, long RegistrationID)
        {
            var user = _context.Registrations.Find(RegistrationID);
            //if Login DB pwd==old pwd 
            if (_Encrypt.Decrypt(user.Password) == OldPassword)
            {
                user.Password = _Encrypt.Encrypt(NewPassword);
                _context.Update(user);
                // One registration row is written on success, so this is false only when the save
                // changed nothing.
                if (Convert.ToBoolean(_context.SaveChanges()))
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.SuccessMessage = Messages.ChangeMessage.Replace("@Type", "Password");
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.ChangeMessage.Replace("@Type", "Password");
                }
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.PasswordNotMatch.Replace("@Type", "Old");
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }
        /// <summary>
        /// Finds an account by exact mobile number with no trimming. It creates a single-use reset
        /// link that stays valid for one day and emails it to the address stored on that
        /// registration.
        /// </summary>
        public string ResetPassword(string Mobile)
        {
            try
            {
                if (_context.Registrations.Any(p => p.MobileNumber == Mobile))
                {
                    var data = _context.Registrations.FirstOrDefault(p => p.MobileNumber == Mobile);
                    // Example: a link created at 10:00 today has ExpiryDate 10:00 tomorrow.
                    // CheckResetLinkAvailabitity accepts it up to and including that moment, using
                    // local time.
                    Ml.ResetPasswordLink resetLink = new Ml.ResetPasswordLink
                    {
                        ResetPasswodID = Guid.NewGuid(),
                        RegistrationID = data.RegistrationID,
                        IsUsed = false,
                        ExpiryDate = DateTime.Now.AddDays(1)
                    };
                    _context.Add(resetLink);
                    // The link row is saved before the email goes out, so the Guid in the mail
                    // already exists when the user opens it.
                    _context.SaveChanges();
                    // The Guid is appended directly after WebsiteLink, so that setting must
                    // already end with the path the reset page expects. The async send is waited
                    // on with GetResult inside this synchronous method.
                    _EmailService.SendForgotPasswordEmailAsync(new ForgotPasswordEmailSendModel { Email = data.Email, Link = Weblinks.WebsiteLink + resetLink.ResetPasswodID }).GetAwaiter().GetResult();
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = JsonConvert.SerializeObject(data);
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "Email");
                }
                return JsonConvert.SerializeObject(ResponseMessage);
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// Sets a new encrypted password for the owner of reset link ID and marks the link used.
        /// The link row is tracked from its query, so the one SaveChanges writes both rows,
        /// although only the user is passed to Update.
        /// </summary>
        public string SetPassword(string Password, Guid ID)
        {
            if (_context.ResetPasswordLinks.Any(p => p.ResetPasswodID == ID))
            {
                var data = _context.ResetPasswordLinks.FirstOrDefault(p => p.ResetPasswodID == ID);
                var user = _context.Registrations.Find(data.RegistrationID);
                if (user != null)
                {
                    user.Password = _Encrypt.Encrypt(Password);
                    data.IsUsed = true;
                    data.ModifiedBy = data.RegistrationID;
                    data.ModifiedDate = DateTime.Now;
                    _context.Update(user);
                    // The count covers both the user and the link row, so any non-zero result is
                    // reported as success.
                    if (Convert.ToBoolean(_context.SaveChanges()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataUpdated.Replace("@Type", "Password");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotUpdated.Replace("@Type", "Password");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "User");//User not Found with this Id
                }
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "Link");
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }
        /// <summary>
        /// Returns true only for a link that exists, is not used, and has an ExpiryDate at or after
        /// the current local time. A missing or used Guid returns false without loading the row.
        /// </summary>
        public bool CheckResetLinkAvailabitity(Guid Id)
        {
            if (_context.ResetPasswordLinks.Any(p => p.ResetPasswodID == Id && p.IsUsed == false))
            {
                // Find looks the row up by primary key with the same Guid. The comparison uses
                // DateTime.Now, the same local clock ResetPassword used when it set ExpiryDate.
                if (_context.ResetPasswordLinks.Find(Id).ExpiryDate >= DateTime.Now)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Stamps ModifiedDate on the registration and saves it. The result is left in the shared
        /// ResponseMessage, because the method returns nothing.
        /// </summary>
        public void MapFileUrl(long RegistrationID, string FileUrl)
        {
            try
            {
                Ml.Registration Data = _context.Registrations.Find(RegistrationID);

                if (Data != null)
                {
                    Data.ModifiedDate = DateTime.Now;
                    _context.Update(Data);
                    if (Convert.ToBoolean(_context.SaveChanges()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataUpdated.Replace("@Type", "User");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotUpdated.Replace("@Type", "User");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "User");
                }
            }
            catch (Exception)
            {
                throw;
            }
        }
        /// <summary>
        /// AsNoTracking keeps the loaded row out of the change tracker, so later saves through this
        /// context do not include it.
        /// </summary>
        public string GetUserById(long RegistrationId)
        {
            var result = _context.Registrations.AsNoTracking().Where(p => p.RegistrationID == RegistrationId).FirstOrDefault();
            if (result != null)
            {
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = JsonConvert.SerializeObject(result);
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "User");
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }
        /// <summary>
        /// Gathers a user's registration, profile, services, achievements, testimonials and tag ids
        /// into one UserDetail for display. The registration is queried twice: once as the
        /// existence check and once to fill the object.
        /// </summary>
        public string GetUserDataById(long RegistrationId)
        {
            if (_context.Registrations.AsNoTracking().Where(p => p.RegistrationID == RegistrationId).FirstOrDefault() != null)
            {
                Ml.UserDetail userDetail = new Ml.UserDetail();
                userDetail.Registration = _context.Registrations.AsNoTracking().Where(p => p.RegistrationID == RegistrationId).FirstOrDefault();
                // UserProfile can be null here for a registration that never got a profile row;
                // the JSON then carries null for it.
                userDetail.UserProfile = _context.UserProfile.AsNoTracking().Where(p => p.RegistrationId == RegistrationId).FirstOrDefault();
                // Services, achievements and testimonials come newest first by ModifiedDate, and
                // unlike the two rows above they are tracked by the context.
                userDetail.UserServices = _context.UserServices.Where(p => p.RegistrationId == RegistrationId).OrderByDescending(p => p.ModifiedDate).ToList();
                userDetail.UserAchievements = _context.UserAchievements.Where(p => p.RegistrationId == RegistrationId).OrderByDescending(p => p.ModifiedDate).ToList();
                userDetail.UserTestimonials = _context.UserTestimonials.Where(p => p.RegistrationId == RegistrationId).OrderByDescending(p => p.ModifiedDate).ToList();
                // Tag ids are joined with commas, so mappings to tags 3, 7 and 12 give "3,7,12".
                // That is the same format UpdateProfile and AddIncompleteDetails split back into
                // rows.
                userDetail.UserTagsMapping = string.Join(",", _context.UserTagMapping.Where(p => p.RegistrationId == RegistrationId).Select(p => p.TagId).ToList());
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = JsonConvert.SerializeObject(userDetail);
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "User");
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }
        /// <summary>
        /// Soft delete: the row stays, but IsValid false hides it from login, the listings and
        /// every lookup that filters on IsValid. LoginUserId is recorded as ModifiedBy.
        /// </summary>
        public string DeleteUser(long LoginUserId, long RegistrationID)
        {
            if (!_context.Registrations.Any(p => p.RegistrationID == RegistrationID))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "User");
            }
            else
            {
                // Find returns the tracked instance for the id just confirmed by Any; the update
                // then marks the whole row modified.
                var data = _context.Registrations.Find(RegistrationID);
                if (data != null)
                {
                    data.IsValid = false;
                    data.ModifiedBy = LoginUserId;
                    data.ModifiedDate = DateTime.Now;
                    _context.Update(data);
                    if (Convert.ToBoolean(_context.SaveChanges()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataDeleted.Replace("@Type", "User");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotDeleted.Replace("@Type", "User");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "User");
                }
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }
        /// <summary>
        /// Lists valid registrations whose UserType is neither 1 nor 3. The local array's Contains
        /// is turned into a membership test inside the database query.
        /// </summary>
        public string ListOfSubUser()
        {
            int[] NotIncludeList = { 1, 3 };
            if (_context.Registrations.Count(p => p.IsValid == true && !NotIncludeList.Contains(p.UserType)) > 0)
            {
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = JsonConvert.SerializeObject(_context.Registrations.Where(p => p.IsValid == true && !NotIncludeList.Contains(p.UserType)).ToList());
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "User");
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Copies name, username, email, mobile, gender and type from oldprofile onto the stored
        /// row found by oldprofile.RegistrationID. The registrationID parameter is recorded as
        /// ModifiedBy.
        /// </summary>
        public string EditUser(Ml.Registration oldprofile, long registrationID)
        {
            var data = _context.Registrations.Find(oldprofile.RegistrationID);
            if (data == null)
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "User");
            }
            else if (_context.Registrations.Any(p => p.RegistrationID != oldprofile.RegistrationID && p.IsValid == true && p.UserName == oldprofile.UserName))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "User Name");
            }
            else if (_context.Registrations.Any(p => p.RegistrationID != oldprofile.RegistrationID && p.IsValid == true && p.MobileNumber == oldprofile.MobileNumber))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Mobile Number");
            }
            else
            {
                data.Name = oldprofile.Name;
                data.UserName = oldprofile.UserName;
                data.Email = oldprofile.Email;
                data.MobileNumber = oldprofile.MobileNumber;
                data.Gender = oldprofile.Gender;
                data.UserType = oldprofile.UserType;
                data.ModifiedBy = registrationID;
                data.ModifiedDate = DateTime.Now;
                _context.Update(data);
                if (Convert.ToBoolean(_context.SaveChanges()))
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.SuccessMessage = Messages.DataUpdated.Replace("@Type", "User");
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotUpdated.Replace("@Type", "User");
                }
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Marks a user's profile complete, which moves them from the incomplete listings to
        /// ListOfUsers and GetAllUserProfile. When InterestAreaId is given, their tag rows are
        /// replaced by its comma-separated ids, for example "4,9" gives TagId 4 and 9.
        /// </summary>
        public string AddIncompleteDetails(long UserId, string InterestAreaId)
        {
            var data = _context.Registrations.Find(UserId);
            if (data != null)
            {
                if (!string.IsNullOrEmpty(InterestAreaId))
                {
                    // Removal and insertion are only queued and are written by the single
                    // SaveChanges below. AddRange parses every id right away, so a non-number
                    // throws before anything is saved.
                    _context.RemoveRange(_context.UserTagMapping.Where(p => p.RegistrationId == UserId).ToList());
                    _context.AddRange(InterestAreaId.Split(",").Select(val => new Ml.UserTagMapping { RegistrationId = UserId, TagId = Convert.ToInt64(val) }));
                }
                data.IsProfileComplete = true;
                data.ModifiedDate = DateTime.Now;
                _context.Update(data);
                // The count includes the registration row, so a found user normally gives a
                // non-zero result even with no tags.
                if (Convert.ToBoolean(_context.SaveChanges()))
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.SuccessMessage = Messages.DataUpdated.Replace("@Type", "Profile");
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotUpdated.Replace("@Type", "Profile");
                }
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "User");
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Builds a checklist of valid, active tags sorted by name, each flagged IsSelected when
        /// the user has a mapping to it. The user's tag ids are loaded first, so for example
        /// mappings to 2 and 5 return tags 2 and 5 with IsSelected true and all others false.
        /// </summary>
        public string GetAreaOfInterest(long RegistrationId)
        {
            var selected = _context.UserTagMapping.Where(p => p.RegistrationId == RegistrationId).Select(p => p.TagId).ToList();
            var areas = _context.Tags.Where(p => p.IsValid == true && p.IsActive == true).OrderBy(p => p.TagName)
                .Select(p => new Mu.TablesMappingBindingModel { FirstField = RegistrationId, SecondField = p.TagId, DisplayText = p.TagName, IsSelected = selected.Contains(p.TagId) }).ToList();
            ResponseMessage.IsSuccess = true;
            ResponseMessage.Data = JsonConvert.SerializeObject(areas);
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Sets one tag on or off for a user. IsSelected false deletes every mapping row for that
        /// tag and user; true adds a row only when none exists, so repeating a call changes
        /// nothing. Success is reported even when the save wrote no rows.
        /// </summary>
        public string ManageAreaOfInterest(long Id, long RegistrationId, bool IsSelected)
        {
            var mappings = _context.UserTagMapping.Where(p => p.TagId == Id && p.RegistrationId == RegistrationId).ToList();
            if (!IsSelected)
            {
                _context.RemoveRange(mappings);
            }
            else if (mappings.Count == 0)
            {
                _context.Add(new Ml.UserTagMapping { RegistrationId = RegistrationId, TagId = Id });
            }
            _context.SaveChanges();
            ResponseMessage.IsSuccess = true;
            ResponseMessage.SuccessMessage = Messages.DataUpdated.Replace("@Type", "Area of interest");
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// True when an invite row pairs this Guid with this registration, as created by
        /// InviteUser. The row's IsUsed flag is not part of the test.
        /// </summary>
        public async Task<bool> GetClaimsDetailsByGuidRegistrationId(Guid currentGuid, long registrationId)
        {
            return await _context.UserInviteLink.AnyAsync(p => p.UserInviteID == currentGuid && p.RegistrationID == registrationId);
        }

        /// <summary>
        /// Registers a user from the website form inside a transaction. A mobile number already
        /// held by a valid registration is refused. Otherwise the password is stored encrypted, an
        /// empty UserProfile is added, and a verification code is sent for each of mobile and email
        /// that is present and unverified.
        /// </summary>
        public async Task<string> AddWebsiteUser(Ml.Registration registrationData)
        {
            using (IDbContextTransaction Transactions = _context.Database.BeginTransaction())
            {
                if (!await _context.Registrations.Where(p => p.MobileNumber == registrationData.MobileNumber && p.IsValid == true).AnyAsync())
                {
                    // The caller's own entity is changed here, so after the call it holds the
                    // encrypted password, and that is what Data serializes.
                    registrationData.Password = _Encrypt.Encrypt(registrationData.Password);
                    registrationData.IsProfileComplete = false;
                    await _context.AddAsync(registrationData);
                    // The registration is saved before the profile so that
                    // registrationData.RegistrationID holds the stored id when the profile row
                    // refers to it.
                    if (Convert.ToBoolean(_context.SaveChanges()))
                    {
                        Ml.UserProfile userProfile = new Ml.UserProfile();
                        userProfile.RegistrationId = registrationData.RegistrationID;
                        await _context.AddAsync(userProfile);
                        if (Convert.ToBoolean(_context.SaveChanges()))
                        {
                            if (!registrationData.IsMobileVerified && !string.IsNullOrEmpty(registrationData.MobileNumber))
                            {
                                // The helpers save through the same context, so their code rows
                                // join this transaction and are committed with the registration.
                                // The SMS or email itself is sent before Commit runs.
                                InsertIntoVerificationTable(registrationData.RegistrationID, 1);
                            }
                            if (!registrationData.IsEmailVerified && !string.IsNullOrEmpty(registrationData.Email))
                            {
                                InsertIntoVerificationTable(registrationData.RegistrationID, 2);
                            }
                            Transactions.Commit();
                            ResponseMessage.IsSuccess = true;
                            ResponseMessage.SuccessMessage = Messages.UserRegister;
                            ResponseMessage.Data = JsonConvert.SerializeObject(registrationData);
                            ResponseMessage.IsRedirect = true;
                            ResponseMessage.Url = "/account/verifymobile/" + registrationData.RegistrationID.ToString();
                        }
                        else
                        {
                            Transactions.Rollback();
                            ResponseMessage.IsSuccess = false;
                            ResponseMessage.ErrorMessage = Messages.DataNotAdded.Replace("@Type", "User");
                        }
                    }
                }
                else
                {
                    Transactions.Rollback();
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Mobile Number");
                }
                return JsonConvert.SerializeObject(ResponseMessage);
            }
        }

        /// <summary>
        /// Creates a registration for an invited user, with no password handling or verification
        /// codes, plus an unused invite link with a fresh Guid. It commits only after both saves
        /// write rows. Any exception rolls the transaction back and is rethrown.
        /// </summary>
        public async Task<string> InviteUser(Ml.Registration registrationData)
        {
            using (IDbContextTransaction Transactions = _context.Database.BeginTransaction())
            {
                try
                {
                    if (!await _context.Registrations.Where(p => p.MobileNumber == registrationData.MobileNumber && p.IsValid == true).AnyAsync())
                    {
                        registrationData.IsProfileComplete = false;
                        await _context.AddAsync(registrationData);
                        // If either save writes nothing, this branch sets neither Commit nor any
                        // response value, and the transaction is dropped when the using block
                        // disposes it.
                        if (Convert.ToBoolean(_context.SaveChanges()))
                        {
                            Ml.UserInviteLink userInviteLink = new Ml.UserInviteLink
                            {
                                RegistrationID = registrationData.RegistrationID,
                                IsUsed = false,
                                UserInviteID = Guid.NewGuid()
                            };
                            await _context.AddAsync(userInviteLink);
                            if (Convert.ToBoolean(_context.SaveChanges()))
                            {
                                Transactions.Commit();
                                ResponseMessage.IsSuccess = true;
                                ResponseMessage.SuccessMessage = Messages.UserRegister;
                                ResponseMessage.Data = JsonConvert.SerializeObject(registrationData);
                            }
                        }
                    }
                    else
                    {
                        Transactions.Rollback();
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Mobile Number");
                    }
                }
                catch (Exception)
                {
                    Transactions.Rollback();
                    throw;
                }
                return JsonConvert.SerializeObject(ResponseMessage);
            }
        }
        /// <summary>
        /// Checks a mobile (Type 1) or email (Type 2) code for a user. The code must exist for that
        /// user and type, be unused, and have an ExpiryDate at or after now. On success it marks
        /// the code used, sets the matching verified flag, and starts the other channel's
        /// verification if that one is still pending.
        /// </summary>
        public async Task<string> VerifyOtp(long RegistrationId, int OTP, int Type)
        {
            if (await _context.Registrations.Where(p => p.RegistrationID == RegistrationId).AnyAsync())
            {
                // A code that InsertIntoVerificationTable already replaced is marked used, so
                // typing it now fails with OTPExpire rather than OTPWrong.
                if (await _context.MobileEmailVerifications.Where(p => p.RegistrationId == RegistrationId && p.OTP == OTP && p.Type == Type).AnyAsync())
                {
                    var data = await _context.MobileEmailVerifications.Where(p => p.RegistrationId == RegistrationId && p.OTP == OTP && p.Type == Type).FirstOrDefaultAsync();
                    if (!data.IsUsed && data.ExpiryDate >= DateTime.Now)
                    {
                        data.IsUsed = true;
                        data.ModifiedBy = RegistrationId;
                        data.ModifiedDate = DateTime.Now;
                        var d = _context.Registrations.Find(RegistrationId);
                        // Any other Type still marks the code used but sets neither verified flag.
                        if (Type == 1)
                        {
                            d.IsMobileVerified = true;
                        }
                        else if (Type == 2)
                        {
                            d.IsEmailVerified = true; ;
                        }
                        _context.Update(d);
                        // The code row is tracked from its query, so this one save writes both the
                        // used code and the registration flag.
                        if (Convert.ToBoolean(_context.SaveChanges()))
                        {
                            // Example: a user with an unverified email on file passes Type 1, gets
                            // an email code and is sent to verifyemail. When that code then passes
                            // as Type 2, mobile is already verified, so Url points to the profile
                            // page.
                            if (Type == 1 && !d.IsEmailVerified && !string.IsNullOrEmpty(d.Email))
                            {
                                InsertIntoVerificationTable(d.RegistrationID, 2);
                                ResponseMessage.Url = "/account/verifyemail/" + d.RegistrationID.ToString();
                            }
                            else if (Type == 2 && !d.IsMobileVerified && !string.IsNullOrEmpty(d.MobileNumber))
                            {
                                InsertIntoVerificationTable(d.RegistrationID, 1);
                                ResponseMessage.Url = "/account/verifymobile/" + d.RegistrationID.ToString();
                            }
                            else
                            {
                                ResponseMessage.Url = "/account/userprofile/" + d.RegistrationID.ToString();
                            }
                            ResponseMessage.IsSuccess = true;
                            ResponseMessage.SuccessMessage = Messages.UserRegister;
                            ResponseMessage.Data = JsonConvert.SerializeObject(d);
                            ResponseMessage.IsRedirect = true;
                        }
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.OTPExpire;
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.OTPWrong;
                }
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "User");
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Completes code sign-in. It checks the login code the same way VerifyOtp checks
        /// verification codes, marks it used and returns a LoginSession in Data. A user who is not
        /// type 1 goes to email verification first, then to first-time profile setup while Name is
        /// empty, and otherwise to their profile page.
        /// </summary>
        public async Task<string> VerifyLoginOtp(long RegistrationId, int OTP)
        {
            if (await _context.Registrations.Where(p => p.RegistrationID == RegistrationId).AnyAsync())
            {
                if (await _context.LoginOtps.Where(p => p.RegistrationId == RegistrationId && p.OTP == OTP).AnyAsync())
                {
                    // If several rows share the same code for this user, only the first one
                    // returned is checked and used.
                    var data = await _context.LoginOtps.Where(p => p.RegistrationId == RegistrationId && p.OTP == OTP).FirstOrDefaultAsync();
                    if (!data.IsUsed && data.ExpiryDate >= DateTime.Now)
                    {
                        data.IsUsed = true;
                        data.ModifiedBy = RegistrationId;
                        data.ModifiedDate = DateTime.Now;
                        // The registration is passed to Update unchanged. Because Update marks all
                        // its columns modified, the save count is non-zero, and the tracked
                        // used-code row is written in the same save.
                        var d = _context.Registrations.Find(RegistrationId);
                        _context.Update(d);
                        if (Convert.ToBoolean(_context.SaveChanges()))
                        {
                            Mr.LoginSession SessionUser = new Mr.LoginSession() { Email = d.Email, Mobile = d.MobileNumber, Id = d.RegistrationID, Name = d.Name, UserType = d.UserType };
                            if (d.UserType == 1)
                            {
                                ResponseMessage.Url = "/account/admindashboard";
                            }
                            else
                            {
                                if (!d.IsEmailVerified && !string.IsNullOrEmpty(d.Email))
                                {
                                    InsertIntoVerificationTable(d.RegistrationID, 2);
                                    ResponseMessage.Url = "/account/verifyemail/" + d.RegistrationID.ToString();
                                }
                                else if (string.IsNullOrEmpty(d.Name))
                                {
                                    // Users created by SendOTPForLogin have no Name yet, so they
                                    // are routed here until UserFirstTimeUpdate fills it in.
                                    ResponseMessage.Url = "/account/UpdateFirstTimeProfile/" + d.RegistrationID.ToString();
                                }
                                else
                                {
                                    ResponseMessage.Url = "/account/userprofile/" + d.RegistrationID.ToString();
                                }
                            }
                            ResponseMessage.IsSuccess = true;
                            ResponseMessage.SuccessMessage = Messages.UserRegister;
                            ResponseMessage.Data = JsonConvert.SerializeObject(SessionUser);
                            ResponseMessage.IsRedirect = true;
                        }
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.OTPExpire;
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.OTPWrong;
                }
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "User");
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Sends a fresh verification code for an existing registration.
        /// InsertIntoVerificationTable first invalidates the user's earlier unused codes of the
        /// same type.
        /// </summary>
        public async Task<string> ResendOtp(long RegistrationId, int Type)
        {
            if (await _context.Registrations.Where(p => p.RegistrationID == RegistrationId).AnyAsync())
            {
                // Any Type other than 1 is treated as email, both in the code that is sent and in
                // the message wording.
                if (Type == 1)
                {
                    InsertIntoVerificationTable(RegistrationId, Type);
                    ResponseMessage.SuccessMessage = Messages.OTPSent.Replace("@Type", "Mobile");
                }
                else
                {
                    InsertIntoVerificationTable(RegistrationId, Type);
                    ResponseMessage.SuccessMessage = Messages.OTPSent.Replace("@Type", "Email");
                }

                ResponseMessage.IsSuccess = true;
                ResponseMessage.IsRedirect = false;
            }
            else
            {
                ResponseMessage.IsSuccess = false;
                if (Type == 1)
                {
                    ResponseMessage.ErrorMessage = Messages.OTPSent.Replace("@Type", "Mobile");
                }
                else
                {
                    ResponseMessage.ErrorMessage = Messages.OTPSent.Replace("@Type", "Email");
                }

            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Looks for a valid registration by exact mobile number, with no trimming or lower-casing
        /// as in the login lookups, and returns the first match in Data.
        /// </summary>
        public async Task<string> CheckIfUserExists(string MobileNumber)
        {
            if (await _context.Registrations.Where(p => p.MobileNumber == MobileNumber && p.IsValid == true).AnyAsync())
            {
                ResponseMessage.IsSuccess = true;
                ResponseMessage.Data = JsonConvert.SerializeObject(await _context.Registrations.Where(p => p.MobileNumber == MobileNumber && p.IsValid == true).FirstOrDefaultAsync()); 
            }
            else
            {
                ResponseMessage.IsSuccess = false;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        #region Other Functions
        /// <summary>
        /// Issues a new verification code for one channel. The user's earlier unused codes of the
        /// same Type are marked used and invalid, so only the newest can pass VerifyOtp. The new
        /// code is saved, then sent by SMS for the mobile type and by email otherwise.
        /// </summary>
        private void InsertIntoVerificationTable(long RegistrationId, int Type)
        {
            var OldData = _context.MobileEmailVerifications.Where(p => p.IsUsed == false && p.RegistrationId == RegistrationId && p.Type == Type).ToList();
            OldData.ForEach(p =>
            {
                p.IsUsed = true;
                p.IsValid = false;
            });
            Ml.MobileEmailVerifications mobileEmailVerification = new Ml.MobileEmailVerifications
            {
                OTP = RandomNumberGenerator.GetInt32(1000, 9999),
                RegistrationId = RegistrationId,
                Type = Type
            };
            _context.UpdateRange(OldData);
            _context.Add(mobileEmailVerification);
            // Saving before sending means VerifyOtp can accept the code as soon as the message
            // arrives. If sending then throws, the code stays stored.
            _context.SaveChanges();
            var RegistrationData = _context.Registrations.Find(RegistrationId);
            // Type is compared with MobileVerification.Mobile; every other value takes the email
            // branch.
            if (Type == (int)MobileVerification.Mobile)
            {
                string MessageToBeSent = "Your mobile verification OTP is " + mobileEmailVerification.OTP.ToString();
                SMSSend.SendMobile(RegistrationData.MobileNumber, MessageToBeSent, "YOUR_SMS_ENTITY_ID", "YOUR_SMS_TEMPLATE_ID");
            }
            else
            {
                SendOTPEmailModel emailmodel = new SendOTPEmailModel
                {
                    Email = RegistrationData.Email,
                    Name = RegistrationData.Name,
                    OTP = mobileEmailVerification.OTP.ToString()
                };
                // The async email send is waited on synchronously, so this helper returns only
                // after the mail call has finished or thrown.
                _EmailService.SendOTPEmailAsync(emailmodel).GetAwaiter().GetResult();
            }
        }
        /// <summary>
        /// Issues or reissues a login code. Unused codes already past ExpiryDate are marked used
        /// and invalid. If an unused code is still live, that same code is resent with ExpiryDate
        /// moved to 15 minutes from now; otherwise a new four-digit code from 1000 to 9998 is
        /// added. Example: a code still unused when the user asks again at 10:05 is sent again and
        /// stays valid until 10:20.
        /// </summary>
        private void InsertIntoLoginOTPTable(long RegistrationId)
        {
            var OldData = _context.LoginOtps.Where(p => p.IsUsed == false && p.RegistrationId == RegistrationId && p.ExpiryDate <= DateTime.Now).ToList();
            OldData.ForEach(p =>
            {
                p.IsUsed = true;
                p.IsValid = false;
            });
            _context.UpdateRange(OldData);
            Ml.LoginOtps LoginOtps = new Ml.LoginOtps();
            // The existence check and the fetch use the same filter; if several live codes exist,
            // only the first one returned is extended and sent.
            if (_context.LoginOtps.Where(p => p.IsUsed == false && p.RegistrationId == RegistrationId && p.ExpiryDate >= DateTime.Now).Any())
            {
                LoginOtps = _context.LoginOtps.Where(p => p.IsUsed == false && p.RegistrationId == RegistrationId && p.ExpiryDate >= DateTime.Now).FirstOrDefault();
                LoginOtps.ExpiryDate = DateTime.Now.AddMinutes(15);
                _context.Update(LoginOtps);
            }
            else
            {
                LoginOtps.RegistrationId = RegistrationId;
                LoginOtps.OTP = RandomNumberGenerator.GetInt32(1000, 9999);
                _context.Add(LoginOtps);

            }
            _context.UpdateRange(OldData);
            // One save writes the expired-code updates and the new or extended code together,
            // before the SMS goes out.
            _context.SaveChanges();
            var RegistrationData = _context.Registrations.Find(RegistrationId);
            // The text carries whichever code was chosen above: the reused one when a live code
            // existed, the new one otherwise.
            string MessageToBeSent = "Your profile details are updated for Login OTP is " + LoginOtps.OTP.ToString();
            SMSSend.SendMobile(RegistrationData.MobileNumber, MessageToBeSent, "YOUR_SMS_ENTITY_ID", "YOUR_SMS_TEMPLATE_ID");
        }
        #endregion
    }
}
