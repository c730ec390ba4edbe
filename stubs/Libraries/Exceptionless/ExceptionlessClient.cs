// Plain stand-in for Exceptionless's client: the error-reporting service can't be had here, so
// nothing is reported.
namespace Exceptionless
{
    public class ExceptionlessClient
    {
        public static ExceptionlessClient Default { get; } = new ExceptionlessClient();

        public ExceptionlessConfiguration Configuration { get; } = new ExceptionlessConfiguration();
    }
}
