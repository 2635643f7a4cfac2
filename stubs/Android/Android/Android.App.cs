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
        // One application per process: the callbacks of every Application object are raised for every activity.
        static readonly List<IActivityLifecycleCallbacks> lifecycleCallbacks = new List<IActivityLifecycleCallbacks>();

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
        internal static void DispatchLifecycle(Action<IActivityLifecycleCallbacks> call)
        {
            IActivityLifecycleCallbacks[] all;
            lock (lifecycleCallbacks) all = lifecycleCallbacks.ToArray();
            foreach (var c in all) call(c);
        }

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

        /// <summary>Where an activity is in its lifecycle; Perform* set it, MoveTo walks to a target step by step.</summary>
        internal enum LifeState { Destroyed = -1, Initial = 0, Created = 1, Started = 2, Resumed = 3 }

        View contentView;
        Window window;
        bool stoppedOnce;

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
        internal LifeState State { get; private set; }
        /// <summary>The activity group (tab host activity) this one runs in; null for activities of the stack.</summary>
        internal Activity ParentActivity { get; set; }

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

        /// <summary>Lifecycle entry points for the host's activity stack; each raises the application's lifecycle callbacks, as the base call does.</summary>
        public void PerformCreate(Bundle savedInstanceState)
        {
            State = LifeState.Created;
            Application.DispatchLifecycle(c => c.OnActivityCreated(this, savedInstanceState));
            OnCreate(savedInstanceState);
            OnPostCreate(savedInstanceState);
        }
        public void PerformStart() { State = LifeState.Started; Application.DispatchLifecycle(c => c.OnActivityStarted(this)); OnStart(); }
        public void PerformRestart() => OnRestart();
        public void PerformResume()
        {
            State = LifeState.Resumed;
            Application.DispatchLifecycle(c => c.OnActivityResumed(this));
            OnResume();
            OnPostResume();
            if (ParentActivity == null) Window.DecorView.AttachAsWindowRoot();
        }
        public void PerformPause() { State = LifeState.Started; Application.DispatchLifecycle(c => c.OnActivityPaused(this)); OnPause(); }
        public void PerformStop() { State = LifeState.Created; stoppedOnce = true; Application.DispatchLifecycle(c => c.OnActivityStopped(this)); OnStop(); }
        public void PerformDestroy()
        {
            State = LifeState.Destroyed;
            IsDestroyed = true;
            Application.DispatchLifecycle(c => c.OnActivityDestroyed(this));
            OnDestroy();
            if (ParentActivity == null) Window.DecorView.DetachAsWindowRoot();
        }
        public void PerformNewIntent(Intent intent) => OnNewIntent(intent);
        public void PerformSaveInstanceState(Bundle outState) => OnSaveInstanceState(outState);
        public void PerformActivityResult(int requestCode, Result resultCode, Intent data) => OnActivityResult(requestCode, resultCode, data);

        /// <summary>Runs the lifecycle steps from the current state to the target (create, start, resume / pause, stop, destroy); finish() stops the way up.</summary>
        internal void MoveTo(LifeState target)
        {
            while (State != target && State != LifeState.Destroyed)
            {
                if (target > State)
                {
                    if (IsFinishing && State != LifeState.Initial) return;
                    if (State == LifeState.Initial) PerformCreate(null);
                    else if (State == LifeState.Created) { if (stoppedOnce) PerformRestart(); PerformStart(); }
                    else PerformResume();
                }
                else if (State == LifeState.Resumed) PerformPause();
                else if (State == LifeState.Started) PerformStop();
                else if (State == LifeState.Created) PerformDestroy();
                else State = LifeState.Destroyed;
            }
        }

        /// <summary>The activity type an intent names (its component's type, or its class name among the loaded assemblies); null if none.</summary>
        internal static Type ActivityTypeFor(Intent intent)
        {
            var component = intent?.Component;
            if (component == null) return null;
            if (component.Type != null) return typeof(Activity).IsAssignableFrom(component.Type) ? component.Type : null;
            if (string.IsNullOrEmpty(component.ClassName)) return null;
            foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t;
                try { t = assembly.GetType(component.ClassName, false, true); } catch (System.Exception) { continue; }
                if (t != null && typeof(Activity).IsAssignableFrom(t) && !t.IsAbstract) return t;
            }
            return null;
        }

        public virtual void SetContentView(int layoutResID)
        {
            var decor = (ViewGroup)Window.DecorView;
            decor.RemoveAllViews();
            LayoutInflater.Inflate(layoutResID, decor, true);
            contentView = decor.GetChildAt(0);
            OnContentChanged();
        }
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

        /// <summary>Finishes the activity (an activity in a group finishes its group, as finishFromChild does).</summary>
        public virtual void Finish()
        {
            if (ParentActivity != null) { ParentActivity.Finish(); return; }
            if (IsFinishing) return;
            IsFinishing = true;
            Navigator?.Finish(this);
        }
        public void SetResult([GeneratedEnum] Result resultCode) => SetResult(resultCode, null);
        public void SetResult([GeneratedEnum] Result resultCode, Intent data) { ResultCode = resultCode; ResultData = data; }
        /// <summary>
        /// With no Navigator set, StartActivity and StartActivityForResult do nothing, whereas
        /// Android either launches the activity or throws ActivityNotFoundException.
        /// </summary>
        public override void StartActivity(Intent intent) { Navigator?.StartActivity(this, intent, -1, null); }
        public virtual void StartActivityForResult(Intent intent, int requestCode) { Navigator?.StartActivity(this, intent, requestCode, null); }

        public void RequestPermissions(string[] permissions, int requestCode)
        {
            // Every requested permission is reported as Granted on a later turn of the main queue,
            // with no prompt. Android asks the user and may report Denied.
            var results = new Permission[permissions?.Length ?? 0];
            for (int i = 0; i < results.Length; i++) results[i] = Permission.Granted;
            Looper.MainLooper.Enqueue(() => OnRequestPermissionsResult(requestCode, permissions, results), 0);
        }
        /// <summary>
        /// Always false here, while Android returns true for a permission the user has denied
        /// before without asking not to be asked again.
        /// </summary>
        public bool ShouldShowRequestPermissionRationale(string permission) => false;
        public bool RequestWindowFeature([GeneratedEnum] WindowFeatures featureId) => Window.RequestFeature(featureId);
    }

    /// <summary>An activity that runs other activities inside it (its LocalActivityManager follows its lifecycle).</summary>
    public class ActivityGroup : Activity
    {
        public ActivityGroup() { LocalActivityManager = new LocalActivityManager(this, true); }
        public LocalActivityManager LocalActivityManager { get; }
        protected override void OnCreate(Bundle savedInstanceState) { base.OnCreate(savedInstanceState); LocalActivityManager.DispatchCreate(savedInstanceState); }
        protected override void OnResume() { base.OnResume(); LocalActivityManager.DispatchResume(); }
        protected override void OnPause() { base.OnPause(); LocalActivityManager.DispatchPause(IsFinishing); }
        protected override void OnStop() { base.OnStop(); LocalActivityManager.DispatchStop(); }
        protected override void OnDestroy() { base.OnDestroy(); LocalActivityManager.DispatchDestroy(IsFinishing); }
    }

    public class TabActivity : ActivityGroup
    {
        TabHost tabHost;
        public TabActivity() { }
        /// <summary>The tab host of the content (id android:id/tabhost); without one, a new tab host becomes the content.</summary>
        public TabHost TabHost
        {
            get
            {
                if (tabHost == null)
                {
                    var host = FindViewById(Android.Resource.Id.TabHost) as TabHost;
                    if (host == null) { host = new TabHost(this) { Id = Android.Resource.Id.TabHost }; SetContentView(host); }
                    host.Setup(LocalActivityManager);
                    tabHost = host;
                }
                return tabHost;
            }
        }
        public override void OnContentChanged() { base.OnContentChanged(); tabHost = null; }
    }

    /// <summary>Runs the activities of an activity group by id: the current one follows the group's state, the others are paused.</summary>
    public class LocalActivityManager : Java.Lang.Object
    {
        readonly Activity parent;
        readonly Dictionary<string, Activity> activities = new Dictionary<string, Activity>();
        Activity.LifeState state = Activity.LifeState.Initial;

        public LocalActivityManager(Activity parentActivity, bool singleMode) { parent = parentActivity; }
        public Activity CurrentActivity { get; private set; }
        public string CurrentId { get; private set; }
        public Activity GetActivity(string id) => id != null && activities.TryGetValue(id, out var a) ? a : null;

        /// <summary>Creates the activity for the id (once), makes it current (pausing the one before) and brings it to the group's state.</summary>
        public Window StartActivity(string id, Intent intent)
        {
            if (state == Activity.LifeState.Initial) throw new Java.Lang.IllegalStateException("Activities can't be added until the containing group has been created.");
            if (!activities.TryGetValue(id, out var a))
            {
                var type = Activity.ActivityTypeFor(intent) ?? throw new ActivityNotFoundException("No activity for " + intent?.Component?.ClassName);
                a = (Activity)Activator.CreateInstance(type);
                a.Intent = intent;
                a.ParentActivity = parent;
                activities[id] = a;
            }
            var old = CurrentActivity;
            if (old != null && old != a && old.State == Activity.LifeState.Resumed) old.MoveTo(Activity.LifeState.Started);
            CurrentActivity = a;
            CurrentId = id;
            a.MoveTo(state);
            return a.Window;
        }

        List<Activity> All() => new List<Activity>(activities.Values);
        public void DispatchCreate(Bundle state) { this.state = Activity.LifeState.Created; }
        public void DispatchResume() { state = Activity.LifeState.Resumed; CurrentActivity?.MoveTo(state); }
        public void DispatchPause(bool finishing) { state = Activity.LifeState.Started; foreach (var a in All()) if (a.State > state) a.MoveTo(state); }
        public void DispatchStop() { state = Activity.LifeState.Created; foreach (var a in All()) if (a.State > state) a.MoveTo(state); }
        public void DispatchDestroy(bool finishing)
        {
            state = Activity.LifeState.Destroyed;
            foreach (var a in All()) a.MoveTo(state);
            activities.Clear();
            CurrentActivity = null;
            CurrentId = null;
        }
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
        /// <summary>
        /// A fragment that is not attached falls back to the system resources here, whereas
        /// Android's Fragment.getResources throws IllegalStateException when the fragment is not
        /// attached.
        /// </summary>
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
        /// <summary>
        /// Always returns 0, even after AddToBackStack. Android returns the back stack entry's
        /// identifier, or a negative number when the transaction is not on the back stack.
        /// </summary>
        public int Commit() { manager.Enqueue(this); return 0; }
        public int CommitAllowingStateLoss() => Commit();
    }

    public class Dialog : Java.Lang.Object, IDialogInterface
    {
        Window window;
        public Dialog(Context context) { Context = context; }
        public Dialog(Context context, int themeResId) { Context = context; ThemeResId = themeResId; }
        /// <summary>
        /// The cancel listener passed here is not stored, so Cancel never calls it, while Android's
        /// constructor registers it as the dialog's cancel listener.
        /// </summary>
        protected Dialog(Context context, bool cancelable, IDialogInterfaceOnCancelListener cancelListener) { Context = context; Cancelable = cancelable; }
        protected Dialog(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        bool created;
        /// <summary>The dialogs being shown, in the order they were shown.</summary>
        internal static readonly List<Dialog> Shown = new List<Dialog>();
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
        /// <summary>
        /// This base Dialog drops the title, whereas Android's Dialog.setTitle shows it in the
        /// dialog window's title.
        /// </summary>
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
            lock (Shown) Shown.Add(this);
            Window.DecorView.AttachAsWindowRoot();
            OnStart();
            ShowEvent?.Invoke(this, EventArgs.Empty);
        }
        /// <summary>
        /// Hide clears IsShowing and the Shown entry but leaves the decor view attached as a window
        /// root, while Android's hide() makes the dialog's window invisible.
        /// </summary>
        public virtual void Hide() { IsShowing = false; lock (Shown) Shown.Remove(this); }
        public virtual void Dismiss()
        {
            if (!IsShowing) return;
            IsShowing = false;
            lock (Shown) Shown.Remove(this);
            Window.DecorView.DetachAsWindowRoot();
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
