/*
 * Lists theaters from the controller's BaseCollectionList. OnCreateView sets the layout resource,
 * Items and adapter before delegating to the base, and each resume reloads the list when the
 * controller's MustReloadOnSight is set.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Pelmeto.Mitemex.Adapters;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using System;
using System.Linq;

namespace Pelmeto.Mitemex.Fragments
{
    public class Fragment_Theaters : Fragment_Vertical_List_Overview
    {
        public override string ScreenName => "/app/TAG_SUBSCREEN_THEATERS";

        public Fragment_Theaters() { }
        public Fragment_Theaters(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        public Fragment_Theaters(BaseOverviewController controller, int layoutResourceToInflate, bool fullscreen) : base(controller, layoutResourceToInflate, fullscreen) { }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Set on every call, so it replaces any layout resource held before.
            inflatedLayoutResource = Resource.Layout.fragment_theaters;

            if (Controller != null)
            {
                Items = Controller.BaseCollectionList;
            }

            // Without a controller or list, no adapter is assigned here.
            if (Items != null)
            {
                // The adapter gets its own copy of the items.
                Adapter_RecyclerView = new Adapter_RecyclerView_BaseCollection(Items.ToList(), Context, Controller);
            }

            var v = base.OnCreateView(inflater, container, savedInstanceState);

            return v;
        }

        #region Lifecylce

        public override void OnResume()
        {
            base.OnResume();
            
            checkListReload();
        }

        public override void OnPause()
        {
            base.OnPause();
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
        }

        #endregion

        #region Private methods

        private void checkListReload()
        {
            // Nothing reloads without a controller. The flag is only read here, not cleared.
            if (Controller == null)
            {
                return;
            }

            if (Controller.MustReloadOnSight)
            {
                ReloadList();
            }
        }

        #endregion
    }
}
