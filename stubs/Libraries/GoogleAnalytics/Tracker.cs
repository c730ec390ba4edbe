// Plain stand-in for the GoogleAnalytics SDK's Tracker: the analytics service can't be had here, so
// Send sends the hit nowhere.
using System.Collections.Generic;

namespace GoogleAnalytics
{
    public class Tracker
    {
        public string AppName { get; set; }
        public string AppVersion { get; set; }

        public void Send(IDictionary<string, string> hit)
        {
        }
    }
}
