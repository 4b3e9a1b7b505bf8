/*
 * Entity for an enquiry with name, mobile, email and message; unlike its neighbours it does not
 * extend BaseClass.
 */
using System.ComponentModel.DataAnnotations;

namespace ModelLib.DatabaseModels
{
    public class Enquriy
    {
        [Key]
        public long EnquriyId { get; set; }
        public string fullName { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
        public string Message { get; set; }
    }
}
