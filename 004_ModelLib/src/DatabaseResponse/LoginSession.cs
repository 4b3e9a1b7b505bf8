/*
 * The user fields a successful login returns: id, name, email, mobile and user type.
 */
namespace ModelLib.DatabaseResponse
{
    public class LoginSession
    {
        public long Id { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
        public int UserType { get; set; }
    }
}
