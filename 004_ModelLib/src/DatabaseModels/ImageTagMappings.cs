/*
 * Join row pairing one image, keyed by a Guid, with one tag. The ForeignKey attributes bind
 * ImageId and TagId to their navigation properties.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace ModelLib.DatabaseModels
{
    public class ImageTagMappings
    {
        [Key]
        public long MappingId { get; set; }
        public Guid ImageId { get; set; }
        public long TagId { get; set; }
        [ForeignKey("TagId")]
        public Tags Tags { get; set; }
        [ForeignKey("ImageId")]
        public ImageUploads ImageUploads { get; set; }
    }
}
