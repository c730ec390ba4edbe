/*
 * Checks that accepting the consent prompt hands the marketing opt-in to the constructor's
 * callback.
 */
using CallaTro.ViewModels;
using Xunit;

namespace CallaTro.Tests
{
    public class GDPRViewModelTests
    {
        [Fact]
        public void acceptHandsTheMarketingChoiceToTheCallback()
        {
            // Stays null unless the callback runs.
            bool? chosen = null;
            GDPRViewModel gdpr = new GDPRViewModel(marketingOptIn => chosen = marketingOptIn);

            gdpr.marketingOptIn = true;
            gdpr.acceptCommand.Execute(null);

            Assert.Equal(true, chosen);
        }
    }
}
