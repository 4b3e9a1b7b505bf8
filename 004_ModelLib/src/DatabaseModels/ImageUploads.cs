/*
 * Entity for an uploaded image, keyed by a Guid, that links a camera model and a category to a
 * description and an image URL.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ModelLib.DatabaseModels
{
    public class ImageUploads : BaseClass
    {
        [Key]
        public Guid ImageId { get; set; }
        public long CameraModelId { get; set; }
        public long CategoryId { get; set; }
        public string Description { get; set; }
        public string ImageUrl { get; set; }
    }
}
