/*
 * Holds a session token and VPN credentials, returned inside an AuthResponse.
 */
using System;
using System.Configuration;
namespace CallaTro.Models.Responses
{
    /// <summary>
    /// Stored as XML when kept as an application setting; vpn_max_connections is a string here,
    /// unlike AccountInfo's int.
    /// </summary>
    [SettingsSerializeAs(SettingsSerializeAs.Xml)]
    public class Auth
    {
        public String token { get; set; }
        public String vpn_username { get; set; }
        public String vpn_password { get; set; }
        public String vpn_max_connections { get; set; }
        public bool vpn_enabled { get; set; }
    }
}
