// Stand-in for HockeySDK.Xamarin (HockeyApp, HockeyApp.Android.Metrics): no-op recorders, nothing is sent.
using System.Collections.Generic;
using System.Linq;

namespace HockeyApp
{
    /// <summary>An event as MetricsManager.TrackEvent received it.</summary>
    public sealed class TrackedMetric
    {
        public TrackedMetric(string name, IDictionary<string, string> properties, IDictionary<string, double> measurements)
        {
            Name = name;
            Properties = properties == null ? new Dictionary<string, string>() : new Dictionary<string, string>(properties);
            Measurements = measurements == null ? new Dictionary<string, double>() : new Dictionary<string, double>(measurements);
        }
        public string Name { get; }
        public IReadOnlyDictionary<string, string> Properties { get; }
        public IReadOnlyDictionary<string, double> Measurements { get; }
    }

    /// <summary>Keeps the tracked events in memory instead of sending them.</summary>
    public static class MetricsManager
    {
        static readonly object gate = new object();
        static readonly List<TrackedMetric> events = new List<TrackedMetric>();

        public static IReadOnlyList<TrackedMetric> TrackedEvents { get { lock (gate) return events.ToList(); } }

        public static void TrackEvent(string eventName)
        {
            TrackEvent(eventName, null, null);
        }

        public static void TrackEvent(string eventName, IDictionary<string, string> properties, IDictionary<string, double> measurements)
        {
            lock (gate) events.Add(new TrackedMetric(eventName, properties, measurements));
        }
    }
}

namespace HockeyApp.Android.Metrics
{
    /// <summary>The Android SDK's metrics manager: records into the same list as HockeyApp.MetricsManager.</summary>
    public class MetricsManager : Java.Lang.Object
    {
        public static void TrackEvent(string eventName)
        {
            global::HockeyApp.MetricsManager.TrackEvent(eventName);
        }
    }
}
