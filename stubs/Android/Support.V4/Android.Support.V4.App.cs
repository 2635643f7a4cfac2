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

    /// <summary>
    /// A support fragment. Its manager records it (host activity, container id, tag) when a
    /// transaction adds it; the lifecycle methods are here for the runtime to call.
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
        internal bool IsRemoving { get; set; }
        public virtual bool UserVisibleHint { get; set; } = true;

        /// <summary>The manager that holds this fragment; null until a transaction adds it.</summary>
        public FragmentManager FragmentManager { get; internal set; }

        /// <summary>The manager for fragments nested in this one.</summary>
        public FragmentManager ChildFragmentManager => childFragmentManager ?? (childFragmentManager = new FragmentManager(null, this));

        internal Fragment ParentFragment => FragmentManager?.ParentFragment;

        public string GetString(int resId) => Resources.GetString(resId);

        public virtual void OnAttach(Context context) { }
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
    }

    /// <summary>A fragment shown as a dialog: Show adds it to a manager, Dismiss dismisses the dialog and removes it.</summary>
    public class DialogFragment : Fragment, IDialogInterfaceOnCancelListener, IDialogInterfaceOnDismissListener
    {
        public DialogFragment() { }
        protected DialogFragment(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The dialog made by OnCreateDialog once the fragment is created; null before.</summary>
        public Dialog Dialog { get; internal set; }
        bool dismissed = true;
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
            return transaction.Commit();
        }

        public virtual void Dismiss() => DismissInternal(false);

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

        public virtual void OnCancel(IDialogInterface dialog) { }

        public virtual void OnDismiss(IDialogInterface dialog)
        {
            if (!dismissed) DismissInternal(true);
        }
    }

    /// <summary>An activity that hosts support fragments; back pops its fragment back stack first.</summary>
    public class FragmentActivity : Activity
    {
        FragmentManager supportFragmentManager;

        public FragmentActivity() { }
        protected FragmentActivity(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public virtual FragmentManager SupportFragmentManager => supportFragmentManager ?? (supportFragmentManager = new FragmentManager(this, null));

        public override void OnBackPressed()
        {
            if (SupportFragmentManager.PopBackStackImmediate()) return;
            base.OnBackPressed();
        }
    }

    /// <summary>
    /// Keeps the fragments of an activity (or of a parent fragment) by container id and tag.
    /// Transactions run on the main queue after Commit, or at once in ExecutePendingTransactions;
    /// transactions added to the back stack are undone by PopBackStack.
    /// </summary>
    public class FragmentManager : Java.Lang.Object
    {
        readonly FragmentActivity activity;
        readonly List<Fragment> added = new List<Fragment>();
        readonly List<FragmentTransaction> pending = new List<FragmentTransaction>();
        readonly List<FragmentTransaction> backStack = new List<FragmentTransaction>();
        int nextIndex;

        internal FragmentManager(FragmentActivity activity, Fragment parent)
        {
            this.activity = activity;
            ParentFragment = parent;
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

        /// <summary>Runs every committed transaction now; true if there was any.</summary>
        public bool ExecutePendingTransactions()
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

        void Run(FragmentTransaction transaction)
        {
            foreach (var op in transaction.Ops)
            {
                switch (op.Kind)
                {
                    case FragmentTransaction.OpKind.Add:
                        Attach(op.Fragment, op.ContainerViewId, op.Tag);
                        break;
                    case FragmentTransaction.OpKind.Replace:
                        lock (added) op.Removed.AddRange(added.Where(f => f.Id == op.ContainerViewId && f != op.Fragment));
                        foreach (var old in op.Removed) Detach(old);
                        Attach(op.Fragment, op.ContainerViewId, op.Tag);
                        break;
                    case FragmentTransaction.OpKind.Remove:
                        Detach(op.Fragment);
                        break;
                    case FragmentTransaction.OpKind.Hide:
                        op.Fragment.IsHidden = true;
                        break;
                    case FragmentTransaction.OpKind.Show:
                        op.Fragment.IsHidden = false;
                        break;
                }
            }
            if (transaction.AddedToBackStack)
                lock (backStack) backStack.Add(transaction);
        }

        void Undo(FragmentTransaction transaction)
        {
            for (int i = transaction.Ops.Count - 1; i >= 0; i--)
            {
                var op = transaction.Ops[i];
                switch (op.Kind)
                {
                    case FragmentTransaction.OpKind.Add:
                        Detach(op.Fragment);
                        break;
                    case FragmentTransaction.OpKind.Replace:
                        Detach(op.Fragment);
                        foreach (var old in op.Removed) Attach(old, old.Id, old.Tag);
                        op.Removed.Clear();
                        break;
                    case FragmentTransaction.OpKind.Remove:
                        Attach(op.Fragment, op.ContainerViewId, op.Tag);
                        break;
                    case FragmentTransaction.OpKind.Hide:
                        op.Fragment.IsHidden = false;
                        break;
                    case FragmentTransaction.OpKind.Show:
                        op.Fragment.IsHidden = true;
                        break;
                }
            }
        }

        void Attach(Fragment fragment, int containerViewId, string tag)
        {
            if (fragment.FragmentManager != null && fragment.FragmentManager != this && fragment.IsAdded)
                throw new IllegalStateException("Fragment already added: " + fragment);
            fragment.FragmentManager = this;
            fragment.Id = containerViewId;
            if (tag != null) fragment.Tag = tag;
            fragment.IsAdded = true;
            fragment.IsRemoving = false;
            lock (added) if (!added.Contains(fragment)) added.Add(fragment);
        }

        void Detach(Fragment fragment)
        {
            fragment.IsRemoving = true;
            fragment.IsAdded = false;
            lock (added) added.Remove(fragment);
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

    /// <summary>Pages backed by fragments that stay in the manager (detached, not destroyed) when they leave the window.</summary>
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
                current.Add(container.Id, fragment, name);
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
                current.Add(container.Id, fragment);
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
