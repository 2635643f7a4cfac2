/*
 * Hosts the ticket-ordering web view on top of Fragment_WebView and finishes the hosting activity
 * once the TicketsController reports an order result. The controller comes from the constructor
 * or, after recreation, from MainApplication's saved-instance store. The success and error
 * handlers are attached in OnResume and detached in OnPause. Either result finishes the activity;
 * the error kind only changes the log message.
 */
using System;

using static System.BzLogging;

using Android.OS;
using Android.Views;

using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.Fragments.SplashScreen;

using HockeyApp;

using Mitemex.Droid.Pelmeto;

using Exception = System.Exception;

namespace Pelmeto.Mitemex.Fragments.Tickets
{
    public class Fragment_Webview_Tickets : Fragment_WebView
    {
        public override string ScreenName => "/app/TAG_SUBSCREEN_WEBVIEW_TICKETS";

        /// <summary>
        /// Set only by the constructor or by the restore in OnCreate.
        /// </summary>
        public TicketsController Controller { get; private set; }

        public Fragment_Webview_Tickets()
        {

        }

        public Fragment_Webview_Tickets(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {

        }

        /// <summary>
        /// The base receives the changer listener before the finish listener, the reverse of this
        /// constructor's parameter order.
        /// </summary>
        public Fragment_Webview_Tickets(IProcessUrl urlProcesser, IActivityFinishListener finishListener, IFragmentChanger changerListener, TicketsController controller) : base(urlProcesser, changerListener, finishListener)
        {
            Controller = controller;
        }

        #region LifeTimeMethods
        public override void OnSaveInstanceState(Bundle outState)
        {
            // Saves the controller through MainApplication under the key "Controller", for
            // OnCreate to look up.
            outState.PutString(nameof(Controller), MainApplication.StoreInstanceState(Controller));
            base.OnSaveInstanceState(outState);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            if (savedInstanceState != null)
            {
                // There is no fallback here: if the lookup fails, Controller stays null, and
                // OnResume reports that instead of subscribing.
                Controller = MainApplication.GetInstanceState(savedInstanceState.GetString(nameof(Controller))) as TicketsController;
            }
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(Android.Views.LayoutInflater inflater, Android.Views.ViewGroup container, Android.OS.Bundle savedInstanceState)
        {
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnResume()
        {
            base.OnResume();
            if (Controller != null)
            {
                Controller.TicketsOrderedSuccessEvent += ticketOrderedEventHandler;
                Controller.TicketsOrderedErrorEvent += ticketsOrderedFailedEventHandler;

            }
            else
            {
                // With no controller, no order result can finish the activity from this fragment.
                MetricsManager.TrackEvent("NullReferenceException - Fragment_Webview_Tickets - OnResume");
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            if (Controller != null)
            {
                Controller.TicketsOrderedSuccessEvent -= ticketOrderedEventHandler;
                Controller.TicketsOrderedErrorEvent -= ticketsOrderedFailedEventHandler;
            }
        }
        #endregion

        private void ticketsLoadedEventHandler()
        {
            Log(string.Format("LOG: {0}", "TICKETS LOADED HANDLER"), "DEBUG", false, false);
            FinishListener.FinishActivity();
        }

        private void ticketsOrderedFailedEventHandler(TicketsOrderedErrorEnum enumVal)
        {
            // The cases differ only in the debug message; every value, including any not listed,
            // reaches Activity.Finish.
            switch (enumVal)
            {
                case TicketsOrderedErrorEnum.STOPPED:
                    Log(string.Format("LOG: {0}", "TICKETS STOPPED HANDLER"), "DEBUG", false, false);
                    break;
                case TicketsOrderedErrorEnum.CANCEL_PAYMENT:
                    Log(string.Format("LOG: {0}", "TICKETS CANCEL HANDLER"), "DEBUG", false, false);
                    break;
                case TicketsOrderedErrorEnum.UNKNOWN:
                    Log(string.Format("LOG: {0}", "TICKETS UNKNOWN HANDLER"), "DEBUG", false, false);
                    break;
            }
            Activity.Finish();
        }

        private void ticketOrderedEventHandler()
        {
            // Detaches before finishing, so no further result reaches this fragment. The later
            // removal in OnPause does nothing, because removing a delegate that is not attached is
            // a no-op.
            Controller.TicketsOrderedSuccessEvent -= ticketOrderedEventHandler;
            Controller.TicketsOrderedErrorEvent -= ticketsOrderedFailedEventHandler;
            Activity.Finish();
        }
    }
}
