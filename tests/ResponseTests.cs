/*
 * Deserializes sample service replies with Json.NET and checks the status, the token and
 * hasErrors.
 */
using CallaTro.Models.Responses;
using CallaTro.Utils;
using Newtonsoft.Json;
using Xunit;

namespace CallaTro.Tests
{
    /// <summary>
    /// The service's replies, read as Net reads them.
    /// </summary>
    public class ResponseTests
    {
        [Fact]
        public void aSuccessfulSignInCarriesTheToken()
        {
            AuthResponse response = JsonConvert.DeserializeObject<AuthResponse>(
                "{\"status\":\"success\",\"data\":{\"token\":\"abc\",\"vpn_username\":\"u\",\"vpn_password\":\"p\"}}");

            // The reply's "success" must match Net.STATUS_SUCCESS exactly.
            Assert.Equal(Net.STATUS_SUCCESS, response.status);
            Assert.Equal("abc", response.data.token);
            Assert.False(response.hasErrors());
        }

        /// <summary>
        /// An empty errors array and a missing one both count as no errors; only a listed error
        /// makes hasErrors true.
        /// </summary>
        [Theory]
        [InlineData("{\"status\":\"error\",\"errors\":[{\"for\":\"email\",\"message\":\"Wrong email\"}]}", true)]
        [InlineData("{\"status\":\"success\",\"errors\":[]}", false)]
        [InlineData("{\"status\":\"success\"}", false)]
        public void aReplyHasErrorsOnlyWhereItListsOne(string reply, bool hasErrors)
        {
            Assert.Equal(hasErrors, JsonConvert.DeserializeObject<Response>(reply).hasErrors());
        }
    }
}
