using System.Collections.Generic;
using System.Net.Http;

namespace UtilityLib.SMS
{
    public static class SMSSend
    {
        private static readonly HttpClient Client = new HttpClient();

        /// <summary>
        /// The SMS gateway's address; the start sets it from the settings.
        /// </summary>
        public static string GatewayUrl { get; set; }

        /// <summary>
        /// Posts the text for one mobile number to the gateway and waits for its answer.
        /// </summary>
        public static void SendMobile(string mobile, string message, string entityId, string templateId)
        {
            var form = new FormUrlEncodedContent(new Dictionary<string, string>
            {
                ["mobile"] = mobile, ["message"] = message, ["entityId"] = entityId, ["templateId"] = templateId
            });
            Client.Send(new HttpRequestMessage(HttpMethod.Post, GatewayUrl) { Content = form }).EnsureSuccessStatusCode();
        }
    }
}
