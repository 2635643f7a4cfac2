using System;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;

namespace Mitemex.Tests
{
    /// <summary>
    /// The program's start as a user runs it: example/Host in a process of its own, on an app-data folder of its
    /// own, against the tests' stand-in server, driven by the host's commands.
    /// </summary>
    public sealed class HostSession : IDisposable
    {
        static readonly object templateLock = new object();
        static string template;
        readonly StringBuilder answers = new StringBuilder();
        Process process;
        readonly string serverUrl;

        public string DataFolder { get; }

        /// <summary>The app-data folder's log of this session (what the app wrote to the phone's log).</summary>
        public string LogFile => Path.Combine(DataFolder, "host.log");

        HostSession(string dataFolder, string serverUrl = null)
        {
            DataFolder = dataFolder;
            this.serverUrl = serverUrl;
            Launch();
        }

        /// <summary>A first start, on a new app-data folder (against the tests' server, or the server at serverUrl).</summary>
        public static HostSession FirstStart(string serverUrl = null) => new HostSession(NewFolder(), serverUrl);

        /// <summary>A start on a folder that went through the first-run cards (Belgium, its first theater, login skipped): the ad shows.</summary>
        public static HostSession Started()
        {
            lock (templateLock)
            {
                if (template == null)
                {
                    using (var first = FirstStart())
                    {
                        foreach (var command in new[] { "pick countrySelection 1", "tap countryNextButton", "pick countrySelection 1", "tap countryNextButton", "tap loginSkip" })
                            first.Run(command);
                        first.WaitFor("Activity_OpenX");
                        template = first.DataFolder;
                    }
                }
                string folder = NewFolder();
                foreach (var file in Directory.GetFiles(template, "*", SearchOption.AllDirectories))
                {
                    string target = Path.Combine(folder, Path.GetRelativePath(template, file));
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    File.Copy(file, target);
                }
                return new HostSession(folder);
            }
        }

        /// <summary>Started, with the ad closed: the main screen on the films tab.</summary>
        public static HostSession OnMainScreen()
        {
            var session = Started();
            session.WaitFor("Overlay_Button_CANCEL");
            session.Run("tap Overlay_Button_CANCEL");
            session.WaitFor("Activity_Main");
            return session;
        }

        static string NewFolder() => Path.Combine(Path.GetTempPath(), "mitemex-host-" + Guid.NewGuid().ToString("N"));

        void Launch()
        {
            if (serverUrl == null) TestServer.EnsureStarted();
            var start = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
                WorkingDirectory = AppContext.BaseDirectory,
            };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
            start.ArgumentList.Add("--data");
            start.ArgumentList.Add(DataFolder);
            start.Environment["MITEMEX_SERVER_URL"] = serverUrl ?? TestServer.Url;
            Directory.CreateDirectory(DataFolder);
            var log = new StreamWriter(LogFile, true) { AutoFlush = true };
            process = Process.Start(start);
            process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (log) log.WriteLine(e.Data); };
            process.BeginErrorReadLine();
            var reader = process.StandardOutput;
            new Thread(() =>
            {
                int c;
                while ((c = reader.Read()) >= 0)
                    lock (answers) { answers.Append((char)c); Monitor.PulseAll(answers); }
            }) { IsBackground = true }.Start();
            Answer();
        }

        /// <summary>What the host answered since the last command, once it shows its prompt again.</summary>
        string Answer()
        {
            var end = DateTime.Now.AddMinutes(2);
            lock (answers)
            {
                // The prompt starts a line: a web view's "<url> title" line holds "> " too.
                while (!(answers.Length >= 2 && answers[answers.Length - 2] == '>' && answers[answers.Length - 1] == ' ' && (answers.Length == 2 || answers[answers.Length - 3] == '\n')))
                {
                    if (DateTime.Now > end || process.HasExited) throw new InvalidOperationException("the host gave no prompt; its log: " + LogFile + "\n" + answers);
                    Monitor.Wait(answers, 200);
                }
                string text = answers.ToString(0, answers.Length - 2);
                answers.Clear();
                return text;
            }
        }

        /// <summary>Runs one host command and returns what it printed.</summary>
        public string Run(string command)
        {
            process.StandardInput.WriteLine(command);
            process.StandardInput.Flush();
            return Answer();
        }

        public string Screen() => Run("screen");

        /// <summary>Lets the app run until the screen shows the text (or the time is up); returns the last screen.</summary>
        public string WaitFor(string text, int seconds = 60)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            string screen;
            while (!(screen = Screen()).Contains(text) && DateTime.Now < end)
                Run("wait 0.3");
            return screen;
        }

        /// <summary>
        /// From the main screen, signed out: More, My Mitemex, its login bar, the sign-in popup's next button, then the
        /// identity server's page with the user's e-mail and password (default: the stub server's demo user, Dana Demo).
        /// Returns once My Mitemex shows the user's name, back on the main screen's films tab.
        /// </summary>
        public void SignIn(string email = "demo@mitemex.example", string password = "Demo1234!")
        {
            Run("tap Tabbar_TabText 5");
            Run("tap Cell_More_Title 1");
            WaitFor("Topbar_UserName");
            Run("tap Topbar_UserName");
            WaitFor("loginNextButton");
            Run("tap loginNextButton");
            WaitFor("Log in to Mitemex");
            Run("form username=" + Uri.EscapeDataString(email) + " password=" + Uri.EscapeDataString(password));
            if (!WaitFor(" - Afmelden").Contains(" - Afmelden")) throw new InvalidOperationException("not signed in as " + email + "; its log: " + LogFile);
            Run("back");
            Run("tap Tabbar_TabText 1");
        }

        /// <summary>Quits the app and starts it again on the same folder.</summary>
        public void Restart()
        {
            Quit();
            Launch();
        }

        void Quit()
        {
            try
            {
                process.StandardInput.WriteLine("quit");
                process.StandardInput.Flush();
                if (!process.WaitForExit(10000)) process.Kill(true);
            }
            catch (InvalidOperationException) { }
            catch (IOException) { }
        }

        public void Dispose() => Quit();
    }
}
