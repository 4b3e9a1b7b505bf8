/*
 * Bundles one blog with a list of category counts and a list of tags.
 */
using ModelLib.UtilityModel;
using System.Collections.Generic;

namespace ModelLib.DatabaseModels
{
    public class BlogMapping
    {
        public Blogs BlogDetail { get; set; }
        public List<CategoryWithCount> Categories { get; set; }
        public List<Tags> Tags { get; set; }
    }
}
