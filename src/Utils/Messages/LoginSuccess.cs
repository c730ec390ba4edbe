/*
 * Message carrying the Auth of a successful sign-in; MainWindow closes on it.
 */
using CallaTro.Models.Responses;

namespace CallaTro.Utils.Messages
{
    class LoginSuccess
    {
        public Auth auth { get; private set; }

        public LoginSuccess(Auth auth)
        {
            this.auth = auth;
        }
    }
}
