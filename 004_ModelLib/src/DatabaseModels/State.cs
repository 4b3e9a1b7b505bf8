/*
 * State lookup row whose key UserProfile.State refers to.
 */
using System.ComponentModel.DataAnnotations;

namespace ModelLib.DatabaseModels
{
    public class State : BaseClass
    {
        [Key]
        public long stateId { get; set; }
        public string state { get; set; }
    }
}
