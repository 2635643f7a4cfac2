// The start: boots the app as a phone would (app-data folder, MainApplication.OnCreate, the
// launcher activity), then takes the commands of DESIGN.md from standard input, one a line.
using System;
using System.IO;
using System.Linq;
using Android.App;
using Android.Content;
using Android.StandIn;
using Android.Webkit;
using Android.Widget;

namespace Mitemex.Host
{
    public static class Program
    {
        static readonly TimeSpan Quiet = TimeSpan.FromMilliseconds(400);

        public static int Main(string[] args)
        {
            string data = args.SkipWhile(a => a != "--data").Skip(1).FirstOrDefault() ?? Path.Combine(System.Environment.CurrentDirectory, "appdata");
            // What the app writes to the console goes to the phone's log (stderr here); standard
            // output carries the commands' answers, each followed by the prompt "> ".
            var answers = Console.Out;
            Console.SetOut(Console.Error);
            Start(data);
            string line;
            answers.Write("> ");
            answers.Flush();
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                try
                {
                    answers.Write(Run(line.Trim()));
                }
                catch (Exception ex)
                {
                    answers.WriteLine("error: " + ex.Message);
                    Console.Error.WriteLine(ex);
                }
                StandInRuntime.RunUntilIdle(Quiet);
                answers.Write("> ");
                answers.Flush();
            }
            return 0;
        }

        /// <summary>
        /// The phone's part: the app-data folder, the application and its OnCreate, then the
        /// launcher activity.
        /// </summary>
        public static void Start(string dataFolder)
        {
            Directory.CreateDirectory(dataFolder);
            Context.AppDataFolder = dataFolder;
            // The app's personal folder (Environment.SpecialFolder.Personal) is its files folder, as on the phone:
            // .NET finds that folder here as the XDG documents folder under HOME.
            System.Environment.SetEnvironmentVariable("HOME", Path.GetFullPath(dataFolder));
            System.Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", null);
            Directory.CreateDirectory(Path.Combine(dataFolder, ".config"));
            Directory.CreateDirectory(Path.Combine(dataFolder, "files"));
            File.WriteAllText(Path.Combine(dataFolder, ".config", "user-dirs.dirs"), "XDG_DOCUMENTS_DIR=\"$HOME/files\"\n");
            // Every list cell is bound here (a phone binds the shown ones), and each image download waits on a worker
            // thread: enough workers from the start keep the app's other background work from queueing behind them.
            System.Threading.ThreadPool.SetMinThreads(256, 256);
            StandInRuntime.Install(Path.Combine(AppContext.BaseDirectory, "Resources"), Path.Combine(AppContext.BaseDirectory, "Assets"));
            var app = new global::Mitemex.Droid.Pelmeto.MainApplication();
            Android.App.Application.Context = app;
            app.OnCreate();
            StandInRuntime.StartActivity(new Intent(app, StandInRuntime.LauncherActivityType()));
            StandInRuntime.RunUntilIdle(TimeSpan.FromSeconds(2));
        }

