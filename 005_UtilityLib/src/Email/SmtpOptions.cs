namespace UtilityLib.Email
{
    /// <summary>
    /// Bound to the SmtpOptions section of appsettings.
    /// </summary>
    public class SmtpOptions
    {
        public string Host { get; set; }
        public int Port { get; set; }
        public string FromEmail { get; set; }
        public string AdminEmail { get; set; }
    }
}
