/*
 * Aggregate object that gathers a registration with its profile, services, images, tag mappings,
 * counts, testimonials and achievements. None of its members carries a Key attribute.
 */
using ModelLib.DatabaseModels;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;

namespace ModelLib.DatabaseModels
{
    public class UserDetail 
    {
        public Registration Registration { get; set; }
        public UserProfile UserProfile { get; set; }
        /// <summary>
        /// NotMapped keeps this string out of the database mapping. The typed list
        /// UserTagsMappingList holds the mapping rows.
        /// </summary>
        [NotMapped]
        public string UserTagsMapping { get; set; }
        public List<UserProfile> UserProfileList { get; set; }
        public List<UserTagMapping> UserTagsMappingList { get; set; }
        public UserProfile UserProfiles { get; set; }
        public List<UserServices> UserServices { get; set; }
        public List<ImageUploads> ImageUploadslist { get; set; }
        public UserServices UserService { get; set; }
        public UserCount UserCounts { get; set; }
        public List<UserTestimonials> UserTestimonials { get; set; }
        public List<UserAchievements> UserAchievements { get; set; }
    }
}
