/*
 * Holds a CDN base path and the website link.
 */
namespace ModelLib.UtilityModel
{
    public class WebLinkConfiguration
    {
        public string CdnPath { get; set; }
        public string WebsiteLink { get; set; }
    }
}
