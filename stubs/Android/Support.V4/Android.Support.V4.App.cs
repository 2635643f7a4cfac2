// Stand-in for the Android support library's android.support.v4.app (Xamarin.Android.Support.Fragment / Compat): only the members the app calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Android.Support.V4.App
{
    using Android.App;
    using Android.Content;
    using Android.Content.PM;
    using Android.Content.Res;
    using Android.OS;
    using Android.Runtime;
    using Android.Views;
    using Java.Lang;
    using View = Android.Views.View;
    using ViewGroup = Android.Views.ViewGroup;

    /// <summary>The steps of a fragment's lifecycle, in order; the manager moves each fragment step by step to its host's step.</summary>
    internal enum FragmentState { Initializing = 0, Created = 1, ActivityCreated = 2, Started = 3, Resumed = 4 }

    /// <summary>
    /// A support fragment. A transaction adds it to a manager, which runs its lifecycle as far as the
    /// host (activity or parent fragment) has come and puts its view into the container view.
    /// </summary>
    public class Fragment : Java.Lang.Object
    {
        FragmentManager childFragmentManager;

        public Fragment() { }
        protected Fragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The activity the fragment is attached to (through its manager); null before it is added.</summary>
        public FragmentActivity Activity => FragmentManager?.HostActivity;
        public Context Context => Activity;
        public Resources Resources => (Context ?? Android.App.Application.Context)?.Resources ?? Resources.System;
        public View View { get; internal set; }
        public Bundle Arguments { get; set; }
        public string Tag { get; internal set; }
        public int Id { get; internal set; }
        public bool IsAdded { get; internal set; }
        public bool IsHidden { get; internal set; }
        /// <summary>Added, not hidden, and its view is there and visible.</summary>
        public bool IsVisible => IsAdded && !IsHidden && View != null && View.Visibility == ViewStates.Visible;
        internal bool IsRemoving { get; set; }
        public virtual bool UserVisibleHint { get; set; } = true;

        /// <summary>The manager that holds this fragment; null until a transaction adds it and after it is torn down.</summary>
        public FragmentManager FragmentManager { get; internal set; }

        /// <summary>The manager for fragments nested in this one.</summary>
        public FragmentManager ChildFragmentManager => childFragmentManager ?? (childFragmentManager = new FragmentManager(null, this));

        /// <summary>The fragment whose child manager holds this one; null for fragments of an activity.</summary>
        public Fragment ParentFragment => FragmentManager?.ParentFragment;

        // The manager's bookkeeping: the lifecycle step reached, how many back stack entries name the
        // fragment, and the view a pager adapter gives as container.
        internal FragmentState State { get; set; }
        internal int BackStackNesting { get; set; }
        internal ViewGroup ContainerHint { get; set; }
        internal FragmentManager ChildManagerIfAny => childFragmentManager;

        /// <summary>Runs just before OnCreateView (a dialog fragment makes its dialog here).</summary>
        internal virtual void BeforeCreateView() { }

        public string GetString(int resId) => Resources.GetString(resId);

        /// <summary>Called first when the manager attaches the fragment; the default calls OnAttach(Activity).</summary>
        public virtual void OnAttach(Context context)
        {
            if (context is Android.App.Activity activity) OnAttach(activity);
        }
        public virtual void OnAttach(Android.App.Activity activity) { }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) => null;
        public virtual void OnViewCreated(View view, Bundle savedInstanceState) { }
        public virtual void OnActivityCreated(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
        public virtual void OnStop() { }
        public virtual void OnDestroyView() { }
        public virtual void OnDestroy() { }
        public virtual void OnDetach() { }
        public virtual void OnSaveInstanceState(Bundle outState) { }
        public virtual void OnActivityResult(int requestCode, [GeneratedEnum] Result resultCode, Intent data) { }
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }

        public void StartActivity(Intent intent)
        {
            var host = Activity;
            if (host == null) throw new IllegalStateException("Fragment " + this + " not attached to Activity");
            host.StartActivity(intent);
        }

        public override string ToString() => GetType().Name + "{" + (Id != 0 ? "id=0x" + Id.ToString("x") : "") + (Tag != null ? " " + Tag : "") + "}";
    }

    /// <summary>
    /// Shows a dialog over its activity, as the phone's window manager does: the dialog window's root view
    /// goes on top of the activity's view tree (the whole screen's tree when the activity runs in a tab host),
    /// and leaves it when the dialog is hidden or dismissed.
    /// </summary>
    internal static class DialogOverlay
    {
        internal static void Show(Dialog dialog, Context context)
        {
            var decor = dialog?.Window?.DecorView;
            if (decor == null || decor.Parent != null) return;
            var activity = ActivityOf(context) ?? ActivityOf(dialog.Context) ?? Android.StandIn.StandInRuntime.CurrentActivity;
            var root = activity?.Window.DecorView;
            ((root?.RootView ?? root) as ViewGroup)?.AddView(decor);
        }

        internal static void Hide(Dialog dialog)
        {
            var decor = dialog?.Window?.DecorView;
            (decor?.Parent as ViewGroup)?.RemoveView(decor);
        }

        static Android.App.Activity ActivityOf(Context context)
        {
            while (context != null && !(context is Android.App.Activity)) context = (context as ContextWrapper)?.BaseContext;
            return context as Android.App.Activity;
        }
    }

    /// <summary>
    /// A fragment shown as a dialog. Show adds it without a container; its lifecycle then makes the dialog
    /// (OnCreateDialog), puts the fragment's view (OnCreateView) into it and, on OnStart, shows it over the
    /// activity (DialogOverlay); Dismiss, or the dialog being dismissed, takes it away and removes the fragment.
    /// </summary>
    public class DialogFragment : Fragment, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener
    {
        public DialogFragment() { }
        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The dialog made by OnCreateDialog once the fragment's view is made; null before and after.</summary>
        public Dialog Dialog { get; internal set; }
        /// <summary>True when the fragment was added without a container (Show), as Android decides in OnCreate.</summary>
        internal bool ShowsDialog { get; set; } = true;
        bool dismissed = true;
        bool viewDestroyed;
        FragmentManager shownBy;

        public virtual Dialog OnCreateDialog(Bundle savedInstanceState) => new Dialog(Activity);

        public virtual void Show(FragmentManager manager, string tag)
        {
            dismissed = false;
            shownBy = manager;
            manager.BeginTransaction().Add(this, tag).Commit();
        }

        public virtual int Show(FragmentTransaction transaction, string tag)
        {
            dismissed = false;
            shownBy = transaction.Manager;
            transaction.Add(this, tag);
            viewDestroyed = false;
            return transaction.Commit();
        }

        public virtual void Dismiss() => DismissInternal(false);
        public virtual void DismissAllowingStateLoss() => DismissInternal(true);

        void DismissInternal(bool allowStateLoss)
        {
            if (dismissed) return;
            dismissed = true;
            Dialog?.Dismiss();
            var manager = FragmentManager ?? shownBy;
            if (manager == null) return;
            var transaction = manager.BeginTransaction().Remove(this);
            if (allowStateLoss) transaction.CommitAllowingStateLoss(); else transaction.Commit();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            ShowsDialog = Id == 0;
        }

        internal override void BeforeCreateView()
        {
            if (!ShowsDialog) return;
            viewDestroyed = false;
            Dialog = OnCreateDialog(null);
        }

        public override void OnActivityCreated(Bundle savedInstanceState)
        {
            base.OnActivityCreated(savedInstanceState);
            if (!ShowsDialog || Dialog == null) return;
            if (View != null)
            {
                if (View.Parent != null) throw new IllegalStateException("DialogFragment can not be attached to a container view");
                Dialog.SetContentView(View);
            }
            Dialog.CancelEvent += (sender, e) => OnCancel((IDialogInterface)sender);
            Dialog.DismissEvent += (sender, e) => { DialogOverlay.Hide((Dialog)sender); OnDismiss((IDialogInterface)sender); };
        }

        public override void OnStart()
        {
            base.OnStart();
            if (Dialog == null) return;
            viewDestroyed = false;
            Dialog.Show();
            DialogOverlay.Show(Dialog, Activity);
        }

        public override void OnStop()
        {
            base.OnStop();
            Dialog?.Hide();
            DialogOverlay.Hide(Dialog);
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            if (Dialog == null) return;
            viewDestroyed = true;
            Dialog.Dismiss();
            DialogOverlay.Hide(Dialog);
            Dialog = null;
        }

        public virtual void OnCancel(IDialogInterface dialog) { }

        /// <summary>The dialog was dismissed (a button, back, Dismiss): the fragment is removed too.</summary>
        public virtual void OnDismiss(IDialogInterface dialog)
        {
            if (!viewDestroyed) DismissInternal(true);
        }
    }

    /// <summary>
    /// An activity that hosts support fragments: its lifecycle steps take its fragments along (created in
    /// OnCreate, views and start in OnStart, resume in OnPostResume, then pause, stop, destroy), and back
    /// pops its fragment back stack first.
    /// </summary>
    public class FragmentActivity : Activity
    {
        FragmentManager supportFragmentManager;

        public FragmentActivity() { }
        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual FragmentManager SupportFragmentManager => Fragments;

        FragmentManager Fragments => supportFragmentManager ?? (supportFragmentManager = new FragmentManager(this, null));

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            Fragments.DispatchState(FragmentState.Created);
        }

        protected override void OnStart()
        {
            base.OnStart();
            Fragments.ExecutePendingTransactions();
            Fragments.DispatchState(FragmentState.ActivityCreated);
            Fragments.DispatchState(FragmentState.Started);
        }

        protected override void OnPostResume()
        {
            base.OnPostResume();
            Fragments.ExecutePendingTransactions();
            Fragments.DispatchState(FragmentState.Resumed);
        }

        protected override void OnPause()
        {
            base.OnPause();
            Fragments.DispatchState(FragmentState.Started);
        }

        protected override void OnStop()
        {
            base.OnStop();
            Fragments.DispatchState(FragmentState.ActivityCreated);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            Fragments.DispatchState(FragmentState.Initializing);
        }

        public override void OnBackPressed()
        {
            if (SupportFragmentManager.PopBackStackImmediate()) return;
            base.OnBackPressed();
        }
    }

    /// <summary>
    /// Keeps the fragments of an activity (or of a parent fragment) by container id and tag and runs their
    /// lifecycle. Transactions run on the main queue after Commit, or at once in ExecutePendingTransactions;
    /// each fragment is then moved step by step to its host's step: OnAttach, OnCreate, OnCreateView (the
    /// view goes into the container view with the fragment's id), OnViewCreated, OnActivityCreated, OnStart,
    /// OnResume on the way up; OnPause, OnStop, OnDestroyView (the view leaves its container), OnDestroy,
    /// OnDetach on the way down. Transactions added to the back stack are undone by PopBackStackImmediate;
    /// fragments they removed keep their instance (down to OnDestroyView) until then.
    /// </summary>
    public class FragmentManager : Java.Lang.Object
    {
        readonly FragmentActivity activity;
        readonly List<Fragment> added = new List<Fragment>();
        readonly List<Fragment> active = new List<Fragment>();
        readonly List<FragmentTransaction> pending = new List<FragmentTransaction>();
        readonly List<FragmentTransaction> backStack = new List<FragmentTransaction>();
        FragmentState hostState;
        bool executing;
        int nextIndex;

        internal FragmentManager(FragmentActivity activity, Fragment parent)
        {
            this.activity = activity;
            ParentFragment = parent;
            hostState = parent?.State ?? FragmentState.Initializing;
        }

        /// <summary>The activity the fragments live in: the owner, or the parent fragment's activity.</summary>
        internal FragmentActivity HostActivity => activity ?? ParentFragment?.Activity;

        /// <summary>The fragment whose child manager this is; null for an activity's manager.</summary>
        internal Fragment ParentFragment { get; }

        public IList<Fragment> Fragments { get { lock (added) return added.ToList(); } }

        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);

        public Fragment FindFragmentById(int id)
        {
            lock (added) return added.LastOrDefault(f => f.Id == id);
        }

        public Fragment FindFragmentByTag(string tag)
        {
            if (tag == null) return null;
            lock (added) return added.LastOrDefault(f => f.Tag == tag);
        }

        /// <summary>Runs every committed transaction now; true if there was any. A call from inside a running transaction leaves the new ones to the running loop.</summary>
        public bool ExecutePendingTransactions()
        {
            if (executing) return false;
            executing = true;
            try
            {
                bool any = false;
                while (true)
                {
                    FragmentTransaction next;
                    lock (pending)
                    {
                        if (pending.Count == 0) return any;
                        next = pending[0];
                        pending.RemoveAt(0);
                    }
                    Run(next);
                    any = true;
                }
            }
            finally { executing = false; }
        }

        public bool PopBackStackImmediate()
        {
            ExecutePendingTransactions();
            FragmentTransaction last;
            lock (backStack)
            {
                if (backStack.Count == 0) return false;
                last = backStack[backStack.Count - 1];
                backStack.RemoveAt(backStack.Count - 1);
            }
            Undo(last);
            return true;
        }

        internal int Enqueue(FragmentTransaction transaction)
        {
            lock (pending) pending.Add(transaction);
            new Handler(Looper.MainLooper).Post(() => ExecutePendingTransactions());
            return transaction.AddedToBackStack ? System.Threading.Interlocked.Increment(ref nextIndex) - 1 : -1;
        }

        /// <summary>The host reached a lifecycle step: every fragment of this manager follows it.</summary>
        internal void DispatchState(FragmentState state)
        {
            hostState = state;
            Fragment[] all;
            lock (active) all = active.ToArray();
            foreach (var f in all) MoveToState(f);
        }

        void Run(FragmentTransaction transaction)
        {
            var touched = new List<Fragment>();
            foreach (var op in transaction.Ops)
            {
                switch (op.Kind)
                {
                    case FragmentTransaction.OpKind.Add:
                        Attach(op.Fragment, op.ContainerViewId, op.Tag, op.Container);
                        touched.Add(op.Fragment);
                        break;
                    case FragmentTransaction.OpKind.Replace:
                        lock (added) op.Removed.AddRange(added.Where(f => f.Id == op.ContainerViewId && f != op.Fragment));
                        foreach (var old in op.Removed) Detach(old);
                        Attach(op.Fragment, op.ContainerViewId, op.Tag, op.Container);
                        touched.AddRange(op.Removed);
                        touched.Add(op.Fragment);
                        break;
                    case FragmentTransaction.OpKind.Remove:
                        Detach(op.Fragment);
                        touched.Add(op.Fragment);
                        break;
                    case FragmentTransaction.OpKind.Hide:
                        SetHidden(op.Fragment, true);
                        break;
                    case FragmentTransaction.OpKind.Show:
                        SetHidden(op.Fragment, false);
                        break;
                }
            }
            if (transaction.AddedToBackStack)
            {
                lock (backStack) backStack.Add(transaction);
                foreach (var op in transaction.Ops)
                {
                    op.Fragment.BackStackNesting++;
                    foreach (var old in op.Removed) old.BackStackNesting++;
                }
            }
            foreach (var f in touched.Distinct().ToList()) MoveToState(f);
        }

        void Undo(FragmentTransaction transaction)
        {
            var touched = new List<Fragment>();
            foreach (var op in transaction.Ops)
            {
                op.Fragment.BackStackNesting--;
                foreach (var old in op.Removed) old.BackStackNesting--;
            }
            for (int i = transaction.Ops.Count - 1; i >= 0; i--)
            {
                var op = transaction.Ops[i];
                switch (op.Kind)
                {
                    case FragmentTransaction.OpKind.Add:
                        Detach(op.Fragment);
                        touched.Add(op.Fragment);
                        break;
                    case FragmentTransaction.OpKind.Replace:
                        Detach(op.Fragment);
                        touched.Add(op.Fragment);
                        foreach (var old in op.Removed) { Attach(old, old.Id, old.Tag, old.ContainerHint); touched.Add(old); }
                        op.Removed.Clear();
                        break;
                    case FragmentTransaction.OpKind.Remove:
                        Attach(op.Fragment, op.ContainerViewId, op.Tag, op.Container);
                        touched.Add(op.Fragment);
                        break;
                    case FragmentTransaction.OpKind.Hide:
                        SetHidden(op.Fragment, false);
                        break;
                    case FragmentTransaction.OpKind.Show:
                        SetHidden(op.Fragment, true);
                        break;
                }
            }
            foreach (var f in touched.Distinct().ToList()) MoveToState(f);
        }

        void Attach(Fragment fragment, int containerViewId, string tag, ViewGroup container)
        {
            if (fragment.FragmentManager != null && fragment.FragmentManager != this && fragment.IsAdded)
                throw new IllegalStateException("Fragment already added: " + fragment);
            fragment.FragmentManager = this;
            fragment.Id = containerViewId;
            if (tag != null) fragment.Tag = tag;
            if (container != null) fragment.ContainerHint = container;
            fragment.IsAdded = true;
            fragment.IsRemoving = false;
            lock (added) if (!added.Contains(fragment)) added.Add(fragment);
            lock (active) if (!active.Contains(fragment)) active.Add(fragment);
        }

        void Detach(Fragment fragment)
        {
            if (fragment.FragmentManager != this) return;
            fragment.IsRemoving = true;
            fragment.IsAdded = false;
            lock (added) added.Remove(fragment);
        }

        static void SetHidden(Fragment fragment, bool hidden)
        {
            fragment.IsHidden = hidden;
            if (fragment.View != null) fragment.View.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
        }

        /// <summary>
        /// Moves a fragment step by step to where it belongs: its host's step while added, no further than
        /// created (view destroyed) while only a back stack entry keeps it, torn down otherwise.
        /// </summary>
        void MoveToState(Fragment f)
        {
            if (f.FragmentManager != this) return;
            while (true)
            {
                var target = f.IsAdded ? hostState
                    : f.BackStackNesting > 0 ? (FragmentState)System.Math.Min((int)hostState, (int)FragmentState.Created)
                    : FragmentState.Initializing;
                if (f.State == target) break;
                if (f.State < target) StepUp(f); else StepDown(f);
            }
            if (f.State == FragmentState.Initializing && !f.IsAdded && f.BackStackNesting <= 0)
            {
                lock (active) active.Remove(f);
                if (f.FragmentManager == this) f.FragmentManager = null;
            }
        }

        void StepUp(Fragment f)
        {
            switch (f.State)
            {
                case FragmentState.Initializing:
                    f.OnAttach((Android.Content.Context)HostActivity);
                    f.OnCreate(null);
                    f.State = FragmentState.Created;
                    break;
                case FragmentState.Created:
                    CreateView(f);
                    f.OnActivityCreated(null);
                    f.State = FragmentState.ActivityCreated;
                    break;
                case FragmentState.ActivityCreated:
                    f.OnStart();
                    f.State = FragmentState.Started;
                    break;
                default:
                    f.OnResume();
                    f.State = FragmentState.Resumed;
                    break;
            }
            f.ChildManagerIfAny?.DispatchState(f.State);
        }

        void StepDown(Fragment f)
        {
            var next = f.State - 1;
            f.ChildManagerIfAny?.DispatchState(next);
            switch (f.State)
            {
                case FragmentState.Resumed:
                    f.OnPause();
                    break;
                case FragmentState.Started:
                    f.OnStop();
                    break;
                case FragmentState.ActivityCreated:
                    f.OnDestroyView();
                    (f.View?.Parent as ViewGroup)?.RemoveView(f.View);
                    f.View = null;
                    break;
                default:
                    f.OnDestroy();
                    f.OnDetach();
                    break;
            }
            f.State = next;
        }

        /// <summary>OnCreateView with the container view of the fragment's id (in the parent fragment's view or the activity's); the view goes into it.</summary>
        void CreateView(Fragment f)
        {
            f.BeforeCreateView();
            ViewGroup container = null;
            if (!(f is DialogFragment dialog && dialog.ShowsDialog) && (f.ContainerHint != null || (f.Id != 0 && f.Id != View.NoId)))
            {
                var found = f.ContainerHint ?? (ParentFragment != null ? ParentFragment.View?.FindViewById(f.Id) : HostActivity?.FindViewById(f.Id));
                container = found as ViewGroup;
                if (container == null)
                    Console.Error.WriteLine("stand-in: warning: no container view 0x" + f.Id.ToString("x") + " for fragment " + f + "; its view is made but not shown");
            }
            var view = f.OnCreateView(LayoutInflater.From(HostActivity), container, null);
            f.View = view;
            if (view == null) return;
            if (container != null && view != container && view.Parent == null) container.AddView(view);
            if (f.IsHidden) view.Visibility = ViewStates.Gone;
            f.OnViewCreated(view, null);
        }
    }

    /// <summary>A list of fragment operations committed together.</summary>
    public class FragmentTransaction : Java.Lang.Object
    {
        internal enum OpKind { Add, Replace, Remove, Hide, Show }

        internal sealed class Op
        {
            public OpKind Kind;
            public Fragment Fragment;
            public int ContainerViewId;
            public string Tag;
            public ViewGroup Container;
            public readonly List<Fragment> Removed = new List<Fragment>();
        }

        readonly FragmentManager manager;
        bool committed;

        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }

        internal FragmentManager Manager => manager;

        internal List<Op> Ops { get; } = new List<Op>();
        internal bool AddedToBackStack { get; private set; }
        internal string BackStackName { get; private set; }
        internal int EnterAnimation { get; private set; }
        internal int ExitAnimation { get; private set; }

        FragmentTransaction Do(OpKind kind, Fragment fragment, int containerViewId, string tag)
        {
            if (fragment == null) throw new ArgumentNullException(nameof(fragment));
            Ops.Add(new Op { Kind = kind, Fragment = fragment, ContainerViewId = containerViewId, Tag = tag });
            return this;
        }

        public FragmentTransaction Add(Fragment fragment, string tag) => Do(OpKind.Add, fragment, 0, tag);
        /// <summary>Adds a page fragment whose view goes into the given view (the pager), wherever that view is.</summary>
        internal FragmentTransaction AddInto(ViewGroup container, Fragment fragment, string tag)
        {
            Do(OpKind.Add, fragment, container.Id, tag);
            Ops[Ops.Count - 1].Container = container;
            return this;
        }
        public FragmentTransaction Add(int containerViewId, Fragment fragment) => Do(OpKind.Add, fragment, containerViewId, null);
        public FragmentTransaction Add(int containerViewId, Fragment fragment, string tag) => Do(OpKind.Add, fragment, containerViewId, tag);

        public FragmentTransaction Replace(int containerViewId, Fragment fragment) => Replace(containerViewId, fragment, null);
        public FragmentTransaction Replace(int containerViewId, Fragment fragment, string tag)
        {
            if (containerViewId == 0) throw new IllegalArgumentException("Must use non-zero containerViewId");
            return Do(OpKind.Replace, fragment, containerViewId, tag);
        }

        public FragmentTransaction Remove(Fragment fragment) => Do(OpKind.Remove, fragment, fragment?.Id ?? 0, fragment?.Tag);
        public FragmentTransaction Hide(Fragment fragment) => Do(OpKind.Hide, fragment, fragment?.Id ?? 0, fragment?.Tag);
        public FragmentTransaction Show(Fragment fragment) => Do(OpKind.Show, fragment, fragment?.Id ?? 0, fragment?.Tag);

        public FragmentTransaction AddToBackStack(string name)
        {
            AddedToBackStack = true;
            BackStackName = name;
            return this;
        }

        public FragmentTransaction SetCustomAnimations(int enter, int exit)
        {
            EnterAnimation = enter;
            ExitAnimation = exit;
            return this;
        }

        /// <summary>Schedules the transaction on the main queue; returns its back stack index (-1 when not on the back stack).</summary>
        public int Commit()
        {
            if (committed) throw new IllegalStateException("commit already called");
            committed = true;
            return manager.Enqueue(this);
        }

        public int CommitAllowingStateLoss() => Commit();
    }

    /// <summary>Pages backed by fragments that stay in the manager (hidden, not destroyed) when they leave the window.</summary>
    public abstract class FragmentPagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        readonly FragmentManager fragmentManager;
        FragmentTransaction current;
        Fragment primary;

        protected FragmentPagerAdapter(FragmentManager fm) { fragmentManager = fm; }
        protected FragmentPagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract Fragment GetItem(int position);

        public virtual long GetItemId(int position) => position;

        static string MakeFragmentName(int viewId, long id) => "android:switcher:" + viewId + ":" + id;

        public override void StartUpdate(ViewGroup container)
        {
            if (container.Id == View.NoId) throw new IllegalStateException("ViewPager with adapter " + this + " requires a view id");
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            if (current == null) current = fragmentManager.BeginTransaction();
            long itemId = GetItemId(position);
            string name = MakeFragmentName(container.Id, itemId);
            var fragment = fragmentManager.FindFragmentByTag(name);
            if (fragment != null)
            {
                current.Show(fragment);
            }
            else
            {
                fragment = GetItem(position);
                current.AddInto(container, fragment, name);
            }
            if (fragment != primary) fragment.UserVisibleHint = false;
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            if (current == null) current = fragmentManager.BeginTransaction();
            current.Hide((Fragment)@object);
        }

        public override void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            var fragment = @object as Fragment;
            if (fragment == primary) return;
            if (primary != null) primary.UserVisibleHint = false;
            if (fragment != null) fragment.UserVisibleHint = true;
            primary = fragment;
        }

        public override void FinishUpdate(ViewGroup container)
        {
            if (current == null) return;
            current.CommitAllowingStateLoss();
            current = null;
            fragmentManager.ExecutePendingTransactions();
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => ((Fragment)@object).View == view;

        public override IParcelable SaveState() => null;
    }

    /// <summary>Pages backed by fragments that are removed from the manager when they leave the window.</summary>
    public abstract class FragmentStatePagerAdapter : Android.Support.V4.View.PagerAdapter
    {
        readonly FragmentManager fragmentManager;
        readonly List<Fragment> fragments = new List<Fragment>();
        FragmentTransaction current;
        Fragment primary;

        protected FragmentStatePagerAdapter(FragmentManager fm) { fragmentManager = fm; }
        protected FragmentStatePagerAdapter(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public abstract Fragment GetItem(int position);

        public override void StartUpdate(ViewGroup container)
        {
            if (container.Id == View.NoId) throw new IllegalStateException("ViewPager with adapter " + this + " requires a view id");
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            if (position < fragments.Count && fragments[position] != null) return fragments[position];
            if (current == null) current = fragmentManager.BeginTransaction();
            var fragment = GetItem(position);
            while (fragments.Count <= position) fragments.Add(null);
            if (fragment != null)
            {
                if (fragment != primary) fragment.UserVisibleHint = false;
                fragments[position] = fragment;
                current.AddInto(container, fragment, null);
            }
            return fragment;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            var fragment = (Fragment)@object;
            if (current == null) current = fragmentManager.BeginTransaction();
            if (position < fragments.Count) fragments[position] = null;
            if (fragment != null) current.Remove(fragment);
        }

        public override void SetPrimaryItem(ViewGroup container, int position, Java.Lang.Object @object)
        {
            var fragment = @object as Fragment;
            if (fragment == primary) return;
            if (primary != null) primary.UserVisibleHint = false;
            if (fragment != null) fragment.UserVisibleHint = true;
            primary = fragment;
        }

        public override void FinishUpdate(ViewGroup container)
        {
            if (current == null) return;
            current.CommitAllowingStateLoss();
            current = null;
            fragmentManager.ExecutePendingTransactions();
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object @object) => ((Fragment)@object)?.View == view;

        public override IParcelable SaveState() => null;
    }

    /// <summary>Activity helpers of the support library; the app uses its permission callback interface.</summary>
    public class ActivityCompat : Android.Support.V4.Content.ContextCompat
    {
        protected ActivityCompat() { }

        public interface IOnRequestPermissionsResultCallback : IJavaObject
        {
            void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults);
        }
    }
}
