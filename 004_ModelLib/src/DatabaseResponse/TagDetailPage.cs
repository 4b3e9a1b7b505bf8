/*
 * Holds one tag plus its ImageTagMappings rows, stored in the ImageUploads property.
 */
using ModelLib.DatabaseModels;
using System.Collections.Generic;

namespace ModelLib.DatabaseResponse
{
    public class TagDetailPage
    {
        public Tags Tags { get; set; }
        public List<ImageTagMappings> ImageUploads { get; set; }
    }
}
