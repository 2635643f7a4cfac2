/*
 * Gives fragments a common base: each subclass names its layout through LayoutResource, and
 * OnCreateView inflates that layout and binds annotated fields with Cheeseknife. OnDestroyView
 * resets those bindings after the view is torn down. ShowFragment adds or replaces fragments in
 * this fragment's own child manager and runs the transaction immediately. AnimateView fades a view
 * to full opacity over FadeDuration milliseconds and sends the animation events to the empty,
 * overridable listener methods on this same instance.
 */
using System;

using Android.Animation;
using Android.Support.V4.App;
using Android.Views;
using Android.Views.Animations;


using Com.Lilarcor.Cheeseknife;

using Java.Lang;

using LordeTo.Base.Droid;

using Console = System.Console;

namespace Pelmeto.Mitemex.Fragments.Base
{
    /// <summary>
    /// Base fragment.
    /// </summary>
    public abstract class BaseFragment : Fragment, IMyImageCallBackListener, Animator.IAnimatorListener,
                                         IFragmentChanger
    {
        public abstract string ScreenName { get; }

        /// <summary>
        /// Layout id that OnCreateView inflates; every subclass must return a valid layout
        /// resource.
        /// </summary>
        protected abstract int LayoutResource { get; }

        public bool Fullscreen { get; protected set; }

        /// <summary>
        /// Fade length in milliseconds used by AnimateView; override it to change the timing for
        /// one screen.
        /// </summary>
        public virtual int FadeDuration => 300;

        protected BaseFragment()
        {

        }

        /// <summary>
        /// Runtime constructor that wraps an existing Java object; it only forwards the handle and
        /// ownership to the base.
        /// </summary>
        protected BaseFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        /// <summary>
        /// Shows the fragment.
        /// </summary>
        /// <returns>The fragment.</returns>
        /// <param name="id_WhereToAdd">Identifier where to add.</param>
        /// <param name="fragment">Fragment.</param>
        /// <param name="tag">Tag.</param>
        /// <param name="replace">Replace.</param>
        /// <param name="addToBackStack">Add to back stack.</param>
        public void ShowFragment(int id_WhereToAdd, Fragment fragment, string tag, bool replace = false, bool addToBackStack = false, bool overideSameFragmentCheck = false)
        {
            // Any exception from the transaction is caught and sent to BzLogging, so the caller
            // gets no error and no signal that nothing was shown.
            try
            {
                // Uses the child manager, so id_WhereToAdd must be a container inside this
                // fragment's own view.
                var ft = ChildFragmentManager.BeginTransaction();
                if (replace)
                {
                    ft.Replace(id_WhereToAdd, fragment, tag);
                }
                else
                {
                    ft.Add(id_WhereToAdd, fragment, tag);
                }
                if (addToBackStack)
                {
                    // The back stack entry uses the tag as its name, so Back undoes this add or
                    // replace.
                    ft.AddToBackStack(tag);
                }

                ft.Commit();
                // Runs the committed transaction synchronously, so the new fragment is attached
                // and can be found by tag when ShowFragment returns.
                ChildFragmentManager.ExecutePendingTransactions();
            }
            catch(System.Exception e)
            {
                System.BzLogging.SendException(e, "");
            }
        }

        /// <summary>
        /// Animates the view.
        /// </summary>
        /// <param name="view">View.</param>
        public virtual void AnimateView(View view) {
            // Only the target alpha is set, so the fade starts from the view's current alpha and
            // callers lower it first (e.g. to 0). With linear interpolation and the default 300
            // ms, alpha is 0.5 at 150 ms.
            view.Animate().SetDuration(FadeDuration).Alpha(1).SetListener(this).SetInterpolator(new LinearInterpolator()).Start();
        }

        #region Animator Listener functions

        public virtual void OnAnimationCancel(Animator animation)
        {

        }

        public virtual void OnAnimationEnd(Animator animation)
        {

        }

        public virtual void OnAnimationRepeat(Animator animation)
        {
        }

        public virtual void OnAnimationStart(Animator animation)
        {

        }

        #endregion

        #region IMyImageCallBack Functions
        public virtual void SuccesfullLoadedImage(bool loaded)
        {

        }
        #endregion

        #region LifeTimeMethods
        public override void OnCreate(Android.OS.Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            // Inflates with no parent and does not attach, so the fragment system adds the
            // returned view to the container itself.
            var retVal = inflater.Inflate(LayoutResource, null, false);
            // Binds the InjectView fields to this view; subclasses can use them only after this
            // base call.
            Cheeseknife.Inject(this, retVal);
            return retVal;
        }

        public override void OnResume()
        {
            base.OnResume();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        public override void OnDestroyView()
        {
            base.OnDestroyView();
            Cheeseknife.Reset(this);
        }
        #endregion
    }
}
