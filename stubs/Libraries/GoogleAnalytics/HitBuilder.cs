// Stand-in for the GoogleAnalytics SDK's HitBuilder: Build returns the hit's fields.
using System.Collections.Generic;

namespace GoogleAnalytics
{
    /// <summary>
    /// Collects a hit's fields under short keys, and Build returns a copy of them.
    /// </summary>
    public class HitBuilder
    {
        private readonly Dictionary<string, string> fields = new Dictionary<string, string>();

        public static HitBuilder CreateScreenView(string screenName)
        {
            HitBuilder builder = new HitBuilder();
            builder.fields["t"] = "screenview";
            builder.fields["cd"] = screenName;
            return builder;
        }

        public static HitBuilder CreateCustomEvent(string category, string action)
        {
            HitBuilder builder = new HitBuilder();
            builder.fields["t"] = "event";
            builder.fields["ec"] = category;
            builder.fields["ea"] = action;
            return builder;
        }

        public IDictionary<string, string> Build()
        {
            return new Dictionary<string, string>(fields);
        }
    }
}
