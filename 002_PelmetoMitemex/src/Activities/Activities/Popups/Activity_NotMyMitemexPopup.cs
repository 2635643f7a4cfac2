/*
 * Transparent portrait popup that shows Fragment_NotMyFavoriteTheater with the content object and
 * the change and continue actions, and registers itself as the close listener. The layout is set
 * before base.OnCreate, so the container exists when Activity_Container adds the fragment. The
 * properties must be set before InitializeFragment runs, for example by a navigation callback in
 * Activity_Base.OnCreate.
 */
using System;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Pelmeto.Mitemex.Activities.Activities.Base;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Pelmeto.Mitemex.Fragments;
using Pelmeto.Mitemex.Interfaces;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Activities.Activities.Popups
{
    [Activity(Label="notmymitemex", Theme = "@style/Theme.AppCompat.Dark.NoActionBarTransparent.NoAnimation", ScreenOrientation = ScreenOrientation.Portrait)]
    public class Activity_NotMyMitemexPopup : Activity_Container, ICloseListener
    {
        #region implemented abstract members of Activity_Base
        public override string ScreenName
        {
            get
            {
                return "";
            }
        }

        #endregion

        #region implemented abstract members of Activity_Container
        protected override int ActivityContainerId
        {
            get
            {
                return Resource.Id.activity_popup_fragment_id;
            }
        }
        #endregion
        protected override void OnCreate(Bundle savedInstanceState)
        {
            SetContentView(Resource.Layout.activity_popup_content);

            base.OnCreate(savedInstanceState);
        }

        public BasePopupContentVO DataObject { get; set; }

        public Action ChangeAction { get; set; }
        public Action ContinueAction { get; set; }

        public override void InitializeFragment()
        {
            MyFragment = new Fragment_NotMyFavoriteTheater(DataObject, ChangeAction, ContinueAction, this);
        }

        /// <summary>
        /// Ignores the tag: any close request finishes the whole popup activity.
        /// </summary>
        public void CloseFragmentWithTag(string tag)
        {
            this.Finish();
        }
    }
}
