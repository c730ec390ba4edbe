/*
 * Wraps the shared Settings.Default in static getters and setters. Each setter assigns one
 * property and then calls Save, so every change is written before the setter returns. Signed-in
 * state is not stored as a flag; it is worked out from the token inside the stored Auth. Auth and
 * the email and password are kept apart, so login stores only the Auth, and saveCredentials has to
 * be called on its own to keep the credentials.
 */
using CallaTro.Models;
using CallaTro.Models.Responses;

namespace CallaTro.Utils
{
    /// <summary>
    /// The signed-in session, the last server and the preferences, kept in the user's settings
    /// and saved at each change, so that a restart finds them.
    /// </summary>
    internal static class Session
    {
        /// <summary>
        /// Settings.Default is one shared synchronized instance, so every reader of it sees the
        /// values that Session writes here.
        /// </summary>
        private static Settings settings = Settings.Default;

        public static bool isLoggedIn()
        {
            // True only when an Auth is stored and its token is neither null nor empty, so an Auth
            // with an empty token counts as signed out.
            return !string.IsNullOrEmpty(getToken());
        }

        /// <summary>
        /// Replaces any earlier Auth and leaves the stored email and password as they are.
        /// </summary>
        public static void login(Auth auth)
        {
            settings.auth = auth;
            settings.Save();
        }

        /// <summary>
        /// Clears the stored Auth and credentials; the last server and the preferences stay.
        /// </summary>
        public static void logout()
        {
            settings.auth = null;
            settings.email = null;
            settings.password = null;
            settings.Save();
        }

        public static Auth getAuth()
        {
            return settings.auth;
        }

        public static string getToken()
        {
            // The null-conditional gives null instead of throwing when no Auth is stored, as after
            // logout.
            return settings.auth?.token;
        }

        /// <summary>
        /// Kept apart from the Auth, so they survive a new login; logout clears them together with
        /// the Auth.
        /// </summary>
        public static void saveCredentials(string email, string password)
        {
            settings.email = email;
            settings.password = password;
            settings.Save();
        }

        public static string getEmail()
        {
            return settings.email;
        }

        public static string getPassword()
        {
            return settings.password;
        }

        public static void saveServer(Server server)
        {
            settings.server = server;
            settings.Save();
        }

        public static Server getServer()
        {
            return settings.server;
        }

        /// <summary>
        /// Until a protocol is set, this reads Constants.DEFAULT_PROTOCOL through the attribute on
        /// Settings.prefProtocol.
        /// </summary>
        public static string getPrefProtocol()
        {
            return settings.prefProtocol;
        }

        public static void setPrefProtocol(string protocol)
        {
            settings.prefProtocol = protocol;
            settings.Save();
        }

        /// <summary>
        /// The boolean preferences read False until first set, because of their DefaultSettingValue
        /// attributes.
        /// </summary>
        public static bool getPrefSortAlphabetically()
        {
            return settings.prefSortAlphabetically;
        }

        public static void setPrefSortAlphabetically(bool value)
        {
            settings.prefSortAlphabetically = value;
            settings.Save();
        }

        public static bool getPrefFavoritesFirst()
        {
            return settings.prefFavoritesFirst;
        }

        public static void setPrefFavoritesFirst(bool value)
        {
            settings.prefFavoritesFirst = value;
            settings.Save();
        }

        public static bool getPrefHideStartupBalloon()
        {
            return settings.prefHideStartupBalloon;
        }

        public static void setPrefHideStartupBalloon(bool value)
        {
            settings.prefHideStartupBalloon = value;
            settings.Save();
        }

        public static bool getPrefShowAsWindow()
        {
            return settings.prefShowAsWindow;
        }

        public static void setPrefShowAsWindow(bool value)
        {
            settings.prefShowAsWindow = value;
            settings.Save();
        }

        public static bool getPrefRunAtStartup()
        {
            return settings.prefRunAtStartup;
        }

        public static void setPrefRunAtStartup(bool value)
        {
            settings.prefRunAtStartup = value;
            settings.Save();
        }
    }
}
