/*
 * Supports the business operations behind public user profiles. It adds, edits, fetches and
 * soft-deletes a user's achievements, testimonials and services; it builds profile views from a
 * user name or a profile URL; it lists and filters profiles; and it stores contact-us entries.
 * Every method works through the injected Entity Framework DatabaseContext and records its outcome
 * on one ResponseModel held in a field, then returns that model as a JSON string. Deletions set
 * IsValid to false instead of removing rows, and the list queries and duplicate checks filter on
 * IsValid, so retired rows stay in the tables but drop out of those results. Database and parsing
 * exceptions propagate to the caller; no method turns them into a failed response.
 */
using DatabaseLib;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Options;
using ModelLib.DatabaseModels;
using ModelLib.DatabaseResponse;
using ModelLib.ResponseModel;
using ModelLib.UtilityModel;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UtilityLib;
using UtilityLib.Extensions;
using UtilityLib.StaticMessages;

namespace BusinessLib.UserProfileData
{
    /// <summary>
    /// Implements IUserProfile. Each instance holds one DatabaseContext and one ResponseModel, so
    /// every call on the same instance writes into the same response object. Any response property
    /// that a call does not assign keeps whatever value an earlier call on that instance left
    /// there.
    /// </summary>
    public class UserProfileService : IUserProfile
    {
        /// <summary>
        /// Context used for every query and save. Entities added or changed by a method stay
        /// tracked on it until SaveChangesAsync writes them.
        /// </summary>
        private readonly DatabaseContext _context;
        /// <summary>
        /// Shared result object. Each method sets IsSuccess together with Data, SuccessMessage or
        /// ErrorMessage, then returns the serialized form of this object.
        /// </summary>
        private readonly ResponseModel ResponseMessage = new ResponseModel();
        /// <summary>
        /// Settings taken from IOptions in the constructor and stored as plain values.
        /// </summary>
        private WebLinkConfiguration Weblinks { get; }

        private Configration Configration { get; }

        public UserProfileService(DatabaseContext DatabaseContext, IOptions<WebLinkConfiguration> Weblinks, IOptions<Configration> Configration)
        {
            this._context = DatabaseContext;
            // Value is read once here and stored, so later changes to the options source are not
            // seen through this property.
            this.Weblinks = Weblinks.Value;
            this.Configration = Configration.Value;
        }

