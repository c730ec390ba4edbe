// Plain stand-in for Exceptionless.Wpf's registration: with no error-reporting service there is
// nothing to hook into the application.
namespace Exceptionless
{
    public static class ExceptionlessWpfExtensions
    {
        public static void Register(this ExceptionlessClient client, bool showDialog)
        {
        }
    }
}
