/*
 * Title bar for the card and ticket lists, with an action icon and text that run a caller-supplied
 * ClickAction when the icon is tapped. Child views are bound only in OnFinishInflate, so the bar
 * works only when inflated from XML; the constructors' initialize does nothing. Each touch on the
 * icon or the text is passed to both, so they share the pressed color. Handlers are removed on
 * detach and added again on attach, so a view that is attached to a window again keeps one
 * subscription per event.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.TextViews;
using Pelmeto.Mitemex.Views.TextViews;
using Java.Lang;
using Math = System.Math;

namespace Pelmeto.Mitemex.Views.MyMitemex
{
    public class View_MyMitemex_CardTickets_TopBar : Android.Widget.RelativeLayout
    {
        #region Class properties

        /// <summary>
        /// Declared as a plain TextView, but OnFinishInflate assigns it from a TextView_Base
        /// lookup.
        /// </summary>
        public Android.Widget.TextView Title { get; private set; }
        public TextView_Base ActionText { get; private set; }
        public TextView_CustomFont Icon { get; private set; }
        public Action ClickAction { get; set; }

        #endregion

        #region Overriden properties and functions

        public View_MyMitemex_CardTickets_TopBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_MyMitemex_CardTickets_TopBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_MyMitemex_CardTickets_TopBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_MyMitemex_CardTickets_TopBar(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        #region Findviewbyid

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

            // These lookups return null when the layout lacks the ids, and the property set-up
            // below would then throw.
            Title = FindViewById<TextView_Base>(Resource.Id.TopBar_Title);
            Icon = FindViewById<TextView_CustomFont>(Resource.Id.MyMitemex_Bar_Icon);
            ActionText = FindViewById<TextView_Base>(Resource.Id.MyMitemex_Bar_Text);

            Icon.ShowTouch = true;
            Icon.ActionDownColor = Color.DarkGray;
            Icon.ActionUpColor = Color.White;

            ActionText.ShowTouch = true;
            ActionText.ActionDownColor = Color.DarkGray;
            ActionText.ActionUpColor = Color.White;

            Icon.Touch += touchedHandler;
            ActionText.Touch += touchedHandler;
            // Only the icon's click runs the action; touching the text changes its color but
            // triggers nothing.
            Icon.Click += actionClickedHandler;
        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // Removing before adding keeps a single subscription, although OnFinishInflate already
            // added the same handlers before the first attach.
            Icon.Click -= actionClickedHandler;
            Icon.Touch -= touchedHandler;
            ActionText.Touch -= touchedHandler;
            Icon.Touch += touchedHandler;
            ActionText.Touch += touchedHandler;
            Icon.Click += actionClickedHandler;
        }

        protected override void OnDetachedFromWindow()
        {
            base.OnDetachedFromWindow();
            Icon.Click -= actionClickedHandler;
            Icon.Touch -= touchedHandler;
            ActionText.Touch -= touchedHandler;
        }

        #endregion

        #endregion

        #region Class specific functions

        private void initialize()
        {
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// The same event goes to both views, whichever one was touched, so both switch between the
        /// down and up colors together.
        /// </summary>
        private void touchedHandler(object sender, View.TouchEventArgs e)
        {
            Icon.OnTouchEvent(e.Event);
            ActionText.OnTouchEvent(e.Event);
        }

        /// <summary>
        /// ClickAction is invoked without a null check, so the owner must set it; the log line and
        /// the analytics tag follow the action.
        /// </summary>
        private void actionClickedHandler(object sender, EventArgs e)
        {
            ClickAction.Invoke();
            BzLogging.Log($"LOG: {"ACTION BUTTON IN MYCARDS OR MYTICKETS CLICKED"}", BzLogLevel.DEBUG.ToString());
            AppController.Instance.AnalyticsManager.RegisterButtonClick(Context, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_MOVIEDETAIL_BUYTICKETS");
        }

        #endregion
    }
}
