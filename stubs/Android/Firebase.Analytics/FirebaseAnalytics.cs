// Stand-in for Xamarin.Firebase.Analytics (Firebase.Analytics): events are recorded in memory, nothing is sent.
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;

namespace Firebase.Analytics
{
    public sealed class FirebaseAnalytics : Java.Lang.Object
    {
        static readonly object gate = new object();
        static FirebaseAnalytics instance;
        readonly List<KeyValuePair<string, Bundle>> events = new List<KeyValuePair<string, Bundle>>();

        FirebaseAnalytics(Context context) { Context = context; }

        public Context Context { get; }

        /// <summary>The events logged so far, each with its parameters.</summary>
        public IReadOnlyList<KeyValuePair<string, Bundle>> LoggedEvents { get { lock (gate) return events.ToList(); } }

        /// <summary>One instance per app, as Firebase has it.</summary>
        public static FirebaseAnalytics GetInstance(Context context)
        {
            lock (gate)
            {
                if (instance == null) instance = new FirebaseAnalytics(context?.ApplicationContext ?? context);
                return instance;
            }
        }

        public void LogEvent(string name, Bundle parameters)
        {
            lock (gate) events.Add(new KeyValuePair<string, Bundle>(name, parameters));
        }
    }
}
