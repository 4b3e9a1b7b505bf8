/*
 * Settings object with on/off flags for Tinify and S3, the Tinify key, a default subscription
 * expiry and AWS settings.
 */
using System;

namespace ModelLib.UtilityModel
{
    public class Configration
    {
        public bool IfTinifyAllowed { get; set; }
        public bool IfS3Enabled { get; set; }
        public string TinifyAPIKey { get; set; }
        public DateTime DefaultSubscriptionExpiry { get; set; }
        public AWSConfig AWSConfig { get; set; }
    }
}
