// Plain stand-in for Exceptionless's configuration: with no error-reporting service, the user
// identity goes nowhere.
namespace Exceptionless
{
    public class ExceptionlessConfiguration
    {
        public void SetUserIdentity(string identity)
        {
        }
    }
}