        /// <summary>
        /// One command; returns what it prints.
        /// </summary>
        public static string Run(string command)
        {
            string[] parts = command.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            switch (parts.Length == 0 ? "" : parts[0])
            {
                case "":
                    return "";
                case "screen":
                    return StandInRuntime.DescribeScreen();
                case "tap":
                    StandInRuntime.Tap(parts.Length > 2 ? Find(parts[1] + "@" + parts[2]) : Find(parts[1]));
                    return "";
                case "type":
                    ((TextView)Find(parts[1])).Text = parts.Length > 2 ? parts[2] : "";
                    return "";
                case "pick":
                    return StandInRuntime.Pick(Find(parts[1]), int.Parse(parts[2])) ? "" : "no item " + parts[2] + "\n";
                case "form":
                    var values = (parts.Length > 1 ? string.Join(" ", parts.Skip(1)) : "").Split(' ', StringSplitOptions.RemoveEmptyEntries)
                        .ToDictionary(f => f.Split('=')[0], f => Uri.UnescapeDataString(f.Substring(f.IndexOf('=') + 1)));
                    return StandInRuntime.SubmitShownForm(ShownWebView(), values) ? "" : "no form with " + string.Join(", ", values.Keys) + "\n";
                case "action":
                    ((TextView)Find(parts[1])).OnEditorAction(parts.Length > 2 ? Enum.Parse<Android.Views.InputMethods.ImeAction>(parts[2], true) : Android.Views.InputMethods.ImeAction.Search);
                    return "";
                case "refresh":
                    ((Android.Support.V4.Widget.SwipeRefreshLayout)(parts.Length > 1 ? Find(parts[1]) : StandInRuntime.ShownViews().First(v => v is Android.Support.V4.Widget.SwipeRefreshLayout))).Pull();
                    return "";
                case "location":
                    Plugin.Geolocator.CrossGeolocator.Device.Position = new Plugin.Geolocator.Abstractions.Position(
                        double.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture), double.Parse(parts[2], System.Globalization.CultureInfo.InvariantCulture));
                    return "";
                case "web":
                    StandInRuntime.FollowLink(ShownWebView(), parts[1]);
                    return "";
                case "scan":
                    var seen = Android.Gms.Vision.CameraSource.ShowQrCode(command.Substring(4).Trim());
                    if (seen == null) return "no camera running\n";
                    while (!seen.IsCompleted) StandInRuntime.RunFor(TimeSpan.FromMilliseconds(50));
                    return "";
                case "link":
                    var link = Android.Net.Uri.Parse(parts[1]);
                    var taker = LinkTaker(parts[1].Split(':')[0]) ?? throw new InvalidOperationException("no activity of the app takes " + parts[1]);
                    StandInRuntime.StartActivity(new Intent(Intent.ActionView, link, Android.App.Application.Context, taker).AddFlags(ActivityFlags.NewTask));
                    return "";
                case "back":
                    StandInRuntime.Back();
                    return "";
                case "wait":
                    StandInRuntime.RunFor(TimeSpan.FromSeconds(double.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture)));
                    return "";
                default:
                    return "unknown command: " + parts[0] + "\n";
            }
        }

        /// <summary>The activity whose intent filter takes a link the user opens (action VIEW, browsable, the link's scheme), as the phone resolves it.</summary>
        static Type LinkTaker(string scheme) =>
            AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).SelectMany(a => { try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
                .FirstOrDefault(t => typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract && t.GetCustomAttributes(typeof(IntentFilterAttribute), false).Cast<IntentFilterAttribute>()
                    .Any(f => f.Actions.Contains(Intent.ActionView) && (f.Categories ?? new string[0]).Contains(Intent.CategoryBrowsable) && f.DataScheme == scheme));

        static WebView ShownWebView() => (WebView)StandInRuntime.ShownViews().LastOrDefault(v => v is WebView) ?? throw new InvalidOperationException("no web view is shown");

        /// <summary>
        /// The shown view that "ID" (the first with that id name) or "ID@N" (the Nth, from 1) names.
        /// </summary>
        static Android.Views.View Find(string reference)
        {
            int at = reference.LastIndexOf('@');
            string idName = at < 0 ? reference : reference.Substring(0, at);
            int n = at < 0 ? 1 : int.Parse(reference.Substring(at + 1));
            var views = StandInRuntime.FindShownViews(idName);
            // A view without an id (a rating popup's stars) is named by its type, as `screen` shows it.
            if (views.Count == 0) views = StandInRuntime.ShownViews().Where(v => v.Id == Android.Views.View.NoId && v.GetType().Name == idName).ToList();
            return views.Skip(n - 1).FirstOrDefault() ?? throw new InvalidOperationException("no shown view #" + idName + " " + n);
        }
    }
}
