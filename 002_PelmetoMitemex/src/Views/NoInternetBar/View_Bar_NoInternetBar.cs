/*
 * Shows or hides a bar that tells the user the app is offline, driven by the app-wide
 * AppController. Each constructor that takes a Context hides the bar when the controller already
 * reports a connection, then subscribes to its internet-changed event. Attaching to and detaching
 * from a window keep exactly one subscription while the view is attached, and none after it
 * detaches. On each event the bar text is reloaded and the bar is shown when the status is false
 * or hidden when it is true.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Views.NoInternetBar
{
    public class View_Bar_NoInternetBar : View_Bar_Base
    {
        public IInternetbarListener NoInternetListener { get; set; }

        public TextView InternetBarText { get; set; }

        private readonly AppController _appController = AppController.Instance;

        /// <summary>
        /// The runtime uses this constructor to wrap an existing Java object; it skips initialize,
        /// so no subscription or initial hiding happens here.
        /// </summary>
        public View_Bar_NoInternetBar(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_Bar_NoInternetBar(Context context) : base(context)
        {
            this.initialize();
        }

        public View_Bar_NoInternetBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            this.initialize();
        }

        public View_Bar_NoInternetBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            this.initialize();
        }

        public View_Bar_NoInternetBar(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            this.initialize();
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

            // This is null when the inflated layout has no view with this id; the null checks here
            // and in internetStatusChanged allow for that.
            this.InternetBarText = this.FindViewById<TextView>(Resource.Id.textview_internetbar_text);

            if (this.InternetBarText != null)
            {
                this.InternetBarText.SetTypeface(Constants_Android.TYPEFACE_MEDIUM, TypefaceStyle.Normal);
                this.InternetBarText.Text = this._appController?.NoInternetCopy;
            }
        }

        private void initialize()
        {
            // Only the online case is handled here; when offline, the visibility stays as the
            // layout or base class set it.
            if (this._appController.InternetStatus)
            {
                this.Visibility = Android.Views.ViewStates.Gone;
            }

            // Subscribes to a controller shared by the whole app; the handler is removed when the
            // view leaves its window and added again when it returns.
            this._appController.InternetChangedEvent += this.internetStatusChanged;

        }

        protected override void OnAttachedToWindow()
        {
            base.OnAttachedToWindow();
            // Removing first keeps a single handler, because the constructor already subscribed
            // and adding the same delegate twice would run it twice per event. Removing a handler
            // that is not subscribed does nothing.
            this._appController.InternetChangedEvent -= this.internetStatusChanged;
            this._appController.InternetChangedEvent += this.internetStatusChanged;
        }

        protected override void OnDetachedFromWindow()
        {
            // Unsubscribing means the long-lived controller no longer references this view once it
            // leaves the window.
            this._appController.InternetChangedEvent -= this.internetStatusChanged;
            base.OnDetachedFromWindow();
        }

        private void internetStatusChanged(bool internetStatus)
        {
            if (this.InternetBarText != null)
            {
                // The text is read again on every change, so a new NoInternetCopy value appears at
                // the next event.
                this.InternetBarText.Text = this._appController.NoInternetCopy;
            }

            if (internetStatus)
            {
                this.HideBar();
            }
            else
            {
                this.ShowBar();
            }
        }
    }
}
