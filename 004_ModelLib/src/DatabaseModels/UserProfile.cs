/*
 * Profile entity for one registered user, holding business details, social links, ratings, address
 * and portfolio counters, plus BaseClass audit fields. RegistrationId, State and City are the
 * foreign keys behind the Registration, states and cities navigation properties.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ModelLib.DatabaseModels
{
    public class UserProfile : BaseClass
    {
        [Key]
        public long UserID { get; set; }
        public long RegistrationId { get; set; }
        public string JobTitle { get; set; }
        public string CompanyName { get; set; }
        public string Country { get; set; }
        public string Description { get; set; }
        public string FBLink { get; set; }
        public string InstaLink { get; set; }
        public string CardImage { get; set; }
        public string BannerImage { get; set; }
        public string Shortdescription { get; set; }
        /// <summary>
        /// These ratings and the counters below are non-nullable ints, so an unset value reads as
        /// zero.
        /// </summary>
        public int Googlestarrating { get; set; }
        public int Facebookstarrating { get; set; }
        public string Pricerange { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public int PinCode { get; set; }
        /// <summary>
        /// Nullable, so a profile can omit state or city. A null leaves states or cities without a
        /// target.
        /// </summary>
        public long? State { get; set; }
        public long? City { get; set; }
        public string Twitter { get; set; }
        public string Pinterest { get; set; }
        public string Youtube { get; set; }
        public string Website { get; set; }
        public int FinishedProject { get; set; }
        public int Customers { get; set; }
        public int Photography { get; set; }
        public int Cinematography { get; set; }
        public int Videography { get; set; }
        public bool IsAvailableForHire { get; set; }
        public int VideoEditing { get; set; }
        public string Url { get; set; }



        [ForeignKey("RegistrationId")]
        public Registration Registration { get; set; }
        [ForeignKey("State")]
        public State states { get; set; }
        [ForeignKey("City")]
        public City cities { get; set; }
    }
}
