using System;

namespace UtilityLib.ENum
{
    /// <summary>
    /// Registration.UserType values: 1 is the administrator, vendors are listed by their type.
    /// </summary>
    public enum Roles
    {
        Admin = 1,
        Vendor = 2,
        User = 3
    }

    public static class EnumToName
    {
        public static string GetRolesName(int userType)
        {
            return Enum.IsDefined(typeof(Roles), userType) ? ((Roles)userType).ToString() : string.Empty;
        }
    }

    public static class Constants
    {
        /// <summary>
        /// TagName is 1, the requestType that asks HelperService for tag suggestions.
        /// </summary>
        public enum SuggestionType
        {
            TagName = 1,
            Registration = 2
        }
    }
}
