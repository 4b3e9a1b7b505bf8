/*
 * Settings class that has no members.
 */
namespace ModelLib.UtilityModel
{
    public class AWSConfig
    {
    }
}
