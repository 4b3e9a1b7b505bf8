/*
 * Carries a search string and a flag marking it as a regular expression.
 */
namespace ModelLib.DataTableModel
{
    public class DtSearch
    {
        public string Value { get; set; }
        public bool Regex { get; set; }
    }
}
