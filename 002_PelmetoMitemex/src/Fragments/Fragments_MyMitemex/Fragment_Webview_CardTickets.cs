/*
 * Hosts a web view for ordering cards and tickets. URL handling and the fragment changer come from
 * Fragment_WebView. While resumed, the fragment listens to the controller's order success and
 * error events. A success finishes the hosting activity at once. An error shows an alert whose
 * only button finishes it.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Support.V7.App;
using Android.Views;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.Interfaces;

namespace Pelmeto.Mitemex.Fragments.Fragments_MyMitemex
{
    public class Fragment_Webview_CardTickets : Fragment_WebView
    {
        public override string ScreenName
        {
            get
            {
                return "/app/TAG_SUBSCREEN_WEBVIEW_CARDSANDTICKETS";
            }
        }

        public MyCardsDetailController Controller { get; private set; }

        public Fragment_Webview_CardTickets()
        { }

        public Fragment_Webview_CardTickets(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// urlProcesser and changerListener go to the base class; only the controller is kept here.
        /// </summary>
        public Fragment_Webview_CardTickets(IProcessUrl urlProcesser, IFragmentChanger changerListener, MyCardsDetailController controller) : base (urlProcesser, changerListener)
        {
            Controller = controller;
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            return base.OnCreateView(inflater, container, savedInstanceState);
        }

        public override void OnResume()
        {
            base.OnResume();
            // Both order events are attached only while resumed, and only when a Controller came
            // from the three-argument constructor.
            if (Controller == null)
                return;
            Controller.CardOrderedSuccessEvent += ticketOrderedEventHandler;
            Controller.CardOrderedErrorEvent += ticketsOrderedFailedEventHandler;
        }

        public override void OnPause()
        {
            base.OnPause();
            if (Controller == null)
                return;
            Controller.CardOrderedSuccessEvent -= ticketOrderedEventHandler;
            Controller.CardOrderedErrorEvent -= ticketsOrderedFailedEventHandler;
        }

        private void ticketsLoadedEventHandler(MyCardsDetailController controller)
        {
            Fragment target = new Fragment_MyCards(controller, FragmentManager);
            ChangerListener.ShowFragment(Resource.Id.Fragment_Container, target, ScreenName);
        }

        private void ticketsOrderedFailedEventHandler(TicketsOrderedErrorEnum enumVal)
        {
            // The message comes from the app's copy table for each error listed in the switch. A
            // value not listed leaves it as an empty string.
            AlertDialog.Builder alert = new AlertDialog.Builder(Context);
            string message = "";
            switch (enumVal)
            {
                case TicketsOrderedErrorEnum.STOPPED:
                    message = AppController.Instance.GetCopy("COPY_CONFIRM");
                    break;
                case TicketsOrderedErrorEnum.CANCEL_PAYMENT:
                    message = AppController.Instance.GetCopy("COPY_CONFIRM");
                    break;
                case TicketsOrderedErrorEnum.UNKNOWN:
                    message = AppController.Instance.GetCopy("COPY_CONFIRM");
                    break;
            }
            // The button handler finishes the activity, so every error ends the order screen once
            // the user confirms.
            alert.SetMessage(message).SetPositiveButton(AppController.Instance.GetCopy("COPY_CONFIRM"), ticketOrderedFailedHandler).Show();
        }

        private void ticketOrderedFailedHandler(object sender, DialogClickEventArgs args)
        {
            Activity.Finish();
        }

        /// <summary>
        /// A successful order closes the hosting activity without any message.
        /// </summary>
        private void ticketOrderedEventHandler()
        {
            Activity.Finish();
        }
    }
}
