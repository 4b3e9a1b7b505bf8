/*
 * Shared audit base for most entities. CreatedBy and ModifiedBy link to Registration through the
 * ForeignKey attributes. Every field has a default, so a new object starts valid, in organisation
 * 1, created and modified by user 1 at local construction time.
 */
using System;
using System.ComponentModel.DataAnnotations.Schema;

namespace ModelLib.DatabaseModels
{
    public class BaseClass
    {
        [ForeignKey("CreatedBy")]
        public Registration CreatedUser { get; set; }
        [ForeignKey("ModifiedBy")]
        public Registration ModifyUser { get; set; }
        public bool IsValid { get; set; } = true;
        public int OrgID { get; set; } = 1;
        public string Remarks { get; set; } = "Added from UI";
        public long CreatedBy { get; set; } = 1;
        public DateTime CreatedDate { get; set; } = DateTime.Now;
        public long ModifiedBy { get; set; } = 1;
        public DateTime ModifiedDate { get; set; } = DateTime.Now;


    }
}
