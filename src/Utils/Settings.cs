/*
 * Declares each stored value as a typed property over the ApplicationSettingsBase indexer. The
 * string key in each accessor is looked up as the setting's name. Reads cast the stored object
 * back to the declared type. The preferences carry DefaultSettingValue attributes, so a first
 * start already has values for them; auth, email, password and server have no default attribute.
 */
using System.Configuration;
using CallaTro.Models;
using CallaTro.Models.Responses;

namespace CallaTro.Utils
{
    /// <summary>
    /// The user-scoped application settings behind Session; Save writes them to the user's
    /// user.config, where the next start finds them.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized marks this one instance as thread-safe and returns that same instance, so
        /// the cast back to Settings holds.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting]
        public Auth auth
        {
            // The key must match the property name, since the base indexer throws for a name that
            // no settings property declares.
            get => (Auth)this["auth"];
            set => this["auth"] = value;
        }

        [UserScopedSetting]
        public string email
        {
            get => (string)this["email"];
            set => this["email"] = value;
        }

        [UserScopedSetting]
        public string password
        {
            get => (string)this["password"];
            set => this["password"] = value;
        }

        [UserScopedSetting]
        public Server server
        {
            get => (Server)this["server"];
            set => this["server"] = value;
        }

        /// <summary>
        /// The default comes from a constant, so changing Constants.DEFAULT_PROTOCOL changes the
        /// protocol used by any user who has saved no choice.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue(Constants.DEFAULT_PROTOCOL)]
        public string prefProtocol
        {
            get => (string)this["prefProtocol"];
            set => this["prefProtocol"] = value;
        }

        /// <summary>
        /// The attribute text is converted to bool, so it has to be a text that bool can parse,
        /// such as False.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool prefSortAlphabetically
        {
            get => (bool)this["prefSortAlphabetically"];
            set => this["prefSortAlphabetically"] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool prefFavoritesFirst
        {
            get => (bool)this["prefFavoritesFirst"];
            set => this["prefFavoritesFirst"] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool prefHideStartupBalloon
        {
            get => (bool)this["prefHideStartupBalloon"];
            set => this["prefHideStartupBalloon"] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool prefShowAsWindow
        {
            get => (bool)this["prefShowAsWindow"];
            set => this["prefShowAsWindow"] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool prefRunAtStartup
        {
            get => (bool)this["prefRunAtStartup"];
            set => this["prefRunAtStartup"] = value;
        }
    }
}
