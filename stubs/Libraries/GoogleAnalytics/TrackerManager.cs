// Plain stand-in for the GoogleAnalytics SDK's TrackerManager: it makes trackers for the
// analytics service, which can't be had here.
using System;

namespace GoogleAnalytics
{
    public class TrackerManager
    {
        public TimeSpan DispatchPeriod { get; set; }

        public TrackerManager(IPlatformInfoProvider platformInfoProvider)
        {
        }

        public Tracker CreateTracker(string propertyId)
        {
            return new Tracker();
        }
    }
}
