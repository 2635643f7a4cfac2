/*
 * Gives the base tab bar a concrete item layout and adds selection colouring: a click recolours
 * the old and new tab before the base class notifies the listener.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;

namespace Pelmeto.Mitemex.Tabbar.TabbarV2
{
    public class TabbarV2_Mitemex : TabbarV2_Base
    {
        public override int TabLayout => Resource.Layout.Tabbar_TabItem_MainMitemex;

        public TabbarV2_Mitemex(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public TabbarV2_Mitemex(Context context) : base(context)
        {
        }

        public TabbarV2_Mitemex(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public TabbarV2_Mitemex(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public TabbarV2_Mitemex(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        /// <summary>
        /// Example: with SelectedPosition 0, a click on 2 turns item 0 white and item 2 blue, then
        /// the base class sets SelectedPosition to 2.
        /// </summary>
        public override void TabbarItemClicked(int sequenceNumber)
        {
            if(sequenceNumber >= 0 && sequenceNumber < TabbarList.Count)
            {
                TabbarList[SelectedPosition].SetSelected(false);
                TabbarList[sequenceNumber].SetSelected(true);

            }
            base.TabbarItemClicked(sequenceNumber);
        }
    }
}
