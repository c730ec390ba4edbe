/*
 * Checks that RecommendedServerViewModel listens on the shared Messenger for PingComplete, keeps
 * the server with the lowest ping, and stops following once it is unregistered.
 */
using CallaTro.Models;
using CallaTro.Utils.Messages;
using CallaTro.ViewModels;
using MyToolkit.Messaging;
using Xunit;

namespace CallaTro.Tests
{
    public class RecommendedServerViewModelTests
    {
        [Fact]
        public void followsTheFastestPingUntilUnregistered()
        {
            Server slow = new Server { short_name = "slow" };
            Server fast = new Server { short_name = "fast" };
            Server slower = new Server { short_name = "slower" };
            Server late = new Server { short_name = "late" };
            RecommendedServerViewModel recommended = new RecommendedServerViewModel(new Server(), null);

            // Pings arrive as 80, 45, then 120: 45 replaces 80, and 120 does not replace 45, so
            // fast is kept with a ping of 45.
            Messenger.Default.Send(new PingComplete(80, slow));
            Messenger.Default.Send(new PingComplete(45, fast));
            Messenger.Default.Send(new PingComplete(120, slower));

            Assert.Same(fast, recommended.model);
            Assert.Equal(45, recommended.ping);

            recommended.unregisterPingListener();
            // A lower ping of 10 sent after unregistering must leave the choice unchanged.
            Messenger.Default.Send(new PingComplete(10, late));

            Assert.Same(fast, recommended.model);
        }
    }
}
