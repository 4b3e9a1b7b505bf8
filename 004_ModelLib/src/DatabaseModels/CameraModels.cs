/*
 * Entity for a camera model: its key, the brand it belongs to, name, URL, and an active flag that
 * starts true.
 */
using System.ComponentModel.DataAnnotations;

namespace ModelLib.DatabaseModels
{
    public class CameraModels : BaseClass
    {
        [Key]
        public long CameraModelId { get; set; }
        public long BrandId { get; set; }
        public string Name { get; set; }
        public string Url { get; set; }
        public bool IsActive { get; set; } = true;
    }
}
