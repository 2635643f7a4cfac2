/*
 * Overview tile for one collection item. It shows the item's title, a lock icon and a badge count,
 * and on a tap it sends the item to the overview controller's GoToDetail. The constructors do
 * nothing, so the children are bound only when the tile is inflated from XML and OnFinishInflate
 * runs. SetData must run before a tap, because OnClick passes the stored item on.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.MyMitemex;

namespace Pelmeto.Mitemex.Views.MyMitemex
{
    public class View_MyMitemex_ProfileButton : RelativeLayout, View.IOnClickListener
    {

        public TextView LockIcon { get; set; }
        public TextView FunctionText { get; set; }
        public TextView Badge { get; set; }
        public BaseOverviewController MyController { get; set; }

        private MyMitemexOverviewCollectionVO _item;

        #region Overriden properties and functions

        public View_MyMitemex_ProfileButton(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_MyMitemex_ProfileButton(Context context) : base(context)
        {
        }

        public View_MyMitemex_ProfileButton(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public View_MyMitemex_ProfileButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public View_MyMitemex_ProfileButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        protected override void OnFinishInflate()
        {
            // The children are bound before the base call, so they are ready as soon as inflation
            // finishes.
            LockIcon = FindViewById<TextView>(Resource.Id.LockIcon);
            FunctionText = FindViewById<TextView>(Resource.Id.FunctionName);
            Badge = FindViewById<TextView>(Resource.Id.BadgeCount);

            LockIcon.Text = "v"; // baseline_lock_white_18dp u
            // The whole tile is the click target, not only its text.
            this.SetOnClickListener(this);

            base.OnFinishInflate();
        }

        #endregion

        #region Support functions

        internal void SetData(BaseCollectionVO item)
        {
            // Throws if the item is not a MyMitemexOverviewCollectionVO.
            _item = (MyMitemexOverviewCollectionVO)item;
            FunctionText.Text = _item.Title;
            // Invisible keeps the lock icon's space, so the title stays in the same place for
            // locked and unlocked items.
            LockIcon.Visibility = _item.IsLocked ? ViewStates.Visible : ViewStates.Invisible;
            this.Badge.Text = _item.BadgeNr.ToString();
            // Example: BadgeNr 3 shows "3"; BadgeNr 0 still sets the text "0" but hides the badge,
            // keeping its space.
            if (string.IsNullOrEmpty(_item.BadgeNr.ToString()) || _item.BadgeNr == 0)
                this.Badge.Visibility = ViewStates.Invisible;
            else
                this.Badge.Visibility = ViewStates.Visible;
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// MyController and _item are used without checks, so both must be set before the user can
        /// tap.
        /// </summary>
        public void OnClick(View v)
        {
            MyController.GoToDetail(_item);
        }

        #endregion
    }
}
