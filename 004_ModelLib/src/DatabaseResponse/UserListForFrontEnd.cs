/*
 * Wraps a list of user profiles in AllUser.
 */
using ModelLib.DatabaseModels;
using System.Collections.Generic;

namespace ModelLib.DatabaseResponse
{
    public class UserListForFrontEnd
    {
        public List<UserProfile> AllUser { get; set; }
    }
}
