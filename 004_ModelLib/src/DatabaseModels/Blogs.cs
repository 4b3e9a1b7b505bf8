/*
 * Blog post entity inheriting SEO and audit fields. CategoryID links to Category through the
 * ForeignKey attribute on the Category property.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ModelLib.DatabaseModels
{
    public class Blogs : SeoFiledsClass
    {
        [Key]
        public long BlogID { get; set; }
        public long CategoryID { get; set; }
        public string BlogTitle { get; set; }
        public string BlogUrl { get; set; }
        public string ShortDescription { get; set; }
        public string Description { get; set; }
        public string CardImage { get; set; }
        public string BannerImage { get; set; }
        /// <summary>
        /// Defaults to local construction time, so an unset date records when the object was built.
        /// </summary>
        public DateTime PublishedDate { get; set; } = DateTime.Now;
        public int BlogStatus { get; set; } = 1;
        public string AddedBy { get; set; }
        /// <summary>
        /// Independent of the inherited IsValid flag, though both default to true.
        /// </summary>
        public bool IsActive { get; set; } = true;
        [ForeignKey("CategoryID")]
        public Category Category { get; set; }
    }
}
