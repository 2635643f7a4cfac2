/*
 * Single-fragment activity. After base.OnCreate has run any pending navigation callback, the
 * subclass builds MyFragment in InitializeFragment, and it is added to ActivityContainerId under
 * FragmentTag. It also turns on the double-back-press exit of Activity_Base.
 */
using Pelmeto.Mitemex.Fragments;
using Pelmeto.Mitemex.Views.Overlay;
using Pelmeto.Utils;
using Android.Support.V4.App;
using Android.OS;
using Android.Views;
using Cheeseknife = Com.Lilarcor.Cheeseknife;

namespace Pelmeto.Mitemex.Activities.Activities.Base
{
    public abstract class Activity_Container : Activity_Base
    {
        protected abstract int ActivityContainerId { get; }

        public abstract void InitializeFragment();

        public override bool IsClosingAppOnBackPressed => true;

        protected Android.Support.V4.App.Fragment MyFragment { get; set; }

        protected string FragmentTag { get; set; }

        public Activity_Container ()
        {
        }

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);

            // Runs on every OnCreate, recreation included; if MyFragment stays null, nothing is
            // shown.
            InitializeFragment();

            if(MyFragment != null)
                ShowFragment(ActivityContainerId, MyFragment, FragmentTag);
        }

        protected override void OnResume()
        {
            base.OnResume();
        }
        protected override void OnPause()
        {
            base.OnPause();
        }
    }
}
