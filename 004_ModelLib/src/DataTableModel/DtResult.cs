/*
 * Generic paged-table response. Newtonsoft writes the four attributed properties under the
 * lowercase keys given. PartialView has no attribute, so it serializes under its own name.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ModelLib.DataTableModel
{
    public class DtResult<T>
    {
        [JsonProperty("draw")]
        public int Draw { get; set; }

        [JsonProperty("recordsTotal")]
        public int RecordsTotal { get; set; }

        [JsonProperty("recordsFiltered")]
        public int RecordsFiltered { get; set; }

        [JsonProperty("data")]
        public IEnumerable<T> Data { get; set; }
        public string PartialView { get; set; }
    }
}
