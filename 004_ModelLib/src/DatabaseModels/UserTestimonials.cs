/*
 * Entity for a testimonial tied to a Registration by RegistrationId, with a name, description text
 * and image.
 */
using System.ComponentModel.DataAnnotations;

namespace ModelLib.DatabaseModels
{
    public class UserTestimonials : BaseClass
    {
        [Key]
        public long TestimonialID { get; set; }
        public long RegistrationId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Image { get; set; }
    }
}
