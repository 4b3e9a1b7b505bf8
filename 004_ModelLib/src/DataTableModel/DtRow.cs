/*
 * Abstract base for row objects serialized with Newtonsoft under the DT_Row keys. Each get-only
 * property returns null unless a subclass overrides it.
 */
using Newtonsoft.Json;

namespace ModelLib.DataTableModel
{
    public abstract class DtRow
    {
        [JsonProperty("DT_RowId")]
        public virtual string DtRowId
        {
            get { return null; }
        }

        [JsonProperty("DT_RowClass")]
        public virtual string DtRowClass
        {
            get { return null; }
        }

        [JsonProperty("DT_RowData")]
        public virtual object DtRowData
        {
            get { return null; }
        }
    }
}
