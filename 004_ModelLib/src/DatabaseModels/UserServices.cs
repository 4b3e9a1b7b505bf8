/*
 * Service offered by a registered user, with an image, title, description and integer price range.
 * It links to Registration through RegistrationId.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ModelLib.DatabaseModels
{
    public class UserServices : BaseClass
    {
        [Key]
        public long ServicesID { get; set; }
        public long RegistrationId { get; set; }
        public string ServiceImage { get; set; }
        public string Title { get; set; }
        public string Description{ get; set; }
        public int PriceRange { get; set; }


        [ForeignKey("RegistrationId")]
        public Registration Registration { get; set; }
    }
}
