// Stand-in runtime, no Android counterpart: what the phone does around the app (activity stack, layout inflation, resources, main queue, web loading); the host installs it.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace Android.StandIn
{
    /// <summary>The host's entry to the stand-in: Install sets the platform hooks; the rest drives and inspects the running app.</summary>
    public static class StandInRuntime
    {
        static readonly ActivityStack activities = new ActivityStack();
        static readonly HashSet<string> warned = new HashSet<string>();
        static readonly List<Exception> errors = new List<Exception>();

        /// <summary>
        /// Makes the calling thread the main thread (Looper.MainLooper, and the main SynchronizationContext as its
        /// SynchronizationContext.Current) and sets the hooks: activity stack, layout reader (resourcesDir/layout), resource
        /// values (resourcesDir/values), assets (assetsDir) and web view loading.
        /// </summary>
        public static void Install(string resourcesDir, string assetsDir)
        {
            Looper.PrepareMainLooper();
            SynchronizationContext.SetSynchronizationContext(Application.SynchronizationContext);
            AppResources.Load(resourcesDir);
            AssetManager.Root = assetsDir;
            Activity.Navigator = activities;
            LayoutInflater.LayoutReader = LayoutReader.Inflate;
            Resources.Lookup = AppResources.Value;
            Resources.Missing = AppResources.ReportMissing;
            TypedArray.AttributeName = AppResources.AttributeName;
            TypedArray.Convert = AppResources.Convert;
            WebView.Loader = (view, url, headers) => WebLoader.Load(view, url, headers, false, null);
        }

        /// <summary>The activity on top of the stack (null when none is running).</summary>
        public static Activity CurrentActivity => activities.Top;

        /// <summary>The activity stack, bottom first.</summary>
        public static IReadOnlyList<Activity> Activities => activities.Snapshot;

        /// <summary>The dialogs being shown, in the order they were shown.</summary>
        public static IReadOnlyList<Dialog> ShownDialogs { get { lock (Dialog.Shown) return Dialog.Shown.ToArray(); } }

        /// <summary>Intents that no activity of the app handles (a browser, the phone dialer...): recorded, not run.</summary>
        public static IReadOnlyList<Intent> ExternalIntents => activities.External;

        /// <summary>Exceptions thrown by work on the main queue (or by web view clients) while the host ran it.</summary>
        public static IReadOnlyList<Exception> Errors { get { lock (errors) return errors.ToArray(); } }

        /// <summary>Starts an activity as the launcher or another app would (on the main queue).</summary>
        public static void StartActivity(Intent intent) => activities.StartActivity(Application.Context, intent, -1, null);

        /// <summary>The activity marked [Activity(MainLauncher = true)] among the loaded assemblies; null if none.</summary>
        public static Type LauncherActivityType() =>
            AppResources.Assemblies().SelectMany(AppResources.TypesOf).FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t)
                && ((ActivityAttribute)Attribute.GetCustomAttribute(t, typeof(ActivityAttribute), false))?.MainLauncher == true);

        /// <summary>The back key: OnBackPressed of the shown activity (inside a tab host, the current tab's activity). Call it on the main thread.</summary>
        public static void Back()
        {
            var target = CurrentActivity;
            while (target is ActivityGroup group && group.LocalActivityManager.CurrentActivity != null) target = group.LocalActivityManager.CurrentActivity;
            target?.OnBackPressed();
        }

        /// <summary>Runs the main queue until nothing has been queued (and no web load has been running) for the quiet time; false if max (one minute) passed first.</summary>
        public static bool RunUntilIdle(TimeSpan quiet) => RunUntilIdle(quiet, TimeSpan.FromMinutes(1));

        /// <summary>Runs the main queue until nothing has been queued (and no web load has been running) for the quiet time; false if max passed first. Call it on the main thread.</summary>
        public static bool RunUntilIdle(TimeSpan quiet, TimeSpan max)
        {
            var looper = Looper.MainLooper;
            var clock = Stopwatch.StartNew();
            long seen = -1;
            var last = TimeSpan.Zero;
            while (true)
            {
                bool ran = RunDue() > 0;
                long queued = looper.QueuedCount;
                if (ran || queued != seen || WebLoader.InFlight > 0) { seen = queued; last = clock.Elapsed; }
                var now = clock.Elapsed;
                if (now - last >= quiet) return true;
                if (now >= max) return false;
                looper.WaitForWork((int)Math.Max(1, Math.Min(50, Math.Min((quiet - (now - last)).TotalMilliseconds, (max - now).TotalMilliseconds))));
            }
        }

        /// <summary>Runs the main queue for the given time (delayed items run when due).</summary>
        public static void RunFor(TimeSpan time)
        {
            var clock = Stopwatch.StartNew();
            while (true)
            {
                RunDue();
                var left = time - clock.Elapsed;
                if (left <= TimeSpan.Zero) return;
                Looper.MainLooper.WaitForWork((int)Math.Max(1, Math.Min(50, left.TotalMilliseconds)));
            }
        }

        static int RunDue()
        {
            int ran = 0;
            while (true)
            {
                try { return ran + Looper.MainLooper.RunPending(); }
                catch (Exception e) { ran++; Report(e); }
            }
        }

        internal static void Report(Exception e)
        {
            lock (errors) errors.Add(e);
            Console.Error.WriteLine("stand-in: unhandled exception on the main queue: " + e);
        }

        /// <summary>Writes a warning line to stderr, once per text.</summary>
        internal static void Warn(string text)
        {
            lock (warned) if (!warned.Add(text)) return;
            Console.Error.WriteLine("stand-in: warning: " + text);
        }

        /// <summary>The name of a view id ("title" for Resource.Id.title, "android:tabhost" for platform ids); null if unknown.</summary>
        public static string IdName(int id) => id == View.NoId ? null : AppResources.NameOf(id, "id");

        /// <summary>The view id of a name ("title", "@+id/title", "@android:id/tabhost"); made up if the app's Resource.Id lacks it.</summary>
        public static int IdOf(string name)
        {
            if (name.StartsWith("@", StringComparison.Ordinal)) return AppResources.ViewId(name);
            if (name.StartsWith("android:", StringComparison.Ordinal)) return AppResources.ViewId("@android:id/" + name.Substring(8));
            return AppResources.ViewId("@id/" + name);
        }

        /// <summary>The roots of what is shown: the current activity's window, then the shown dialogs' windows.</summary>
        public static IReadOnlyList<View> ShownRoots()
        {
            var roots = new List<View>();
            var top = CurrentActivity;
            if (top != null) roots.Add(top.Window.DecorView);
            // A dialog shown over an activity's window is in that tree already.
            foreach (var d in ShownDialogs) if (d.Window.DecorView.Parent == null) roots.Add(d.Window.DecorView);
            return roots;
        }

        /// <summary>Every shown view (visible, under visible parents), in tree order.</summary>
        public static IReadOnlyList<View> ShownViews()
        {
            var all = new List<View>();
            void Walk(View v)
            {
                if (v.Visibility != ViewStates.Visible) return;
                all.Add(v);
                if (v is ViewGroup g) for (int i = 0; i < g.ChildCount; i++) Walk(g.GetChildAt(i));
            }
            foreach (var root in ShownRoots()) Walk(root);
            return all;
        }

        /// <summary>The shown views with that id name, in tree order.</summary>
        public static IReadOnlyList<View> FindShownViews(string idName)
        {
            int id = IdOf(idName);
            return ShownViews().Where(v => v.Id == id).ToList();
        }

        /// <summary>
        /// The user picks item `position` (from 0): a tab host switches tab, a spinner selects it, a list or grid clicks the
        /// item, a view with an int CurrentItem (a pager) goes to it, any other view group clicks that child. False if there is no such item.
        /// </summary>
        public static bool Pick(View view, int position)
        {
            switch (view)
            {
                case TabHost tabs:
                    tabs.CurrentTab = position;
                    return tabs.CurrentTab == position;
                case AbsSpinner spinner:
                    if (spinner.RawAdapter == null || position < 0 || position >= spinner.RawAdapter.Count) return false;
                    spinner.SetSelection(position);
                    return true;
                case AdapterView list:
                    var item = list.GetChildAt(position - list.FirstVisiblePosition);
                    if (item == null) return false;
                    list.PerformItemClick(item, position, list.GetItemIdAtPosition(position));
                    return true;
            }
            var current = view.GetType().GetProperty("CurrentItem");
            if (current != null && current.PropertyType == typeof(int) && current.CanWrite) { current.SetValue(view, position); return true; }
            var child = (view as ViewGroup)?.GetChildAt(position);
            if (child == null) return false;
            child.PerformClick();
            return true;
        }

        /// <summary>
        /// The user's finger on the view: the down and up touch go from the window down to it, each view group on the
        /// way may intercept them, and where the view doesn't take them its parents get them in turn, as on a phone (a
        /// clickable view clicks on the up touch).
        /// </summary>
        public static void Tap(View view)
        {
            var path = new List<View>();
            for (var v = view; v != null; v = v.Parent as View) path.Insert(0, v);
            bool Deliver(MotionEvent e, int i)
            {
                var v = path[i];
                if (i + 1 < path.Count && !(v is ViewGroup g && g.OnInterceptTouchEvent(e)) && Deliver(e, i + 1)) return true;
                return v.DispatchToSelf(e);
            }
            long now = SystemClock.UptimeMillis();
            foreach (var action in new[] { MotionEventActions.Down, MotionEventActions.Up })
            {
                var e = MotionEvent.Obtain(now, now, action, 0, 0, 0);
                e.Target = view;
                Deliver(e, 0);
            }
        }

        /// <summary>The user follows a link in the page: the web view goes to the URL (its client may take it over).</summary>
        public static void FollowLink(WebView view, string url) => WebLoader.Load(view, url, null, true, null);

        /// <summary>
        /// The user fills in and submits a form of the shown page, as a browser does: the first form that has a field for
        /// each given name; its fields keep their values (hidden ones too) unless given; a submit button is sent only when
        /// it is given (the one the user presses). The form goes to its action (the page itself if none), by its method.
        /// False if the page has no such form.
        /// </summary>
        public static bool SubmitShownForm(WebView view, IDictionary<string, string> values)
        {
            const System.Text.RegularExpressions.RegexOptions options = System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline;
            string Attribute(string tag, string name)
            {
                var m = System.Text.RegularExpressions.Regex.Match(tag, "\\s" + name + "\\s*=\\s*(\"([^\"]*)\"|'([^']*)'|([^\\s>]+))", options);
                return m.Success ? System.Net.WebUtility.HtmlDecode(m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value) : null;
            }
            foreach (System.Text.RegularExpressions.Match form in System.Text.RegularExpressions.Regex.Matches(view.Content ?? "", "<form\\b([^>]*)>(.*?)</form>", options))
            {
                var fields = new Dictionary<string, string>();
                var buttons = new HashSet<string>();
                foreach (System.Text.RegularExpressions.Match field in System.Text.RegularExpressions.Regex.Matches(form.Groups[2].Value, "<(?<t>textarea|select)\\b(?<a>[^>]*)>(?<c>.*?)</\\k<t>>|<(?<t>input|button)\\b(?<a>[^>]*)>", options))
                {
                    string element = field.Groups["t"].Value.ToLowerInvariant(), tag = field.Groups["a"].Value, name = Attribute(tag, "name");
                    if (name == null) continue;
                    string kind = (Attribute(tag, "type") ?? (element == "button" ? "submit" : "text")).ToLowerInvariant();
                    if (kind == "submit" || kind == "image") { buttons.Add(name); continue; }
                    if ((kind == "checkbox" || kind == "radio") && !System.Text.RegularExpressions.Regex.IsMatch(tag, "\\schecked", options)) continue;
                    string value = Attribute(tag, "value");
                    if (element == "textarea") value = System.Net.WebUtility.HtmlDecode(field.Groups["c"].Value);
                    if (element == "select")
                    {
                        var options1 = System.Text.RegularExpressions.Regex.Matches(field.Groups["c"].Value, "<option\\b([^>]*)>([^<]*)", options).Cast<System.Text.RegularExpressions.Match>().ToList();
                        var chosen = options1.FirstOrDefault(o => System.Text.RegularExpressions.Regex.IsMatch(o.Groups[1].Value, "\\sselected", options)) ?? options1.FirstOrDefault();
                        value = chosen == null ? null : Attribute(chosen.Groups[1].Value, "value") ?? chosen.Groups[2].Value.Trim();
                    }
                    fields[name] = value ?? "";
                }
                if (!values.Keys.All(k => fields.ContainsKey(k) || buttons.Contains(k))) continue;
                foreach (var v in values) fields[v.Key] = v.Value;
                string action = Attribute(form.Groups[1].Value, "action");
                string url = string.IsNullOrEmpty(action) ? view.Url : new Uri(new Uri(view.Url), action).ToString();
                if ((Attribute(form.Groups[1].Value, "method") ?? "get").ToLowerInvariant() == "post") { SubmitForm(view, url, fields); return true; }
                string query = string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value)));
                FollowLink(view, url.Split('?')[0] + "?" + query);
                return true;
            }
            return false;
        }

        /// <summary>The user submits a form of the page: its fields are POSTed to the URL.</summary>
        public static void SubmitForm(WebView view, string url, IDictionary<string, string> fields) => WebLoader.Load(view, url, null, true, fields ?? new Dictionary<string, string>());

        /// <summary>
        /// What is shown, one view a line, indented by depth: type, #idName, "text"; views that are gone or invisible are
        /// left out. Then the toast on screen, and last the latest intent handed to another app, with its URI.
        /// </summary>
        public static string DescribeScreen()
        {
            var sb = new StringBuilder();
            void Walk(View v, int depth)
            {
                if (v.Visibility != ViewStates.Visible) return;
                sb.Append(' ', depth * 2).Append(v.GetType().Name);
                var name = IdName(v.Id);
                if (name != null) sb.Append(" #").Append(name);
                if (v is TextView t && t.Text.Length > 0) sb.Append(" \"").Append(t.Text.Replace("\n", "\\n")).Append('"');
                else if (v is TextView h && !string.IsNullOrEmpty(h.Hint)) sb.Append(" (hint \"").Append(h.Hint).Append("\")");
                if (v is CompoundButton c) sb.Append(c.Checked ? " [x]" : " [ ]");
                if (!v.Enabled) sb.Append(" (disabled)");
                if (v is WebView w && w.Url != null) sb.Append(" <").Append(w.Url).Append('>').Append(w.Title == null ? "" : " \"" + w.Title + "\"");
                if (v is Android.Support.V4.View.ViewPager pager && pager.Adapter != null) sb.Append(" [page ").Append(pager.CurrentItem + 1).Append(" of ").Append(pager.Adapter.Count).Append(']');
                sb.Append('\n');
                if (v is ViewGroup g) for (int i = 0; i < g.ChildCount; i++) Walk(g.GetChildAt(i), depth + 1);
            }
            var top = CurrentActivity;
            if (top != null)
            {
                sb.Append(top.GetType().Name).Append('\n');
                Walk(top.Window.DecorView, 1);
            }
            foreach (var d in ShownDialogs)
            {
                if (d.Window.DecorView.Parent != null) continue;
                sb.Append(d.GetType().Name);
                if (d is Android.App.AlertDialog a) sb.Append(" \"").Append(a.TitleText).Append("\" \"").Append(a.MessageText).Append('"');
                sb.Append('\n');
                Walk(d.Window.DecorView, 1);
            }
            var toast = Toast.LastShown;
            if (toast != null && toast.IsOnScreen) sb.Append("Toast \"").Append(toast.Text).Append("\"\n");
            var handed = ExternalIntents.LastOrDefault();
            if (handed != null) sb.Append("handed to another app: ").Append(handed.Action).Append(' ').Append(handed.Data).Append('\n');
            return sb.ToString();
        }
    }
}
