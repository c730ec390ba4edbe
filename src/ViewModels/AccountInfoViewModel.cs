using System;
using System.Globalization;
using CallaTro.Models;

namespace CallaTro.ViewModels
{
    /// <summary>
    /// What the main screen shows of the account. Expiry is compared with now on every read, so
    /// re-announcing the view model refreshes the days left.
    /// </summary>
    class AccountInfoViewModel : ViewModelBase
    {
        private AccountInfo model;

        public AccountInfoViewModel(AccountInfo model)
        {
            this.model = model;
        }

        public bool isTrialAccount => model.is_trial_account;

        public int trafficLeft => model.traffic_mb_left;

        /// <summary>
        /// Whole days left until expires_at; 0 once it has passed.
        /// </summary>
        public int daysLeft => Math.Max(0, (int)Math.Ceiling((expiresAt - DateTime.Now).TotalDays));

        public bool trialExpired => model.is_trial_account && (isExpired || model.traffic_mb_left <= 0);

        public bool accountExpired => !model.is_trial_account && isExpired;

        public bool gdprAcknowledged => model.gdpr_acknowledged;

        private DateTime expiresAt => DateTime.Parse(model.expires_at, CultureInfo.InvariantCulture);

        private bool isExpired => expiresAt < DateTime.Now;
    }
}
