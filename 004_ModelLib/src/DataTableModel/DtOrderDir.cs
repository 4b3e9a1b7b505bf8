/*
 * Sort direction for a DtOrder. Asc is the enum's zero value, so an unset Dir sorts ascending.
 */
namespace ModelLib.DataTableModel
{
    public enum DtOrderDir
    {
        Asc,
        Desc
    }
}
