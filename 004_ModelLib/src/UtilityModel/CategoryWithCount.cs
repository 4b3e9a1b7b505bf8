/*
 * Category name and URL paired with a count, as held in BlogMapping.Categories.
 */
namespace ModelLib.UtilityModel
{
    public class CategoryWithCount
    {
        public string CategoryName { get; set; }
        public string CategoryUrl { get; set; }
        public int Count { get; set; }
    }
}
