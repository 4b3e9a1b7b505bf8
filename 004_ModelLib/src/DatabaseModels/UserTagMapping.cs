/*
 * Join row linking a registration to a tag. It has no audit fields, and both ids bind to
 * navigation properties through ForeignKey attributes.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ModelLib.DatabaseModels
{
    public class UserTagMapping
    {
        [Key]
        public long MappingId { get; set; }
        public long RegistrationId { get; set; }
        public long TagId { get; set; }
        [ForeignKey("TagId")]
        public Tags Tag { get; set; }
        [ForeignKey("RegistrationId")]
        public Registration Registration { get; set; }
    }
}
