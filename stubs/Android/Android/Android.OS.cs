// Stand-in for Mono.Android's android.os (Android.OS): only the members the app calls.
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Lang;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Honeycomb = 11, JellyBean = 16, JellyBeanMr1 = 17, Kitkat = 19, Lollipop = 21, N = 24, O = 26, P = 28,
    }

    public class Build : Java.Lang.Object
    {
        public class VERSION : Java.Lang.Object
        {
            public static BuildVersionCodes SdkInt { get; set; } = BuildVersionCodes.P;
        }
    }

    public interface IParcelable : IJavaObject
    {
        int DescribeContents();
        void WriteToParcel(Parcel dest, ParcelableWriteFlags flags);
    }

    [Flags]
    public enum ParcelableWriteFlags { None = 0, ReturnValue = 1 }

    public sealed class Parcel : Java.Lang.Object
    {
    }

    public class BaseBundle : Java.Lang.Object
    {
        protected readonly Dictionary<string, object> map = new Dictionary<string, object>();
        protected T GetValue<T>(string key, T defaultValue) => map.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
        public void PutString(string key, string value) { map[key] = value; }
        public void PutInt(string key, int value) { map[key] = value; }
        public void PutBoolean(string key, bool value) { map[key] = value; }
        public string GetString(string key) => GetValue<string>(key, null);
        public int GetInt(string key) => GetValue(key, 0);
        public bool GetBoolean(string key) => GetValue(key, false);
    }

    public sealed class Bundle : BaseBundle, IParcelable
    {
        public Bundle() { }
        public Bundle(Bundle b) { if (b != null) foreach (var kv in b.map) map[kv.Key] = kv.Value; }
        public int DescribeContents() => 0;
        public void WriteToParcel(Parcel dest, ParcelableWriteFlags flags) { }
    }

    public class Environment : Java.Lang.Object
    {
        /// <summary>The app-data folder (Context.AppDataFolder).</summary>
        public static Java.IO.File DataDirectory => new Java.IO.File(Android.Content.Context.AppDataFolder);
    }

    public sealed class PersistableBundle : BaseBundle
    {
        public PersistableBundle() { }
    }

    /// <summary>The one main queue the host runs (Looper.MainLooper).</summary>
    public class Looper : Java.Lang.Object
    {
        readonly object gate = new object();
        readonly List<(long due, long seq, Action action)> queue = new List<(long, long, Action)>();
        long seq;
        static readonly Looper main = new Looper();
        [ThreadStatic] static Looper current;

        public static Looper MainLooper => main;
        public static Looper MyLooper() => current ?? (System.Threading.Thread.CurrentThread.ManagedThreadId == MainThreadId ? main : null);
        public static void Prepare() { if (current == null) current = new Looper(); }
        public static void PrepareMainLooper() { MainThreadId = System.Threading.Thread.CurrentThread.ManagedThreadId; current = main; }
        public static int MainThreadId { get; set; } = -1;
        public System.Threading.Thread Thread => null;
        public bool IsCurrentThread => MyLooper() == this;

        static long Now() => System.Environment.TickCount;

        public void Enqueue(Action action, long delayMillis)
        {
            lock (gate) { queue.Add((Now() + System.Math.Max(0, delayMillis), seq++, action)); System.Threading.Monitor.PulseAll(gate); }
        }

        /// <summary>How many items were ever queued (the host watches it to see whether work still arrives).</summary>
        internal long QueuedCount { get { lock (gate) return seq; } }

        /// <summary>Waits until an item is due or one is queued, at most the given time.</summary>
        internal void WaitForWork(int maxMillis)
        {
            lock (gate)
            {
                long wait = maxMillis, now = Now();
                foreach (var e in queue) wait = System.Math.Min(wait, e.due - now);
                if (wait > 0) System.Threading.Monitor.Wait(gate, (int)wait);
            }
        }

        public bool Remove(Action action)
        {
            lock (gate) { return queue.RemoveAll(e => e.action == action) > 0; }
        }

        public void RemoveAll(Predicate<Action> match)
        {
            lock (gate) { queue.RemoveAll(e => match(e.action)); }
        }

        /// <summary>Number of queued items (due or not).</summary>
        public int PendingCount { get { lock (gate) return queue.Count; } }

        /// <summary>Runs every item that is due now, including ones posted while running. Returns how many ran.</summary>
        public int RunPending()
        {
            int ran = 0;
            while (true)
            {
                Action next = null;
                lock (gate)
                {
                    long now = Now();
                    int best = -1;
                    for (int i = 0; i < queue.Count; i++)
                        if (queue[i].due <= now && (best < 0 || queue[i].due < queue[best].due || (queue[i].due == queue[best].due && queue[i].seq < queue[best].seq)))
                            best = i;
                    if (best < 0) break;
                    next = queue[best].action;
                    queue.RemoveAt(best);
                }
                next();
                ran++;
            }
            return ran;
        }

        public void Quit() { lock (gate) queue.Clear(); }
        public void QuitSafely() { Quit(); }
        public static void Loop() { }
    }

    /// <summary>Posts actions to a looper's queue (the main queue unless another looper is given); it remembers what it posted so it can take it back.</summary>
    public class Handler : Java.Lang.Object
    {
        readonly List<Action> posted = new List<Action>();
        public Handler() { Looper = Looper.MyLooper() ?? Looper.MainLooper; }
        public Handler(Looper looper) { Looper = looper ?? Looper.MainLooper; }
        public Looper Looper { get; }

        public bool Post(Action action) => PostDelayed(action, 0);
        public bool PostDelayed(Action action, long delayMillis)
        {
            Action entry = null;
            entry = () => { lock (posted) posted.Remove(entry); action(); };
            lock (posted) posted.Add(entry);
            Looper.Enqueue(entry, delayMillis);
            return true;
        }
        /// <summary>Takes back everything this handler posted that has not run yet (Android's null token).</summary>
        public void RemoveCallbacksAndMessages(Java.Lang.Object token)
        {
            Action[] pending;
            lock (posted) { pending = posted.ToArray(); posted.Clear(); }
            foreach (var a in pending) Looper.Remove(a);
        }
    }

    public static class SystemClock
    {
        static readonly System.Diagnostics.Stopwatch boot = System.Diagnostics.Stopwatch.StartNew();
        public static long UptimeMillis() => boot.ElapsedMilliseconds;
    }
}
