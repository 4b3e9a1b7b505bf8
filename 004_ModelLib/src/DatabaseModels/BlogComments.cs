/*
 * Comment on a blog post, tied to a Registration through RegistrationID and carrying audit fields
 * from BaseClass.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ModelLib.DatabaseModels
{
    public class BlogComments : BaseClass
    {
        [Key]
        public long CommentId { get; set; }
        /// <summary>
        /// ReplyID and BlogId are plain longs with no navigation property or ForeignKey attribute
        /// here.
        /// </summary>
        public long ReplyID { get; set; }
        public long BlogId { get; set; }
        public long RegistrationID { get; set; }
        public string Comment { get; set; }
        public int CommentType { get; set; }
        public int Status { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Company { get; set; }
        [ForeignKey("RegistrationID")]
        public Registration Registration { get; set; }
        /// <summary>
        /// Defaults to true and is kept separately from the inherited IsValid flag.
        /// </summary>
        public bool IsActive { get; set; } = true;
    }
}
