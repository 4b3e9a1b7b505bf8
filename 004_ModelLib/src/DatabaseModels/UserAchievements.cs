/*
 * Entity for one achievement of a registered user, tied to the Registration by RegistrationId,
 * with title, description and image.
 */
using System.ComponentModel.DataAnnotations;

namespace ModelLib.DatabaseModels
{
    public class UserAchievements : BaseClass
    {
        [Key]
        public long AchievementID { get; set; }
        public long RegistrationId { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string AchievementImage { get; set; }
    }
}
