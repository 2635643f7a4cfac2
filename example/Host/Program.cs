// The start: boots the app as a phone would (app-data folder, MainApplication.OnCreate, the
// launcher activity), then takes the commands of DESIGN.md from standard input, one a line.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Android.App;
using Android.Content;
using Android.OS;
using Android.StandIn;
using Android.Views;
using Android.Webkit;
using Android.Widget;

namespace Mitemex.Host
{
    public static class Program
    {
        static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(400);

        public static int Main(string[] args)
        {
            string data = args.SkipWhile(a => a != "--data").Skip(1).FirstOrDefault() ?? Path.Combine(Environment.CurrentDirectory, "appdata");
            Start(data);
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit")
                    break;
                try
                {
                    Run(line.Trim());
                }
                catch (Exception ex)
                {
                    Console.WriteLine("error: " + ex.Message);
                }
                StandInRuntime.RunUntilIdle(Quiet);
            }
            return 0;
        }

        /// <summary>
        /// The phone's part: the app-data folder, the application, then the launcher activity.
        /// </summary>
        public static void Start(string dataFolder)
        {
            Directory.CreateDirectory(dataFolder);
            Context.AppDataFolder = dataFolder;
            Looper.PrepareMainLooper();
            StandInRuntime.Install(Path.Combine(AppContext.BaseDirectory, "Resources"), Path.Combine(AppContext.BaseDirectory, "Assets"));
            var app = new global::Mitemex.Droid.Pelmeto.MainApplication();
            Android.App.Application.Context = app;
            app.OnCreate();
            Type launcher = typeof(global::Mitemex.Droid.Pelmeto.MainApplication).Assembly.GetTypes()
                .First(t => t.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            app.StartActivity(new Intent(app, launcher));
            StandInRuntime.RunUntilIdle(Quiet);
        }

        public static void Run(string command)
        {
            string[] parts = command.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
                return;
            switch (parts[0])
            {
                case "screen":
                    Console.Write(Screen());
                    break;
                case "tap":
                    Find(parts[1], parts.Length > 2 ? int.Parse(parts[2]) : 1).PerformClick();
                    break;
                case "type":
                    ((TextView)Find(parts[1], 1)).Text = parts.Length > 2 ? parts[2] : "";
                    break;
                case "pick":
                    Pick(Find(parts[1], 1), int.Parse(parts[2]));
                    break;
                case "web":
                    ((WebView)Shown(Root()).First(v => v is WebView)).LoadUrl(parts[1]);
                    break;
                case "back":
                    StandInRuntime.CurrentActivity.OnBackPressed();
                    break;
                case "wait":
                    var end = DateTime.Now.AddSeconds(double.Parse(parts[1]));
                    while (DateTime.Now < end)
                    {
                        Looper.MainLooper.RunPending();
                        Thread.Sleep(20);
                    }
                    break;
                default:
                    Console.WriteLine("unknown command: " + parts[0]);
                    break;
            }
        }

        static View Root()
        {
            return StandInRuntime.CurrentActivity.Window.DecorView;
        }

        /// <summary>
        /// The shown views, depth first: views that are gone or invisible are left out with
        /// everything in them.
        /// </summary>
        static IEnumerable<View> Shown(View view)
        {
            if (view.Visibility != ViewStates.Visible)
                yield break;
            yield return view;
            if (view is ViewGroup group)
                for (int i = 0; i < group.ChildCount; i++)
                    foreach (var child in Shown(group.GetChildAt(i)))
                        yield return child;
        }

        static View Find(string idName, int n)
        {
            int id = IdOf(idName);
            return Shown(Root()).Where(v => v.Id == id).Skip(n - 1).FirstOrDefault() ?? throw new InvalidOperationException("no shown view #" + idName);
        }

        static void Pick(View view, int n)
        {
            switch (view)
            {
                case TabHost tabHost:
                    tabHost.CurrentTab = n;
                    break;
                case AdapterView adapterView when adapterView is Spinner:
                    adapterView.SetSelection(n);
                    break;
                case AdapterView adapterView:
                    adapterView.PerformItemClick(adapterView.GetChildAt(n), n, n);
                    break;
                case Android.Support.V4.View.ViewPager pager:
                    pager.CurrentItem = n;
                    break;
                default:
                    throw new InvalidOperationException("#" + view.Id + " has no items to pick");
            }
        }

        public static string Screen()
        {
            var text = new System.Text.StringBuilder();
            Print(Root(), 0, text);
            return text.ToString();
        }

        static void Print(View view, int depth, System.Text.StringBuilder text)
        {
            if (view.Visibility != ViewStates.Visible)
                return;
            text.Append(new string(' ', depth * 2)).Append(view.GetType().Name);
            string name = NameOf(view.Id);
            if (name != null)
                text.Append(" #").Append(name);
            if (view is TextView textView && !string.IsNullOrEmpty(textView.Text))
                text.Append(" \"").Append(textView.Text.Replace("\n", " ")).Append('"');
            text.AppendLine();
            if (view is ViewGroup group)
                for (int i = 0; i < group.ChildCount; i++)
                    Print(group.GetChildAt(i), depth + 1, text);
        }

        static readonly Dictionary<string, int> Ids = typeof(global::Mitemex.Droid.Resource.Id)
            .GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.IsLiteral)
            .GroupBy(f => (int)f.GetValue(null)).ToDictionary(g => g.First().Name, g => g.Key);

        static int IdOf(string name)
        {
            return Ids.TryGetValue(name, out int id) ? id : throw new InvalidOperationException("no id named " + name);
        }

        static string NameOf(int id)
        {
            return id <= 0 ? null : Ids.FirstOrDefault(pair => pair.Value == id).Key;
        }
    }
}
