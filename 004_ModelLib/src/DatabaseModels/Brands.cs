/*
 * Brand entity with a name, URL and active flag, plus inherited SEO and audit fields.
 */
using System.ComponentModel.DataAnnotations;

namespace ModelLib.DatabaseModels
{
    public class Brands : SeoFiledsClass
    {
        [Key]
        public long BrandId { get; set; }
        public string BrandName { get; set; }
        public string BrandUrl { get; set; }
        public bool IsActive { get; set; } = true;
    }
}
