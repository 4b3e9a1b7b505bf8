/*
 * City lookup row whose key UserProfile.City refers to.
 */
using System.ComponentModel.DataAnnotations;

namespace ModelLib.DatabaseModels
{
    public class City : BaseClass
    {
        [Key]
        public long CityId { get; set; }
        public string city { get; set; }
    }
}
