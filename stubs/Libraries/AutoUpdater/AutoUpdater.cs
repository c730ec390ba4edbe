// Plain stand-in for Autoupdater.NET's AutoUpdater: the update service can't be had here, so no
// update is looked for.
namespace AutoUpdaterDotNET
{
    public static class AutoUpdater
    {
        public static void Start(string appCast)
        {
        }
    }
}
