/*
 * Settings screen that shows Fragment_MyNotifications_Preferences in the popup layout. The
 * fragment is added only on first creation and is restored by the fragment manager afterwards. The
 * screen reads its controller as an AppSettingsController, so Controller must be set before
 * OnCreate to an object of that type.
 */
using Android.App;
using Android.OS;
using Pelmeto.Mitemex.Activities.Activities.Base;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Pelmeto.Utils;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.Fragments.Fragments_MyMitemex;

namespace Pelmeto.Mitemex.Activities.Activities_MyMitemex
{
    //Non-Mvx
    [Activity(Label = "Activity_Settings", Theme = "@style/Theme.AppCompat.Dark.NoActionBarTransparent")]
    public class Activity_Settings : Activity_Overlay_Base
    {
        public BaseDetailController Controller { get; set; }

        public AppSettingsController SettingsController
        {
            // Direct cast: it throws InvalidCastException for any other controller type and
            // returns null when Controller is null.
            get { return (AppSettingsController)Controller; }
        }

        #region implemented abstract members of Activity_Base

        public override string ScreenName
        {
            get {
                return "/app/TAG_SCREEN_SETTINGS";
            }
        }

        #endregion

        #region implemented abstract members of Activity
        protected override void OnCreate(Bundle bundle)
        {
            base.OnCreate(bundle);
            this.SetContentView(Resource.Layout.activity_popup_content);

            if (bundle == null) {
                var fragment_settings = new Fragment_MyNotifications_Preferences(SettingsController);
                // Added rather than replaced, and without a back stack entry.
                ShowFragment(Resource.Id.activity_popup_fragment_id, fragment_settings, "/app/TAG_SUBSCREEN_SETTINGS", false);
            }
        }
        #endregion
    }
}
