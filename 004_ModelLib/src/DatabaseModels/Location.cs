/*
 * Named location with the audit fields inherited from BaseClass.
 */
using System.ComponentModel.DataAnnotations;

namespace ModelLib.DatabaseModels
{
    public class Location:BaseClass
    {
        [Key]
        public long LocationId { get; set; }
        public string LocationName { get; set; }
    }
}
