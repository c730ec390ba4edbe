/*
 * Holds the app's fixed settings: REST endpoint URLs built once, when the type is initialized, by
 * appending paths to BASE_URL, plus the default protocol, the local log file name and a retry
 * count.
 */
using System.Configuration;

namespace CallaTro.Utils
{
    /// <summary>
    /// Service endpoints, all under BASE_URL, which App.config's appSettings sets. API_RESEND_EMAIL
    /// sits outside the v3 path.
    /// </summary>
    internal class Constants
    {
        /// <summary>
        /// Each path is appended with no separator, so this value must end with a slash; if the key
        /// is absent, null concatenates as empty and every URL below is only its relative path.
        /// </summary>
        public static readonly string BASE_URL = ConfigurationManager.AppSettings["BASE_URL"];
        public static readonly string API_URL = BASE_URL + "api/v3/";
        public static readonly string API_LOGIN = API_URL + "auth/login.json";
        public static readonly string API_REGISTER = API_URL + "auth/register.json";
        public static readonly string API_PASSWORD_RESET = API_URL + "auth/passwordrecovery.json";
        public static readonly string API_ACCOUNT_INFO = API_URL + "auth/account_info.json";
        public static readonly string API_RESEND_EMAIL = BASE_URL + "api/auth/email/resend-confirmation-mail";
        public static readonly string API_SERVERS = API_URL + "app/servers.json";
        public static readonly string API_SET_FAVORITE = API_URL + "app/set_favorites.json";
        public static readonly string API_CERTIFICATE = API_URL + "app/config/openvpn/ca.crt.json";
        public static readonly string API_CONFIGURATION = API_URL + "app/config/openvpn.json";
        public static readonly string URL_TOKEN_LOGIN = BASE_URL + "token-login/";
        public static readonly string API_SUBMIT_REPORT = API_URL + "app/debuglog.json";
        public static readonly string API_GDPR = API_URL + "app/acceptGdpr.json";
        /// <summary>
        /// The app version that analytics, the API calls and the settings screen report.
        /// </summary>
        public const string APP_VERSION = "3.5.3";
        /// <summary>
        /// Matches the value SystemSettingsViewModel writes when the TCP override is off.
        /// </summary>
        public const string DEFAULT_PROTOCOL = "udp";
        /// <summary>
        /// File name inside the per-user folder that File builds paths in; SubmitReportViewModel
        /// reads it through Log.
        /// </summary>
        public const string TIGER_LOG = "callatro.log";
        public const int API_MAX_RETRIES = 1;
    }
}
