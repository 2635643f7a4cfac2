// Stand-in for Microsoft.AppCenter, Microsoft.AppCenter.Analytics and Microsoft.AppCenter.Crashes: no-op recorders, nothing is sent.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Microsoft.AppCenter
{
    /// <summary>Starting only records the secret and the services; nothing leaves the machine.</summary>
    public static class AppCenter
    {
        static readonly object gate = new object();
        static readonly List<Type> started = new List<Type>();

        static string appSecret;

        public static bool Configured { get; private set; }
        public static IReadOnlyList<Type> StartedServices { get { lock (gate) return started.ToList(); } }

        public static void Start(string appSecret, params Type[] services)
        {
            lock (gate)
            {
                AppCenter.appSecret = appSecret;
                Configured = true;
                foreach (var service in services ?? new Type[0])
                    if (service != null && !started.Contains(service)) started.Add(service);
            }
        }
    }
}

namespace Microsoft.AppCenter.Analytics
{
    /// <summary>An event as Analytics.TrackEvent received it.</summary>
    public sealed class TrackedEvent
    {
        public TrackedEvent(string name, IDictionary<string, string> properties)
        {
            Name = name;
            Properties = properties == null ? new Dictionary<string, string>() : new Dictionary<string, string>(properties);
        }
        public string Name { get; }
        public IReadOnlyDictionary<string, string> Properties { get; }
    }

    /// <summary>Keeps the tracked events in memory (while enabled) instead of sending them.</summary>
    public class Analytics
    {
        static readonly object gate = new object();
        static readonly List<TrackedEvent> events = new List<TrackedEvent>();
        static bool enabled = true;

        public static IReadOnlyList<TrackedEvent> TrackedEvents { get { lock (gate) return events.ToList(); } }

        public static void TrackEvent(string name, IDictionary<string, string> properties = null)
        {
            lock (gate)
            {
                if (enabled) events.Add(new TrackedEvent(name, properties));
            }
        }

        public static Task SetEnabledAsync(bool enabled)
        {
            lock (gate) Analytics.enabled = enabled;
            return Task.CompletedTask;
        }
    }
}

namespace Microsoft.AppCenter.Crashes
{
    /// <summary>Crash reporting service handed to AppCenter.Start; it reports nothing.</summary>
    public class Crashes
    {
    }
}