        /// <summary>
        /// This method is used to add Achivement.
        /// </summary>
        /// <param name="Title"></param>
        /// <param name="RegistrationId"></param>
        /// <param name="Description"></param>
        /// <param name="AchivementImage"></param>
        /// <returns></returns>
        public async Task<string> AddAchivement(string Title, long RegistrationId, string Description, string AchivementImage)
        {
            try
            {
                // Duplicate guard. A title is taken only if the same user already has a
                // still-valid achievement with exactly that title, so a title freed by a soft
                // delete can be reused.
                if (!await _context.UserAchievements.Where(p => p.Title == Title && p.RegistrationId == RegistrationId && p.IsValid == true).AnyAsync())
                {
                    // Only the title, owner, text, image and audit ids are set here; every other
                    // column takes whatever default the entity or the database supplies.
                    var achivements = new UserAchievements()
                    {
                        Title = Title,
                        RegistrationId = RegistrationId,
                        Description = Description,
                        AchievementImage = AchivementImage,
                        CreatedBy = RegistrationId,
                        ModifiedBy = RegistrationId
                    };
                    await _context.AddAsync(achivements);
                    // SaveChangesAsync returns the number of rows written, and Convert.ToBoolean
                    // maps 0 to false and any other count to true. If it returns 0, this method
                    // assigns no response fields at all.
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        // Serialized after the save, so any value the database generated for the
                        // new row has already been written back to the entity and appears in Data.
                        ResponseMessage.Data = JsonConvert.SerializeObject(achivements);
                        ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Achivement");
                    }
                }
                else
                {
                    // A valid achievement with the same title for this user already exists, so
                    // nothing is added and only the failure is reported.
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Achivement");
                }

            }
            catch (Exception ex)
            {
                // Rethrows the same exception with its stack trace; nothing is logged or converted
                // on the way out.
                throw;
            }
            // Data is itself a JSON string, so in the returned text it appears as an escaped
            // string inside the outer JSON object.
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// This method is used to edit Achivement
        /// </summary>
        /// <param name="AchievementId"></param>
        /// <param name="Title"></param>
        /// <param name="RegistrationId"></param>
        /// <param name="Description"></param>
        /// <param name="AchivementImage"></param>
        /// <returns></returns>
        public async Task<string> EditAchivement(long AchievementId, string Title, long RegistrationId, string Description, string AchivementImage)
        {
            try
            {
                // The lookup uses the key alone. The record is edited whatever its owner or
                // IsValid flag, and RegistrationId is stored only as ModifiedBy.
                var achivement = await _context.UserAchievements.Where(p => p.AchievementID == AchievementId).FirstOrDefaultAsync();
                if (achivement != null)
                {
                    achivement.Title = Title;
                    achivement.Description = Description;
                    achivement.ModifiedBy = RegistrationId;
                    // ModifiedDate is set from the server's local clock through DateTime.Now.
                    achivement.ModifiedDate = DateTime.Now;
                    // A null or empty image means the stored image is kept, so text can be changed
                    // without sending the image again. Any other value replaces the stored image.
                    if (AchivementImage == "" || AchivementImage == null)
                    {
                        achivement.AchievementImage = achivement.AchievementImage;
                    }
                    else
                    {
                        achivement.AchievementImage = AchivementImage;
                    }
                    // Update marks every property of the entity as modified, so all columns are
                    // written, not only the ones changed above.
                    _context.Update(achivement);
                    // A zero row count is reported as a failed update rather than thrown.
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataUpdated.Replace("@Type", "Achivement");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotUpdated.Replace("@Type", "Achivement");
                    }

                }
                else
                {
                    // No achievement has this key; no change is attempted.
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Achivement");
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// Get Achivement By Id
        /// </summary>
        /// <param name="AchievementId"></param>
        /// <returns></returns>
        public async Task<string> GetAchivementById(long AchievementId)
        {
            try
            {
                // Found by key regardless of IsValid, so a soft-deleted achievement is still
                // returned here.
                var achivement = await _context.UserAchievements.Where(p => p.AchievementID == AchievementId).FirstOrDefaultAsync();
                if (achivement != null)
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = JsonConvert.SerializeObject(achivement);
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    // Reports the missing record with the NoDataFound message, while the edit and
                    // delete methods use DataNotFound.
                    ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "Achivement");
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// This method is used to delete Achievement
        /// </summary>
        /// <param name="AchievementId"></param>
        /// <param name="registrationId"></param>
        /// <returns></returns>
        public async Task<string> DeleteAchievement(long AchievementId, long registrationId)
        {
            // Ownership check: the id must belong to registrationId, and a record owned by another
            // user gets the same not-found reply as a missing one. IsValid is not checked, so
            // deleting an already-deleted record runs again and refreshes its modified fields.
            // There is no try block here, so exceptions propagate directly, just as the rethrows
            // do elsewhere.
            if (!await _context.UserAchievements.AnyAsync(p => p.AchievementID == AchievementId && p.RegistrationId == registrationId))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Achievement");
            }
            else
            {
                // FindAsync searches by primary key and can return an entity already tracked by
                // this context without querying the database again.
                var achievements =
                    await _context.UserAchievements.FindAsync(AchievementId);
                // Covers the row disappearing between the existence check and this lookup.
                if (achievements != null)
                {
                    // Soft delete: the row stays in the table, but IsValid false removes it from
                    // the IsValid-filtered lists and from the duplicate check in AddAchivement.
                    achievements.IsValid = false;
                    achievements.ModifiedBy = registrationId;
                    achievements.ModifiedDate = DateTime.Now;
                    _context.Update(achievements);
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataDeleted.Replace("@Type", "Achievement");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotDeleted.Replace("@Type", "Achievement");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Achievement");
                }
            }
            // Every branch above has set IsSuccess and one message before this serialization.
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// This method is used to add Testimonial.
        /// </summary>
        /// <param name="Name"></param>
        /// <param name="RegistrationId"></param>
        /// <param name="Description"></param>
        /// <param name="Image"></param>
        /// <returns></returns>
        public async Task<string> AddTestimonial(string Name, long RegistrationId, string Description, string Image)
        {
            try
            {
                // Same duplicate rule as for achievements, keyed on Name instead of Title, per
                // user and among valid rows only.
                if (!await _context.UserTestimonials.Where(p => p.Name == Name && p.RegistrationId == RegistrationId && p.IsValid == true).AnyAsync())
                {
                    var testimonial = new UserTestimonials()
                    {
                        Name = Name,
                        RegistrationId = RegistrationId,
                        Description = Description,
                        Image = Image,
                        CreatedBy = RegistrationId,
                        ModifiedBy = RegistrationId
                    };
                    // The new testimonial is tracked by the context here and written by the
                    // SaveChangesAsync call that follows.
                    await _context.AddAsync(testimonial);
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        // Data holds the saved entity as JSON, including any values the database
                        // filled in.
                        ResponseMessage.Data = JsonConvert.SerializeObject(testimonial);
                        ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Testimonial");
                    }
                }
                else
                {
                    // A valid testimonial with this Name already exists for the user, so nothing
                    // is added.
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Testimonial");
                }

            }
            catch (Exception ex)
            {
                throw;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// This method is used to edit Testimonials
        /// </summary>
        /// <param name="TestimonialID"></param>
        /// <param name="Name"></param>
        /// <param name="RegistrationId"></param>
        /// <param name="Description"></param>
        /// <param name="Image"></param>
        /// <returns></returns>
        public async Task<string> EditTestimonial(long TestimonialID, string Name, long RegistrationId, string Description, string Image)
        {
            try
            {
                // Key-only lookup, as in EditAchivement: owner and IsValid are not checked.
                var testimonials = await _context.UserTestimonials.Where(p => p.TestimonialID == TestimonialID).FirstOrDefaultAsync();
                if (testimonials != null)
                {
                    testimonials.Name = Name;
                    testimonials.Description = Description;
                    testimonials.ModifiedBy = RegistrationId;
                    testimonials.ModifiedDate = DateTime.Now;
                    // An empty or null Image keeps the stored image; any other value overwrites
                    // it.
                    if (Image == "" || Image == null)
                    {
                        testimonials.Image = testimonials.Image;
                    }
                    else
                    {
                        testimonials.Image = Image;
                    }

                    // All columns of the testimonial are marked modified and written on save.
                    _context.Update(testimonials);
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataUpdated.Replace("@Type", "Testimonial");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotUpdated.Replace("@Type", "Testimonial");
                    }

                }
                else
                {
                    // No testimonial with this key exists.
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Testimonial");
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// get Testimonial By Id
        /// </summary>
        /// <param name="TestimonialId"></param>
        /// <returns></returns>
        public async Task<string> GetTestimonialById(long TestimonialId)
        {
            try
            {
                // Returns the testimonial by key even if it has been soft-deleted.
                var testimonial = await _context.UserTestimonials.Where(p => p.TestimonialID == TestimonialId).FirstOrDefaultAsync();
                if (testimonial != null)
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = JsonConvert.SerializeObject(testimonial);
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "Testimonial");
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// This method is used to delete Testimonial
        /// </summary>
        /// <param name="TestimonialId"></param>
        /// <param name="registrationId"></param>
        /// <returns></returns>
        public async Task<string> DeleteTestimonial(long TestimonialId, long registrationId)
        {
            // The testimonial must belong to registrationId. Otherwise the reply is DataNotFound,
            // the same as for a missing id.
            if (!await _context.UserTestimonials.AnyAsync(p => p.TestimonialID == TestimonialId && p.RegistrationId == registrationId))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Testimonial");
            }
            else
            {
                var testimonial =
                    await _context.UserTestimonials.FindAsync(TestimonialId);
                if (testimonial != null)
                {
                    // Soft delete, as for achievements: IsValid false plus the modifier and time.
                    testimonial.IsValid = false;
                    testimonial.ModifiedBy = registrationId;
                    testimonial.ModifiedDate = DateTime.Now;
                    _context.Update(testimonial);
                    // Zero rows written gives the DataNotDeleted message instead of an exception.
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataDeleted.Replace("@Type", "Testimonial");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotDeleted.Replace("@Type", "Testimonial");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Testimonial");
                }
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }


        /// <summary>
        /// This method is used to add Services.
        /// </summary>
        /// <param name="Title"></param>
        /// <param name="RegistrationId"></param>
        /// <param name="PriceRange"></param>
        /// <param name="Description"></param>
        /// <param name="ServiceImage"></param>
        /// <returns></returns>
        public async Task<string> AddServices(string Title, long RegistrationId, int PriceRange, string Description, string ServiceImage)
        {
            try
            {
                // Duplicate rule for services: same Title, same user and still valid. PriceRange
                // does not take part in the check.
                if (!await _context.UserServices.Where(p => p.Title == Title && p.RegistrationId == RegistrationId && p.IsValid == true).AnyAsync())
                {
                    var service = new UserServices()
                    {
                        Title = Title,
                        RegistrationId = RegistrationId,
                        PriceRange = PriceRange,
                        Description = Description,
                        ServiceImage = ServiceImage,
                        CreatedBy = RegistrationId,
                        ModifiedBy = RegistrationId
                    };
                    // Adds the service to the context; it is inserted by the following save.
                    await _context.AddAsync(service);
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.Data = JsonConvert.SerializeObject(service);
                        // On success, Data carries the saved service as JSON and SuccessMessage
                        // the added text.
                        ResponseMessage.SuccessMessage = Messages.DataAdded.Replace("@Type", "Services");
                    }
                }
                else
                {
                    // A valid service with this title already exists for the user.
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.AlreadyExists.Replace("@Type", "Services");
                }

            }
            catch (Exception ex)
            {
                throw;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// This method is used to edit Services
        /// </summary>
        /// <param name="ServiceId"></param>
        /// <param name="Title"></param>
        /// <param name="RegistrationId"></param>
        /// <param name="PriceRange"></param>
        /// <param name="Description"></param>
        /// <param name="ServiceImage"></param>
        /// <returns></returns>
        public async Task<string> EditServices(long ServiceId, string Title, long RegistrationId, int PriceRange, string Description, string ServiceImage)
        {
            try
            {
                // Looked up by ServicesID alone, with no owner or validity check.
                var services = await _context.UserServices.Where(p => p.ServicesID == ServiceId).FirstOrDefaultAsync();
                if (services != null)
                {
                    services.Title = Title;
                    // PriceRange is stored as given; SearchUserByName filters on the profile's
                    // Pricerange column, not on these service rows.
                    services.PriceRange = PriceRange;
                    services.Description = Description;
                    services.ModifiedBy = RegistrationId;
                    services.ModifiedDate = DateTime.Now;
                    // Null or empty ServiceImage leaves the current image in place; any other
                    // value replaces it.
                    if (ServiceImage == "" || ServiceImage == null)
                    {
                        services.ServiceImage = services.ServiceImage;
                    }
                    else
                    {
                        services.ServiceImage = ServiceImage;
                    }

                    // Marks every service column as modified before the save.
                    _context.Update(services);
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataUpdated.Replace("@Type", "Service");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotUpdated.Replace("@Type", "Service");
                    }

                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Services");
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// get Services By Id
        /// </summary>
        /// <param name="ServiceId"></param>
        /// <returns></returns>
        public async Task<string> GetServiceById(long ServiceId)
        {
            try
            {
                // Fetches the service by key, including soft-deleted ones.
                var service = await _context.UserServices.Where(p => p.ServicesID == ServiceId).FirstOrDefaultAsync();
                if (service != null)
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = JsonConvert.SerializeObject(service);
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "Services");
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// This method is used to delete services
        /// </summary>
        /// <param name="ServiceId"></param>
        /// <param name="registrationId"></param>
        public async Task<string> DeleteService(long ServiceId, long registrationId)
        {
            // Requires the service to belong to registrationId before it is retired.
            if (!await _context.UserServices.AnyAsync(p => p.ServicesID == ServiceId && p.RegistrationId == registrationId))
            {
                ResponseMessage.IsSuccess = false;
                ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Service");
            }
            else
            {
                var services =
                    await _context.UserServices.FindAsync(ServiceId);
                if (services != null)
                {
                    // Soft delete: the row is kept, flagged invalid and stamped with who changed
                    // it and when.
                    services.IsValid = false;
                    services.ModifiedBy = registrationId;
                    services.ModifiedDate = DateTime.Now;
                    _context.Update(services);
                    if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                    {
                        ResponseMessage.IsSuccess = true;
                        ResponseMessage.SuccessMessage = Messages.DataDeleted.Replace("@Type", "Service");
                    }
                    else
                    {
                        ResponseMessage.IsSuccess = false;
                        ResponseMessage.ErrorMessage = Messages.DataNotDeleted.Replace("@Type", "Service");
                    }
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "Service");
                }
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }
        /// <summary>
        /// Builds a full public profile from a user name. The Url argument is compared with
        /// Registration.UserName, not with the profile's Url column.
        /// </summary>
        public async Task<string> GetIdByData(string Url)
        {
            try
            {
                // Read without tracking because only the RegistrationID of this row is used below.
                var registration = await _context.Registrations.Where(p => p.UserName == Url).AsNoTracking().FirstOrDefaultAsync();
                if (registration != null)
                {
                    // Each part is loaded with its own synchronous query keyed by the
                    // RegistrationID found above, and Registration is fetched again rather than
                    // reusing the row already read. UserProfile and UserProfiles run the same
                    // query, the first untracked and the second tracked. The services,
                    // achievements and testimonials lists keep only valid rows, newest
                    // ModifiedDate first.
                    var user = new UserDetail
                    {
                        Registration = _context.Registrations
                                    .Where(p => p.RegistrationID == registration.RegistrationID).AsNoTracking().FirstOrDefault(),

                        UserProfile = _context.UserProfile
                                    .Where(p => p.RegistrationId == registration.RegistrationID).AsNoTracking().FirstOrDefault(),
                        UserProfiles = _context.UserProfile
                                    .Where(p => p.RegistrationId == registration.RegistrationID).FirstOrDefault(),
                        UserServices = _context.UserServices
                                    .Where(p => p.RegistrationId == registration.RegistrationID && p.IsValid == true).OrderByDescending(p => p.ModifiedDate).ToList(),
                        UserAchievements = _context.UserAchievements
                                    .Where(p => p.RegistrationId == registration.RegistrationID && p.IsValid == true).OrderByDescending(p => p.ModifiedDate).ToList(),
                        UserTestimonials = _context.UserTestimonials
                                    .Where(p => p.RegistrationId == registration.RegistrationID && p.IsValid == true).OrderByDescending(p => p.ModifiedDate).ToList()
                    };
                    // Reached only when the user name matched, even if the profile is null or the
                    // lists are empty.
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.Data = JsonConvert.SerializeObject(user);
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    // No registration has this UserName.
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "User");
                }

                return JsonConvert.SerializeObject(ResponseMessage);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// This method is used to get list
        /// </summary>
        public async Task<string> ListUsers()
        {
            try
            {
                var profilelist = new UserListForFrontEnd();
                // Include loads each profile's Registration so it can be filtered on and returned.
                // Profiles are dropped when their registration is not valid or has a null or empty
                // UserName.
                profilelist.AllUser = await _context.UserProfile.AsNoTracking().Include(p => p.Registration)
                    .Where(p => p.Registration.IsValid == true)
                    .Where(p => !string.IsNullOrEmpty(p.Registration.UserName))
                    .ToListAsync();

                // Success depends on whether any valid registration exists, not on the list just
                // built. For example, if every valid registration lacks a UserName, the reply is
                // success with an empty AllUser list.
                if (_context.Registrations.Any(p => p.IsValid == true))
                {
                    ResponseMessage.IsSuccess = true;
                    // Uses the SerializeObjectWithLoopHandling extension instead of JsonConvert,
                    // for this Data and for the returned response.
                    ResponseMessage.Data = profilelist.SerializeObjectWithLoopHandling();
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "User");
                }
            }
            catch (Exception ex)
            {

                throw;
            }
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }

        /// <summary>
        /// This method is used to get user details
        /// </summary>
        /// <param name="RegistrationId"></param>  
        public async Task<string> UserDetail(long RegistrationId)
        {
            try
            {
                // The existence test counts the user's profiles whatever their IsValid flag, while
                // the data query keeps only valid ones. A user whose only profile is invalid
                // therefore gets success with an empty list.
                if (_context.UserProfile.Where(p => p.RegistrationId == RegistrationId).Count() > 0)
                {
                    ResponseMessage.IsSuccess = true;
                    // Profiles are read untracked and serialized with
                    // SerializeObjectWithLoopHandling before being stored in Data.
                    ResponseMessage.Data = (await _context.UserProfile.AsNoTracking().Where(p => p.IsValid == true && p.RegistrationId == RegistrationId)
                        .ToListAsync()).SerializeObjectWithLoopHandling();
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "Blogs");
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// This method is used to add new Contact Us
        /// </summary>
        /// <param name="contactus"></param>
        /// <returns></returns>
        public async Task<string> AddContactUs(ContactUs contactus)
        {
            try
            {
                // The caller's entity is added exactly as given; no duplicate or field checks are
                // made here.
                await _context.AddAsync(contactus);
                // One written row or more counts as added; zero gives the DataNotAdded message.
                if (Convert.ToBoolean(await _context.SaveChangesAsync()))
                {
                    ResponseMessage.IsSuccess = true;
                    ResponseMessage.SuccessMessage = Messages.DataAdded.Replace("@Type", "ContactUs");
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotAdded.Replace("@Type", "ContactUs");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return JsonConvert.SerializeObject(ResponseMessage);
        }

        /// <summary>
        /// To get list based on user type
        /// </summary>
        /// <returns></returns>
        public async Task<string> ListByUserType(int typeId, string Name)
        {
            
            try
            {
                // The gate counts valid profiles of every user type, so it can pass while the
                // typeId-filtered list below is empty.
                if (await _context.UserProfile.CountAsync(p => p.IsValid == true) > 0)
                {
                    UserDetail userdetail = new UserDetail();
                    // Returns valid profiles whose registration has UserType equal to typeId, with
                    // Registration, states and cities loaded.
                    userdetail.UserProfileList = await _context.UserProfile.Include(p => p.Registration)
                        .Include(p => p.states).Include(p => p.cities).Where(p => p.IsValid == true && p.Registration.UserType == typeId).ToListAsync();
                    // All tag mappings are returned with their Tag, not only those of the listed
                    // profiles. Pairing mappings with profiles happens wherever the response is
                    // read.
                    userdetail.UserTagsMappingList = await _context.UserTagMapping.Include(p => p.Tag).ToListAsync();
                    ResponseMessage.IsSuccess = true;
                    // Serialized with JsonConvert directly, unlike ListUsers and
                    // UserTagMappingList.
                    ResponseMessage.Data = JsonConvert.SerializeObject(userdetail);
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "Data");
                }

                // The response is returned from inside the try, on both the found and the empty
                // branch.
                return JsonConvert.SerializeObject(ResponseMessage);
            }
            catch (Exception ex)
            {

                throw ex;
            }

        }

        /// <summary>
        /// To get user details by url
        /// </summary>
        /// <param name="Url"></param>
        /// <returns></returns>
        public async Task<string> UserDataByUrl(string Url)
        {
            try
            {
                // Matches the profile's own Url column, unlike GetIdByData, which uses
                // Registration.UserName. Only valid profiles qualify, and the first one is taken
                // if several share the Url.
                UserDetail data = new UserDetail
                {
                    UserProfile = await _context.UserProfile.Include(p => p.Registration)
                        .Include(p => p.states).Include(p => p.cities).Where(p => p.IsValid == true && p.Url == Url).FirstOrDefaultAsync()
                };
                // Returns early so the image query below never runs against a missing profile.
                if (data.UserProfile == null)
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.DataNotFound.Replace("@Type", "User");
                    return JsonConvert.SerializeObject(ResponseMessage);
                }

                // Uploads are linked to the user through CreatedBy equal to the profile's
                // RegistrationId, and only valid uploads are kept.
                data.ImageUploadslist = await _context.ImageUploads.Where(p => p.CreatedBy == data.UserProfile.RegistrationId && p.IsValid == true).ToListAsync();
                ResponseMessage.Data = JsonConvert.SerializeObject(data);
                ResponseMessage.IsSuccess = true;
                return JsonConvert.SerializeObject(ResponseMessage);
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// To search User by UserName/Tags
        /// </summary>
        /// <returns></returns>
        public async Task<string> SearchUserByName(string userName, int typeId, string Tags, string Price, int rating)
        {
            try
            {
                // Starts from valid profiles of the given user type and narrows the query with
                // each filter that is supplied. The profile query runs only at ToListAsync, while
                // the tag lookup runs as a separate query on its own.
                var data = _context.UserProfile.Include(p => p.Registration).Include(p => p.states)
                    .Include(p => p.cities).Where(p => p.IsValid == true && p.Registration.UserType == typeId).AsQueryable();

                // A null or empty userName skips this filter. Otherwise the trimmed registration
                // Name must contain the text.
                if (!string.IsNullOrEmpty(userName))
                {
                    data = data.Where(p => p.Registration.Name.Trim().Contains(userName)).AsQueryable();
                }

                // Tags is a comma-separated list of tag ids; for example "3,7" becomes [3, 7]. Any
                // piece that is not a number makes long.Parse throw, and that exception reaches
                // the caller.
                if (!string.IsNullOrEmpty(Tags))
                {
                    //To convert comma seperated tagid into list of tags
                    var itemList = Array.ConvertAll(Tags.Split(","), long.Parse);

                    //to get the particular users of the tagids
                    var tagdata = _context.UserTagMapping.Where(p => itemList.Contains(p.TagId)).Select(p => p.RegistrationId).ToList();

                    // The registration ids that carry any of the given tags are fetched first and
                    // then used as a Contains filter, so a profile is kept if it has at least one
                    // of the tags.
                    data = data.Where(p => tagdata.Contains(p.RegistrationId)).AsQueryable();
                }

                // Price is a band code, not an amount: 1 keeps Pricerange 0 to 34999, 2 keeps
                // 35000 to 69999, and 3 keeps 70000 and up. Any other number adds no price filter,
                // and text that is not a number throws from int.Parse. For example, a Pricerange
                // of 50000 passes only with Price "2".
                if (!string.IsNullOrEmpty(Price))
                {
                    decimal MinAmount = 0, MaxAmount = 0;
                    if (int.Parse(Price) == 1)
                    {
                        MinAmount = 0;
                        MaxAmount = 34999;
                        // Pricerange goes through Convert.ToDecimal inside the query before it is
                        // compared with the band limits.
                        data = data.Where(p => Convert.ToDecimal(p.Pricerange) >= MinAmount && Convert.ToDecimal(p.Pricerange) <= MaxAmount).AsQueryable();
                    }
                    else if (int.Parse(Price) == 2)
                    {

                        MinAmount = 35000;
                        MaxAmount = 69999;
                        data = data.Where(p => Convert.ToDecimal(p.Pricerange) >= MinAmount && Convert.ToDecimal(p.Pricerange) <= MaxAmount).AsQueryable();

                    }
                    else if (int.Parse(Price) == 3)
                    {

                        MinAmount = 70000;
                        // Band 3 has no upper limit, so only the minimum is applied.
                        data = data.Where(p => Convert.ToDecimal(p.Pricerange) >= MinAmount).AsQueryable();

                    }

                }

                // A rating of zero or less means no rating filter. A positive value must equal
                // Googlestarrating exactly, so 4 matches only profiles rated 4.
                if (rating > 0)
                {
                    data = data.Where(p => p.Googlestarrating == rating).AsQueryable();
                }

                // The composed query runs here with all the filters chosen above.
                var listdata = await data.ToListAsync();
                ResponseMessage.IsSuccess = true;
                // Success is reported even when nothing matches; Data is then an empty JSON array.
                ResponseMessage.Data = JsonConvert.SerializeObject(listdata);
                return JsonConvert.SerializeObject(ResponseMessage);
            }
            catch (Exception ex)
            {
                throw;
            }
        }

        /// <summary>
        /// This method is used to get user Tag mapping List
        /// </summary>
        /// <returns></returns>
        public async Task<string> UserTagMappingList()
        {
            try
            {
                // Checks that the table has any mapping at all before loading them.
                if (await _context.UserTagMapping.AnyAsync())
                {
                    ResponseMessage.IsSuccess = true;
                    // Loads every mapping with its Tag and serializes the list with
                    // SerializeObjectWithLoopHandling.
                    ResponseMessage.Data = (await _context.UserTagMapping.Include(p => p.Tag).ToListAsync()).SerializeObjectWithLoopHandling();
                }
                else
                {
                    ResponseMessage.IsSuccess = false;
                    ResponseMessage.ErrorMessage = Messages.NoDataFound.Replace("@Type", "Tag Mapping");
                }
            }
            catch (Exception ex)
            {
                throw;
            }
            // The whole response goes through the same extension rather than JsonConvert.
            return ResponseMessage.SerializeObjectWithLoopHandling();
        }
    }
}
