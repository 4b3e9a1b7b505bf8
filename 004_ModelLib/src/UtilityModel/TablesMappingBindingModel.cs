/*
 * Selectable item with two long fields and display text. It has no URL and starts unselected.
 */
namespace ModelLib.UtilityModel
{
    public class TablesMappingBindingModel
    {
        public long FirstField { get; set; }
        public long SecondField { get; set; }
        public string DisplayText { get; set; }
        public bool IsSelected { get; set; } = false;

    }
}
