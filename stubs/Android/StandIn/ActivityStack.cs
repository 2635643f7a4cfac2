// Stand-in runtime, no Android counterpart: the activity stack that Android's activity manager keeps for the app's task.
using System;
using System.Collections.Generic;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.StandIn
{
    /// <summary>
    /// Starts and finishes activities on the main queue, as Android does after the calling code returns: the new one is
    /// created, started and resumed while the one below is paused and then stopped; a finished one is paused, the one below
    /// restarted (getting its OnActivityResult) and resumed, then the finished one is stopped and destroyed.
    /// </summary>
    internal sealed class ActivityStack : IActivityNavigator
    {
        readonly List<Activity> stack = new List<Activity>();
        readonly List<Intent> external = new List<Intent>();
        readonly List<Activity> deferred = new List<Activity>();
        int pending;

        internal Activity Top { get { lock (stack) return stack.Count == 0 ? null : stack[stack.Count - 1]; } }
        internal IReadOnlyList<Activity> Snapshot { get { lock (stack) return stack.ToArray(); } }
        internal IReadOnlyList<Intent> External { get { lock (external) return external.ToArray(); } }

        public void StartActivity(Context from, Intent intent, int requestCode, Bundle options)
        {
            if (intent == null) throw new ArgumentNullException(nameof(intent));
            var type = Activity.ActivityTypeFor(intent);
            if (type == null)
            {
                if (intent.Component != null) throw new ActivityNotFoundException("Unable to find explicit activity class {" + intent.Component.ClassName + "}");
                lock (external) external.Add(intent);
                StandInRuntime.Warn("no activity of the app handles the intent " + intent.Action + " " + intent.Data + "; it is left to the phone");
                return;
            }
            var caller = from as Activity;
            System.Threading.Interlocked.Increment(ref pending);
            Looper.MainLooper.Enqueue(() => Launch(type, intent, requestCode, caller), 0);
        }

        public void Finish(Activity activity) => Looper.MainLooper.Enqueue(() => Remove(activity), 0);

        void Launch(Type type, Intent intent, int requestCode, Activity caller)
        {
            bool anotherComing = System.Threading.Interlocked.Decrement(ref pending) > 0;
            var below = Top;
            var cleared = new List<Activity>();
            lock (stack)
            {
                if ((intent.Flags & ActivityFlags.ClearTask) != 0 && (intent.Flags & ActivityFlags.NewTask) != 0) cleared.AddRange(stack);
                else if ((intent.Flags & ActivityFlags.ClearTop) != 0)
                {
                    int i = stack.FindLastIndex(a => a.GetType() == type);
                    if (i >= 0) cleared.AddRange(stack.GetRange(i, stack.Count - i));
                }
            }
            var activity = (Activity)Activator.CreateInstance(type);
            activity.Intent = intent;
            if (requestCode >= 0) { activity.RequestCode = requestCode; activity.CallingActivity = caller; }
            // As on a phone, of starts asked for before the first one ran only the last is created now; the others wait
            // below it and are created when they come to the top (back).
            if (anotherComing) { lock (stack) deferred.Add(activity); return; }
            if (below != null && below.State == Activity.LifeState.Resumed) below.MoveTo(Activity.LifeState.Started);
            lock (stack) { stack.AddRange(deferred); deferred.Clear(); stack.Add(activity); }
            activity.MoveTo(Activity.LifeState.Resumed);
            if (below != null)
            {
                if (below.State > Activity.LifeState.Created) below.MoveTo(Activity.LifeState.Created);
                if (below.GetType().GetCustomAttribute<ActivityAttribute>()?.NoHistory == true) below.Finish();
            }
            foreach (var a in cleared) a.Finish();
        }

        void Remove(Activity activity)
        {
            int index;
            lock (stack) index = stack.IndexOf(activity);
            if (index < 0) { activity.MoveTo(Activity.LifeState.Destroyed); return; }
            bool top = index == Snapshot.Count - 1;
            if (top) activity.MoveTo(Activity.LifeState.Started);
            lock (stack) stack.RemoveAt(index);
            var next = top ? Top : null;
            if (next != null && next.State < Activity.LifeState.Started) next.MoveTo(Activity.LifeState.Started);
            var caller = activity.CallingActivity;
            if (activity.RequestCode >= 0 && caller != null && !caller.IsDestroyed)
                caller.PerformActivityResult(activity.RequestCode, activity.ResultCode, activity.ResultData);
            next?.MoveTo(Activity.LifeState.Resumed);
            activity.MoveTo(Activity.LifeState.Destroyed);
        }
    }
}
