/*
 * Names the two verification channels: mobile is 1 and email is 2.
 */
namespace UtilityLib.Message
{
    public enum MobileVerification
    {
        Mobile = 1,
        Email = 2
    }
}
