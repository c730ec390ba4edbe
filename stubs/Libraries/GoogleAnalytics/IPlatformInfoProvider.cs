// Stand-in for the GoogleAnalytics SDK's platform information: the app only hands one to
// TrackerManager, so it asks for no members.
namespace GoogleAnalytics
{
    public interface IPlatformInfoProvider
    {
    }
}
