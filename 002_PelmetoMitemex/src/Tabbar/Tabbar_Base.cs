/*
 * Generic base for a tab bar layout. It holds a list of tab entries of type T and the currently
 * selected tab of type U, and forwards item clicks to an outside listener. Every constructor
 * starts TabItems as an empty list, so subclasses can add entries during inflation.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Pelmeto.Mitemex.Tabbar
{
    public class Tabbar_Base<T, U> : RelativeLayout, ITabbarItemListener
    {
        public virtual IList<T> TabItems { get; set; }
        public U SelectedTab { get; set; }
        public ITabbarListener Listener_Tabbar { get; set; }
        public View View_Seperator { get; set; }

        public Tabbar_Base(IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            TabItems = new List<T>();
        }

        public Tabbar_Base(Context context) : base(context)
        {
            TabItems = new List<T>();
        }

        public Tabbar_Base(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            TabItems = new List<T>();
        }

        public Tabbar_Base(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            TabItems = new List<T>();
        }

        public virtual void TabbarItemClicked(int sequenceNumber)
        {
            // Listener_Tabbar must be set before any tab is clicked.
            Listener_Tabbar.TabbarItemClicked(sequenceNumber);
        }

        public void HideSeperator(bool hidden)
        {
            View_Seperator.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
        }

        public void SetHeightSeperator(int height)
        {
            // Changes the existing layout params in place, so View_Seperator must be assigned and
            // must already have LayoutParameters.
            View_Seperator.LayoutParameters.Height = height;
        }
    }
}
