/*
 * Category entity that Blogs.CategoryID points to. It carries a name, URL, short description and
 * active flag, alongside inherited SEO and audit fields.
 */
using System.ComponentModel.DataAnnotations;

namespace ModelLib.DatabaseModels
{
    public class Category : SeoFiledsClass
    {
        [Key]
        public long CategoryId { get; set; }
        public string CategoryName { get; set; }
        public string Url { get; set; }
        public string ShortDescription { get; set; }
        public bool IsActive { get; set; } = true;

    }
}
