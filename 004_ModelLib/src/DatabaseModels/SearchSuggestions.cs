/*
 * One search suggestion: an id, a type number with its name, a display name and an image.
 */
namespace ModelLib.DatabaseModels
{
    public class SearchSuggestions
    {
        public long Id { get; set; }
        public int TypeId { get; set; }
        public string Name { get; set; }
        public string TypeName { get; set; }
        public string Image { get; set; }
    }
}
