/*
 * Checks that AccountInfoViewModel tells a trial that ran out, by traffic or by date, apart from a
 * paid account past its expiry date.
 */
using System;
using System.Globalization;
using CallaTro.Models;
using CallaTro.ViewModels;
using Xunit;

namespace CallaTro.Tests
{
    public class AccountInfoViewModelTests
    {
        /// <summary>
        /// A trial running out shows only in trialExpired, and a paid account running out only in
        /// accountExpired. The first row still has 10 days left but no traffic, so traffic alone
        /// ends a trial.
        /// </summary>
        [Theory]
        [InlineData(true, 0, 10, true, false)]    // a trial out of traffic
        [InlineData(true, 500, -1, true, false)]  // a trial past expiry
        [InlineData(false, 500, -1, false, true)] // a paid account past expiry
        [InlineData(false, 500, 10, false, false)] // a paid account in date
        public void tellsWhetherTheAccountRanOut(bool trial, int trafficLeft, int daysFromNow, bool trialExpired, bool accountExpired)
        {
            // expires_at is written as an invariant sortable date counted from now, so each row
            // keeps its meaning whenever the test runs.
            AccountInfoViewModel account = new AccountInfoViewModel(new AccountInfo
            {
                is_trial_account = trial,
                traffic_mb_left = trafficLeft,
                expires_at = DateTime.Now.AddDays(daysFromNow).ToString("s", CultureInfo.InvariantCulture)
            });

            Assert.Equal(trialExpired, account.trialExpired);
            Assert.Equal(accountExpired, account.accountExpired);
        }
    }
}
