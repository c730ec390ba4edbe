/*
 * Describes one server as listed in a ServersResponse, with host, addresses, names, country and an
 * is_favorite flag.
 */
using System;
using System.Configuration;
namespace CallaTro.Models
{
    /// <summary>
    /// Stored as XML when kept as an application setting.
    /// </summary>
    [SettingsSerializeAs(SettingsSerializeAs.Xml)]
    public class Server
    {
        public String host_name { get; set; }
        public String short_name { get; set; }
        public String ip_address { get; set; }
        public String customer_ip_address { get; set; }
        public String verbose_name { get; set; }
        public String country { get; set; }
        public String server_id { get; set; }
        public bool is_favorite { get; set; }
    }
}
