/*
 * Declares async profile-content operations: add, edit, fetch and delete for services,
 * testimonials and achievements owned by a RegistrationId, plus user lookups by URL, id or type, a
 * contact-us submission, a name search and the user-tag mapping list. Every call returns a string.
 */
using ModelLib.DatabaseModels;
using System.Threading.Tasks;

namespace BusinessLib.UserProfileData
{
    public interface IUserProfile
    {
        /// <summary>
        /// Each content kind follows the same pattern: Add takes the owner RegistrationId, Edit
        /// also takes the item id, and Delete takes the item id with the acting registrationId.
        /// </summary>
        Task<string> AddServices(string Title, long RegistrationId, int PriceRange, string Description, string ServiceImage);
        Task<string> EditServices(long ServiceId, string Title, long RegistrationId, int PriceRange, string Description, string ServiceImage);
        Task<string> GetServiceById(long ServiceId);
        Task<string> DeleteService(long ServiceId, long registrationId);

        Task<string> AddTestimonial(string Name, long RegistrationId, string Description, string Image);
        Task<string> EditTestimonial(long TestimonialID, string Name, long RegistrationId, string Description, string Image);
        Task<string> GetTestimonialById(long TestimonialId);
        Task<string> DeleteTestimonial(long TestimonialId,long registrationId);

        Task<string> AddAchivement(string Title, long RegistrationId, string Description, string AchivementImage);
        Task<string> EditAchivement(long AchievementId, string Title, long RegistrationId, string Description, string AchivementImage);
        Task<string> GetAchivementById(long AchievementId);
        Task<string> DeleteAchievement(long AchievementId, long registrationId);


        Task<string> GetIdByData(string Url);
        Task<string> ListUsers();
        Task<string> ListByUserType(int typeId, string Name);
        Task<string> UserDataByUrl(string Url);
        Task<string> UserDetail(long RegistrationId);

        Task<string> AddContactUs(ContactUs contactus);

        // Search
        Task<string> SearchUserByName(string userName, int typeId, string Tags, string Price, int rating);
       
        Task<string> UserTagMappingList();
    }
}
