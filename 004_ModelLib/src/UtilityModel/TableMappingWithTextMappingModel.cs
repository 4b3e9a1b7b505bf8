/*
 * Selectable item with two string fields, display text and a URL. IsSelected starts false.
 */
namespace ModelLib.UtilityModel
{
    public class TableMappingWithTextMappingModel
    {
        public string FirstField { get; set; }
        public string SecondField { get; set; }
        public string DisplayText { get; set; }
        public string Url { get; set; }
        public bool IsSelected { get; set; } = false;
    }
}
