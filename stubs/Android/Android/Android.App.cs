// Stand-in for Mono.Android's android.app (Android.App): only the members the app calls.
using System;
using System.Collections.Generic;
using System.Threading;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace Android.App
{
    public enum Result { Canceled = 0, Ok = -1 }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public bool MainLauncher { get; set; }
        public bool NoHistory { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public ScreenOrientation ScreenOrientation { get; set; } = ScreenOrientation.Unspecified;
        public ConfigChanges ConfigurationChanges { get; set; }
        public SoftInput WindowSoftInputMode { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Assembly, AllowMultiple = false, Inherited = false)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataScheme { get; set; }
    }

    /// <summary>Posts to the main queue (Looper.MainLooper); Send from another thread waits for it.</summary>
    public sealed class MainLooperSynchronizationContext : SynchronizationContext
    {
        public override void Post(SendOrPostCallback d, object state) { Looper.MainLooper.Enqueue(() => d(state), 0); }
        public override void Send(SendOrPostCallback d, object state)
        {
            if (Looper.MyLooper() == Looper.MainLooper) { d(state); return; }
            using (var done = new ManualResetEventSlim())
            {
                System.Exception error = null;
                Looper.MainLooper.Enqueue(() => { try { d(state); } catch (System.Exception e) { error = e; } finally { done.Set(); } }, 0);
                done.Wait();
                if (error != null) throw error;
            }
        }
        public override SynchronizationContext CreateCopy() => this;
    }

    public class Application : ContextWrapper
    {
        internal const string DefaultPackageName = "com.valrora.mitemex";
        static Context context;
        readonly List<IActivityLifecycleCallbacks> lifecycleCallbacks = new List<IActivityLifecycleCallbacks>();

        public Application() { if (context == null) context = this; }
        protected Application(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { if (context == null) context = this; }

        /// <summary>The application context; the host sets it when it creates the application.</summary>
        public static Context Context { get => context; set => context = value; }
        public static SynchronizationContext SynchronizationContext { get; set; } = new MainLooperSynchronizationContext();
        public override Context ApplicationContext => this;

        public virtual void OnCreate() { }
        public virtual void OnTerminate() { }
        public virtual void OnLowMemory() { }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) { lock (lifecycleCallbacks) lifecycleCallbacks.Add(callback); }
        public void UnregisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) { lock (lifecycleCallbacks) lifecycleCallbacks.Remove(callback); }

        public interface IActivityLifecycleCallbacks : IJavaObject
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityDestroyed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityStarted(Activity activity);
            void OnActivityStopped(Activity activity);
        }
    }

    /// <summary>What starts and finishes activities (the host's activity stack).</summary>
    public interface IActivityNavigator
    {
        void StartActivity(Context from, Intent intent, int requestCode, Bundle options);
        void Finish(Activity activity);
    }

    public class Activity : ContextThemeWrapper
    {
        /// <summary>The activity stack that starts and finishes activities; null until the host sets one.</summary>
        public static IActivityNavigator Navigator { get; set; }

        View contentView;
        Window window;

        public Activity() { }
        protected Activity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Intent Intent { get; set; }
        public Window Window => window ?? (window = new Window(this));
        public LayoutInflater LayoutInflater => LayoutInflater.From(this);
        public FragmentManager FragmentManager { get; } = new FragmentManager();
        public bool IsFinishing { get; private set; }
        public bool IsDestroyed { get; internal set; }
        public ScreenOrientation RequestedOrientation { get; set; } = ScreenOrientation.Unspecified;
        public virtual View CurrentFocus => Window.CurrentFocus;
        public Result ResultCode { get; private set; } = Result.Canceled;
        public Intent ResultData { get; private set; }
        public Activity CallingActivity { get; set; }
        public int RequestCode { get; set; } = -1;
        public View ContentView => contentView;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual void OnCreate(Bundle savedInstanceState, PersistableBundle persistentState) { OnCreate(savedInstanceState); }
        protected virtual void OnPostCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnRestart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPostResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        protected virtual void OnNewIntent(Intent intent) { }
        protected virtual void OnSaveInstanceState(Bundle outState) { }
        protected virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }
        public virtual void OnConfigurationChanged(Configuration newConfig) { }
        public virtual void OnBackPressed() { Finish(); }
        public virtual void OnContentChanged() { }

        /// <summary>Lifecycle entry points for the host's activity stack.</summary>
        public void PerformCreate(Bundle savedInstanceState) { OnCreate(savedInstanceState); OnPostCreate(savedInstanceState); }
        public void PerformStart() => OnStart();
        public void PerformRestart() => OnRestart();
        public void PerformResume() { OnResume(); OnPostResume(); }
        public void PerformPause() => OnPause();
        public void PerformStop() => OnStop();
        public void PerformDestroy() { IsDestroyed = true; OnDestroy(); }
        public void PerformNewIntent(Intent intent) => OnNewIntent(intent);
        public void PerformSaveInstanceState(Bundle outState) => OnSaveInstanceState(outState);
        public void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        public virtual void SetContentView(int layoutResID) { SetContentView(LayoutInflater.Inflate(layoutResID, null)); }
        public virtual void SetContentView(View view)
        {
            contentView = view;
            Window.SetContentView(view);
            OnContentChanged();
        }
        public virtual void AddContentView(View view, ViewGroup.LayoutParams @params) { if (view != null) view.LayoutParameters = @params; Window.AddContentView(view); }
        public virtual View FindViewById(int id) => Window.FindViewById(id);
        public T FindViewById<T>(int id) where T : View => FindViewById(id) as T;

        public void RunOnUiThread(Action action)
        {
            if (Looper.MyLooper() == Looper.MainLooper) action();
            else Looper.MainLooper.Enqueue(action, 0);
        }

        public virtual void Finish()
        {
            if (IsFinishing) return;
            IsFinishing = true;
            Navigator?.Finish(this);
        }
        public override void StartActivity(Intent intent) { Navigator?.StartActivity(this, intent, -1, null); }

        public void RequestPermissions(string[] permissions, int requestCode)
        {
            var results = new Permission[permissions?.Length ?? 0];
            for (int i = 0; i < results.Length; i++) results[i] = Permission.Granted;
            Looper.MainLooper.Enqueue(() => OnRequestPermissionsResult(requestCode, permissions, results), 0);
        }
        public bool ShouldShowRequestPermissionRationale(string permission) => false;
        public bool RequestWindowFeature([GeneratedEnum] WindowFeatures featureId) => Window.RequestFeature(featureId);
    }

    public class ActivityGroup : Activity
    {
        public ActivityGroup() { }
        public LocalActivityManager LocalActivityManager { get; } = new LocalActivityManager();
    }

    public class TabActivity : ActivityGroup
    {
        TabHost tabHost;
        public TabActivity() { }
        public TabHost TabHost
        {
            get
            {
                if (tabHost == null)
                {
                    tabHost = FindViewById(Android.Resource.Id.TabHost) as TabHost;
                    if (tabHost == null) { tabHost = new TabHost(this); }
                    tabHost.Setup(LocalActivityManager);
                }
                return tabHost;
            }
        }
    }

    public class LocalActivityManager : Java.Lang.Object
    {
    }

    public class ActionBar : Java.Lang.Object
    {
        public ActionBar() { }
    }

    public class Fragment : Java.Lang.Object
    {
        public Fragment() { }
        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Activity Activity { get; internal set; }
        public string Tag { get; internal set; }
        public int Id { get; internal set; }
        public bool IsAdded { get; internal set; }
        public bool IsHidden { get; internal set; }
        public Resources Resources => Activity?.Resources ?? Resources.System;
        public FragmentManager FragmentManager { get; internal set; }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnStart() { }
    }

    /// <summary>A fragment that shows a dialog: the dialog is created with OnCreateDialog when the fragment is added and shown.</summary>
    public class DialogFragment : Fragment, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener
    {
        public DialogFragment() { }
        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Dialog Dialog { get; internal set; }
        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);
        public virtual void Show(FragmentManager manager, string tag) { manager.BeginTransaction().Add(this, tag).Commit(); }
        public virtual void Dismiss() { Dialog?.Dismiss(); FragmentManager?.BeginTransaction().Remove(this).CommitAllowingStateLoss(); }
        public virtual void OnCancel(IDialogInterface dialog) { }
        public virtual void OnDismiss(IDialogInterface dialog) { }
    }

    /// <summary>Records fragment operations; the host's fragment support runs them.</summary>
    public class FragmentManager : Java.Lang.Object
    {
        readonly List<Fragment> fragments = new List<Fragment>();
        readonly List<FragmentTransaction> pending = new List<FragmentTransaction>();
        readonly Stack<FragmentTransaction> backStack = new Stack<FragmentTransaction>();
        public static Action<FragmentManager, FragmentTransaction> Executor { get; set; }
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        public Fragment FindFragmentByTag(string tag) => fragments.Find(f => f.Tag == tag);
        internal void Enqueue(FragmentTransaction t) { lock (pending) pending.Add(t); Looper.MainLooper.Enqueue(() => ExecutePendingTransactions(), 0); }
        public bool ExecutePendingTransactions()
        {
            List<FragmentTransaction> run;
            lock (pending) { run = new List<FragmentTransaction>(pending); pending.Clear(); }
            foreach (var t in run) Execute(t);
            return run.Count > 0;
        }
        void Execute(FragmentTransaction t)
        {
            foreach (var op in t.Ops)
            {
                switch (op.Kind)
                {
                    case "add": if (!fragments.Contains(op.Fragment)) { op.Fragment.Id = op.ContainerId; op.Fragment.Tag = op.Tag; op.Fragment.FragmentManager = this; op.Fragment.IsAdded = true; fragments.Add(op.Fragment); } break;
                    case "replace":
                        fragments.RemoveAll(f => { if (f.Id != op.ContainerId) return false; f.IsAdded = false; return true; });
                        op.Fragment.Id = op.ContainerId; op.Fragment.Tag = op.Tag; op.Fragment.FragmentManager = this; op.Fragment.IsAdded = true; fragments.Add(op.Fragment); break;
                    case "remove": op.Fragment.IsAdded = false; fragments.Remove(op.Fragment); break;
                    case "hide": op.Fragment.IsHidden = true; break;
                    case "show": op.Fragment.IsHidden = false; break;
                }
            }
            if (t.BackStackName != null || t.AddedToBackStack) backStack.Push(t);
            Executor?.Invoke(this, t);
        }
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        public sealed class Op { public string Kind; public int ContainerId; public Fragment Fragment; public string Tag; }
        readonly FragmentManager manager;
        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }
        public List<Op> Ops { get; } = new List<Op>();
        public string BackStackName { get; private set; }
        public bool AddedToBackStack { get; private set; }
        FragmentTransaction Do(string kind, int id, Fragment f, string tag) { Ops.Add(new Op { Kind = kind, ContainerId = id, Fragment = f, Tag = tag }); return this; }
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Do("add", containerViewId, fragment, tag);
        public FragmentTransaction Add(Fragment fragment, string tag) => Do("add", 0, fragment, tag);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag) => Do("replace", containerViewId, fragment, tag);
        public FragmentTransaction Remove(Fragment fragment) => Do("remove", fragment?.Id ?? 0, fragment, fragment?.Tag);
        public FragmentTransaction Show(Fragment fragment) => Do("show", fragment?.Id ?? 0, fragment, fragment?.Tag);
        public FragmentTransaction AddToBackStack(string name) { AddedToBackStack = true; BackStackName = name; return this; }
        public int Commit() { manager.Enqueue(this); return 0; }
        public int CommitAllowingStateLoss() => Commit();
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        Window window;
        public Dialog(Context context) { Context = context; }
        public Dialog(Context context, int themeResId) { Context = context; ThemeResId = themeResId; }
        protected Dialog(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) { Context = context; Cancelable = cancelable; }
        protected Dialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        bool created;
        public Context Context { get; }
        public int ThemeResId { get; }
        public Window Window => window ?? (window = new Window(Context));
        public bool IsShowing { get; private set; }
        public bool Cancelable { get; private set; } = true;

        public event EventHandler ShowEvent;
        public event EventHandler DismissEvent;
        public event EventHandler CancelEvent;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnStop() { }
        public virtual void SetContentView(View view) { Window.SetContentView(view); }
        public virtual View FindViewById(int id) => Window.FindViewById(id);
        public virtual void SetTitle(string title) { }
        public void SetCancelable(bool flag) { Cancelable = flag; }
        IDialogInterfaceOnDismissListener dismissListener;
        IDialogInterfaceOnCancelListener cancelListener;
        public virtual void Create() { if (!created) { created = true; OnCreate(null); } }
        public virtual void Show()
        {
            Create();
            if (IsShowing) return;
            IsShowing = true;
            OnStart();
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }
        public virtual void Hide() { IsShowing = false; }
        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            OnStop();
            DismissEvent?.Invoke(this, EventArgs.Empty);
            dismissListener?.OnDismiss(this);
        }
        public virtual void Cancel()
        {
            CancelEvent?.Invoke(this, EventArgs.Empty);
            cancelListener?.OnCancel(this);
            Dismiss();
        }
    }

    public class AlertDialog : Dialog
    {
        readonly Dictionary<int, (string text, EventHandler<DialogClickEventArgs> handler)> buttons = new Dictionary<int, (string, EventHandler<DialogClickEventArgs>)>();
        protected AlertDialog(Context context) : base(context) { }
        protected AlertDialog(Context context, int themeResId) : base(context, themeResId) { }
        public string TitleText { get; private set; }
        public string MessageText { get; private set; }
        public View CustomView { get; private set; }
        public override void SetTitle(string title) { TitleText = title; }
        public void SetMessage(string message) { MessageText = message; }
        public void SetView(View view) { CustomView = view; }
        public void SetButton(int whichButton, string text, EventHandler<DialogClickEventArgs> handler) { buttons[whichButton] = (text, handler); }
        /// <summary>Presses one of the dialog's buttons (DialogInterface.ButtonPositive etc.).</summary>
        public void PressButton(int whichButton) { if (buttons.TryGetValue(whichButton, out var b)) b.handler?.Invoke(this, new DialogClickEventArgs(whichButton)); Dismiss(); }

        public class Builder : Java.Lang.Object
        {
            readonly Context context;
            readonly int theme;
            string title, message;
            View view;
            bool cancelable = true;
            readonly List<(int which, string text, EventHandler<DialogClickEventArgs> handler)> buttons = new List<(int, string, EventHandler<DialogClickEventArgs>)>();
            EventHandler dismiss, cancel;
            public Builder(Context context) { this.context = context; }
            public Builder(Context context, int themeResId) { this.context = context; theme = themeResId; }
            public Builder SetMessage(string message) { this.message = message; return this; }
            public Builder SetView(View view) { this.view = view; return this; }
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { buttons.Add((DialogInterface.ButtonPositive, text, handler)); return this; }
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { buttons.Add((DialogInterface.ButtonNegative, text, handler)); return this; }
            public AlertDialog Create()
            {
                var d = new AlertDialog(context, theme);
                d.SetTitle(title);
                d.SetMessage(message);
                if (view != null) { d.SetView(view); d.SetContentView(view); }
                d.SetCancelable(cancelable);
                foreach (var b in buttons) d.SetButton(b.which, b.text, b.handler);
                if (dismiss != null) d.DismissEvent += dismiss;
                if (cancel != null) d.CancelEvent += cancel;
                return d;
            }
            public AlertDialog Show() { var d = Create(); d.Show(); return d; }
        }
    }

    public class DatePickerDialog : AlertDialog
    {
        readonly IOnDateSetListener listener;
        public DatePickerDialog(Context context, IOnDateSetListener listener, int year, int month, int dayOfMonth) : base(context)
        {
            this.listener = listener;
            DatePicker = new DatePicker(context);
            DatePicker.UpdateDate(year, month, dayOfMonth);
            SetButton(DialogInterface.ButtonPositive, "OK", (s, e) => listener?.OnDateSet(DatePicker, DatePicker.Year, DatePicker.Month, DatePicker.DayOfMonth));
        }
        public DatePicker DatePicker { get; }

        public interface IOnDateSetListener : IJavaObject
        {
            void OnDateSet(DatePicker view, int year, int month, int dayOfMonth);
        }
    }
}
