/*
 * Adds page metadata fields on top of BaseClass; Blogs, Brands, Category and Tags inherit it. The
 * DisplayName attributes supply the labels used for these properties.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ModelLib.DatabaseModels
{
    public class SeoFiledsClass : BaseClass
    {
        [DisplayName("Meta Title")]
        public string MetaTitle { get; set; }
        [DisplayName("Meta Keywords")]
        public string MetaKeywords { get; set; }
        [DisplayName("Meta Description")]
        public string MetaDescription { get; set; }
        /// <summary>
        /// The label reads Meta Scripts, while the property is named MetaTags.
        /// </summary>
        [DisplayName("Meta Scripts")]
        public string MetaTags { get; set; }
        [DisplayName("Canonical Url")]
        public string CanonicalUrl { get; set; }
        public string BreadCrumb { get; set; }
        /// <summary>
        /// Both flags default to false, since neither has an initializer.
        /// </summary>
        public bool IsFollow { get; set; }
        public bool IsIndex { get; set; }
    }
}
