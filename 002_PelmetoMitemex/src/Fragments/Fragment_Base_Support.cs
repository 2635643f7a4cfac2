/*
 * Base for support fragments that nests child fragments with a fade, fades views in, and reports a
 * page view named by the subclass's ScreenName on each resume. InstanceSaved is cleared in
 * OnCreate and set in OnSaveInstanceState, so subclasses can tell when the saved state has been
 * written. The image and animation hooks are empty virtuals for subclasses to override.
 */
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Views.Animations;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.PicassoExtension;
using Pelmeto.Mitemex.Views;
using System;

namespace Pelmeto.Mitemex.Fragments
{
    public abstract class Fragment_Base_Support : Android.Support.V4.App.Fragment, IMyImageCallBackListener, IAnimationListener, IFragmentChanger
    {
        public abstract string ScreenName { get; }

        public bool Fullscreen { get; protected set; }
        public virtual int FadeDuration {  get { return 300; }  }
        public virtual bool InstanceSaved { get; protected set; }

        protected Fragment_Base_Support() { }
        public Fragment_Base_Support(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public override void OnSaveInstanceState(Bundle outState)
        {
            // Set before the base call and left true until the next OnCreate, even across a later
            // resume.
            InstanceSaved = true;
            base.OnSaveInstanceState(outState);
        }

        #region Fragment FUnctions

        public virtual void ShowFragment(int id_WhereToAdd, Android.Support.V4.App.Fragment fragment, string tag, bool replace = false, bool addToBackStack = false, bool overideSameFragmentCheck = false)
        {
            try
            {
                // The child manager nests the fragment inside this one, so id_WhereToAdd must name
                // a container in this fragment's own view.
                FragmentTransaction transaction = ChildFragmentManager.BeginTransaction();
                transaction.SetCustomAnimations(Resource.Animation.animation_alpha_fadein, Resource.Animation.animation_alpha_fadeout);

                if (replace)
                {
                    // Replace removes fragments already in that container; Add leaves them and
                    // stacks the new one on top.
                    transaction.Replace(id_WhereToAdd, fragment, tag);
                }
                else
                {
                    transaction.Add(id_WhereToAdd, fragment, tag);
                }

                if (addToBackStack)
                {
                    transaction.AddToBackStack(tag);
                }

                transaction.Commit();

                // Runs the commit at once so the child is attached when this returns; a commit
                // after state was saved throws, and the catch below only logs it.
                ChildFragmentManager.ExecutePendingTransactions();
            }
            catch (Exception e)
            {
                System.BzLogging.SendException(e, "");
            }
        }

        #endregion

        #region Animation

        public virtual void AnimateView(View view)
        {
            // Fades alpha up to 1 linearly over FadeDuration ms (300 unless overridden), so the
            // view must start below full alpha for a fade to show.
            view.Animate().SetDuration(FadeDuration).Alpha(1f).SetListener(new Animation_Listener(this)).SetInterpolator(new LinearInterpolator()).Start();
        }

        public virtual void OnAnimationEnded()
        { }

        #endregion

        #region Picasso ImageCallBack

        public virtual void SuccesfullLoadedImage(bool loaded){ }

        #endregion

        #region Lifecycle

        public override void OnCreate(Bundle savedInstanceState)
        {
            InstanceSaved = false;
            base.OnCreate(savedInstanceState);
        }

        public override void OnResume()
        {
            base.OnResume();
            AppController.Instance.AnalyticsManager.RegisterPageView(Activity, ScreenName);
        }

        #endregion
    }
}
