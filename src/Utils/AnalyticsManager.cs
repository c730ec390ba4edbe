/*
 * Sends screen-view and custom-event hits to Google Analytics through one shared tracker named
 * CallaTro and tagged with Constants.APP_VERSION. Instance lazily builds the shared object with
 * the private constructor, which sets a zero dispatch period and creates the tracker.
 * trackScreenView and trackEvent both send through that tracker.
 */
using System;
using GoogleAnalytics;

namespace CallaTro.Utils
{
    internal class AnalyticsManager : TrackerManager
    {
        private static AnalyticsManager _instance;
        private Application application;
        public Tracker tracker { get; private set; }

        public AnalyticsManager(IPlatformInfoProvider platformInfoProvider) : base(platformInfoProvider)
        {
            application = (Application)System.Windows.Application.Current;
        }

        private AnalyticsManager(Application application) : base(new PlatformInfoProvider())
        {
            this.application = application;
            DispatchPeriod = TimeSpan.Zero;
            tracker = getTracker("UA-XXXXXXXX-X");
        }

        public static AnalyticsManager Instance
        {
            get
            {
                // Lazy creation with no lock: the first caller creates the instance, and every
                // later read returns that same object.
                if (_instance == null)
                {
                    _instance = new AnalyticsManager((Application)System.Windows.Application.Current);
                }

                return _instance;
            }
        }

        private Tracker getTracker(string propertyId)
        {
            Tracker tracker = CreateTracker(propertyId);
            tracker.AppName = "CallaTro";
            tracker.AppVersion = Constants.APP_VERSION;
            return tracker;
        }

        public void trackScreenView(string screen)
        {
            tracker.Send(HitBuilder.CreateScreenView(screen).Build());
        }

        public void trackEvent(string category, string action)
        {
            tracker.Send(HitBuilder.CreateCustomEvent(category, action).Build());
        }
    }
}
