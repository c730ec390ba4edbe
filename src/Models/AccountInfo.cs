/*
 * Holds the account details carried in an AccountInfoResponse's data field; expires_at and
 * date_now stay raw strings, so any date comparison must parse them first.
 */
using System;
namespace CallaTro.Models
{
    class AccountInfo
    {
        public int max_connections { get; set; }
        public bool is_trial_account { get; set; }
        public int traffic_mb_allowed { get; set; }
        public int traffic_mb_left { get; set; }
        public bool vpn_enabled { get; set; }
        public String plan { get; set; }
        public String expires_at { get; set; }
        public String date_now { get; set; }
        public int trial_days_allowed { get; set; }
        public bool gdpr_acknowledged { get; set; }
        public bool gdpr_marketing_opt_in { get; set; }
    }
}
