/*
 * Checks Session's static login state: login stores the token and saves the auth to Settings,
 * logout clears the token and credentials but keeps the sort preference, and an auth with no token
 * does not log in.
 */
using CallaTro.Models.Responses;
using CallaTro.Utils;
using Xunit;

namespace CallaTro.Tests
{
    public class SessionTests
    {
        [Fact]
        public void loginMakesASessionThatLogoutEnds()
        {
            // Set before login so that the last assertion shows logout leaves this preference
            // alone.
            Session.setPrefSortAlphabetically(true);
            Session.login(new Auth { token = "token-1", vpn_username = "vpn-user" });

            Assert.True(Session.isLoggedIn());
            Assert.Equal("token-1", Session.getToken());
            // Saved, so that a restart finds it.
            Assert.Equal("vpn-user", new Settings().auth.vpn_username);

            Session.saveCredentials("user@mail.example", "secret");
            Session.logout();

            Assert.False(Session.isLoggedIn());
            Assert.Null(Session.getToken());
            Assert.Null(Session.getEmail());
            Assert.Null(Session.getPassword());
            Assert.True(Session.getPrefSortAlphabetically());
        }

        [Fact]
        public void anAuthWithoutATokenIsNoSession()
        {
            Session.login(new Auth());

            Assert.False(Session.isLoggedIn());
        }
    }
}
