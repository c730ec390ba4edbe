// Stand-in for the CallaTro service API: one account, as the stand-in keeps it in accounts.json.
using System;
using System.Collections.Generic;

namespace Api
{
    public class Account
    {
        public string email { get; set; }
        public string password { get; set; }
        public bool confirmed { get; set; }
        /// <summary>
        /// The code in the confirmation mail's link.
        /// </summary>
        public string confirmationCode { get; set; }
        /// <summary>
        /// The token of the latest sign-in; null before the first.
        /// </summary>
        public string token { get; set; }
        public string vpnUsername { get; set; }
        public string vpnPassword { get; set; }
        public DateTime expiresAt { get; set; }
        public int trafficMbAllowed { get; set; }
        public int trafficMbLeft { get; set; }
        public int maxConnections { get; set; }
        public bool gdprAcknowledged { get; set; }
        public bool gdprMarketingOptIn { get; set; }
        /// <summary>
        /// Host names of the account's favourite servers.
        /// </summary>
        public List<string> favorites { get; set; } = new List<string>();

        /// <summary>
        /// Past expires_at, or with no traffic left; every account here is a trial.
        /// </summary>
        public bool isExpired()
        {
            return DateTime.Now > expiresAt || trafficMbLeft <= 0;
        }
    }
}
