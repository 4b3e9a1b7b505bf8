/*
 * Holds one sort instruction: a column index and its direction.
 */
namespace ModelLib.DataTableModel
{
    public class DtOrder
    {
        public int Column { get; set; }
        public DtOrderDir Dir { get; set; }
    }
}
