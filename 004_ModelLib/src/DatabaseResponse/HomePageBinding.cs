/*
 * Declares no members, so its instances carry no data.
 */
using ModelLib.UtilityModel;

namespace ModelLib.DatabaseResponse
{
    public class HomePageBinding
    {
    }
}
