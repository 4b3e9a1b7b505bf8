/*
 * Wraps a single integer count, held by UserDetail.UserCounts.
 */
namespace ModelLib.DatabaseModels
{
    public class UserCount
    {
        public int Count { get; set; }
    }
}
