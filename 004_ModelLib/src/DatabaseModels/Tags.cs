/*
 * Tag entity with a name, URL and description. ImageTagMappings and UserTagMapping point at its
 * TagId.
 */
using System.ComponentModel.DataAnnotations;

namespace ModelLib.DatabaseModels
{
    public class Tags : SeoFiledsClass
    {
        [Key]
        public long TagId { get; set; }
        public string TagName { get; set; }
        public string Url { get; set; }
        public string ShortDescription { get; set; }
        public bool IsActive { get; set; } = true;
    }
}
