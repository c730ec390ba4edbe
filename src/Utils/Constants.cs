namespace CallaTro.Utils
{
    /// <summary>
    /// Service endpoints, all under BASE_URL. API_RESEND_EMAIL sits outside the v3 path.
    /// </summary>
    internal class Constants
    {
        public const string BASE_URL = "https://www.callatro.example/";
        public const string API_URL = "https://www.callatro.example/api/v3/";
        public const string API_LOGIN = "https://www.callatro.example/api/v3/auth/login.json";
        public const string API_REGISTER = "https://www.callatro.example/api/v3/auth/register.json";
        public const string API_PASSWORD_RESET = "https://www.callatro.example/api/v3/auth/passwordrecovery.json";
        public const string API_ACCOUNT_INFO = "https://www.callatro.example/api/v3/auth/account_info.json";
        public const string API_RESEND_EMAIL = "https://www.callatro.example/api/auth/email/resend-confirmation-mail";
        public const string API_SERVERS = "https://www.callatro.example/api/v3/app/servers.json";
        public const string API_SET_FAVORITE = "https://www.callatro.example/api/v3/app/set_favorites.json";
        public const string API_CERTIFICATE = "https://www.callatro.example/api/v3/app/config/openvpn/ca.crt.json";
        public const string API_CONFIGURATION = "https://www.callatro.example/api/v3/app/config/openvpn.json";
        public const string URL_TOKEN_LOGIN = "https://www.callatro.example/token-login/";
        public const string API_SUBMIT_REPORT = "https://www.callatro.example/api/v3/app/debuglog.json";
        public const string API_GDPR = "https://www.callatro.example/api/v3/app/acceptGdpr.json";
        /// <summary>
        /// Reported to analytics as the app version.
        /// </summary>
        public const string APP_VERSION = "3.5.3";
        /// <summary>
        /// Matches tcpOverride reading false for anything but "tcp".
        /// </summary>
        public const string DEFAULT_PROTOCOL = "udp";
        /// <summary>
        /// Same file name the problem report reads.
        /// </summary>
        public const string TIGER_LOG = "callatro.log";
        public const int API_MAX_RETRIES = 1;
    }
}
