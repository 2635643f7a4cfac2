// Stand-in for Plugin.CurrentActivity: keeps the activity in front, set by the app or by the lifecycle callbacks Init registers.
using System;
using Android.App;
using Android.Content;
using Android.OS;

namespace Plugin.CurrentActivity
{
    public interface ICurrentActivity
    {
        Activity Activity { get; set; }
        void Init(Application application);
    }

    public class CurrentActivityImplementation : ICurrentActivity
    {
        readonly object gate = new object();
        WeakReference<Activity> activity;
        ActivityLifecycleContextListener listener;

        public Activity Activity
        {
            get { lock (gate) return activity != null && activity.TryGetTarget(out var a) ? a : null; }
            set { lock (gate) activity = value == null ? null : new WeakReference<Activity>(value); }
        }

        /// <summary>Registers for the application's activity lifecycle, so the resumed activity becomes current.</summary>
        public void Init(Application application)
        {
            if (application == null) throw new ArgumentNullException(nameof(application));
            lock (gate)
            {
                if (listener != null) return;
                listener = new ActivityLifecycleContextListener(this);
            }
            application.RegisterActivityLifecycleCallbacks(listener);
        }
    }

    class ActivityLifecycleContextListener : Java.Lang.Object, Application.IActivityLifecycleCallbacks
    {
        readonly CurrentActivityImplementation owner;
        public ActivityLifecycleContextListener(CurrentActivityImplementation owner) { this.owner = owner; }

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState) { owner.Activity = activity; }
        public void OnActivityDestroyed(Activity activity) { }
        public void OnActivityPaused(Activity activity) { owner.Activity = activity; }
        public void OnActivityResumed(Activity activity) { owner.Activity = activity; }
        public void OnActivitySaveInstanceState(Activity activity, Bundle outState) { }
        public void OnActivityStarted(Activity activity) { }
        public void OnActivityStopped(Activity activity) { }
    }

    public static class CrossCurrentActivity
    {
        static readonly Lazy<ICurrentActivity> implementation = new Lazy<ICurrentActivity>(() => new CurrentActivityImplementation());

        public static ICurrentActivity Current => implementation.Value;
    }
}
