/*
 * Builds the ticket and card list for a detail screen, renders barcode images for the tickets that
 * need them, and hands the list to the view through MyCardsUpdatedEvent on the UI thread.
 * LoadDetailledInfo orders the tickets newest first and keeps at most ten. It then calls
 * finalizeTickets once right away, and again from a background task when the app is online.
 * ProcessUrlChange watches web-page URLs for voucher result actions and either raises the success
 * event and reloads, or raises the error event.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.MyMitemex;
using Pelmeto.Mitemex.DAL.Repositories;
using Microsoft.AppCenter.Analytics;
using ZXing.Common;
using System;

namespace Pelmeto.Mitemex.BL.Controllers
{
    public sealed class MyCardsDetailController : BaseDetailController, IProcessUrl
    {
        #region Constants
        /// <summary>
        /// Pixel size passed to the barcode generator for every Code39 ticket image.
        /// </summary>
        private const int _barcodeWidth = 300;
        private const int _barcodeHeight = 150;
        #endregion

        #region Public Properties
        public MyMitemexListTypesEnum Type { get; private set; }
        public string RightbarIcon { get; set; }
        public string RightbarTitle { get; set; }
        public ICollection<BaseMyTicketCardVO> Tickets { get; private set; }
        #endregion

        #region Delegates
        public delegate void MyCardsUpdatedDelegate(ICollection<BaseMyTicketCardVO> tickets);
        public delegate void GoToWebPageForTicketDelegate(string url);
        public delegate void TicketsOrderedErrorDelegate(TicketsOrderedErrorEnum enumVal);
        public delegate void TicketsOrderedSuccessDelegate();
        #endregion

        #region Events
        public event MyCardsUpdatedDelegate MyCardsUpdatedEvent;
        public event GoToWebPageForTicketDelegate GoToWebPageForTicketEvent;
        public event TicketsOrderedErrorDelegate CardOrderedErrorEvent;
        public event TicketsOrderedSuccessDelegate CardOrderedSuccessEvent;
        #endregion

        #region Private Members
        UserRepository _userRepo;
        #endregion

       
        #region Constructors
        /// <summary>
        /// Expects a MyMitemexOverviewCollectionVO; any other item makes the cast return null and
        /// Type throws.
        /// </summary>
        public MyCardsDetailController(BaseCollectionVO item)
        {
            Type = (item as MyMitemexOverviewCollectionVO).SubType;
            // All three constructors set the same right-bar icon, localized title and repository;
            // only the collection-item constructor also sets Type.
            RightbarIcon = "x";
            RightbarTitle = _appController.GetCopy("PURCHASE_TICKET_TITLE");
            _userRepo = new UserRepository();
        }

        public MyCardsDetailController()
        {
            RightbarIcon = "x";
            RightbarTitle = _appController.GetCopy("PURCHASE_TICKET_TITLE");
            _userRepo = new UserRepository();
        }

        public MyCardsDetailController(string movieId)
        {
            RightbarIcon = "x";
            RightbarTitle = _appController.GetCopy("PURCHASE_TICKET_TITLE");
            _userRepo = new UserRepository();
        }
        #endregion

        #region Inherited Properties
        public override IEnumerable<BaseMediaVO> MediaList => new List<BaseMediaVO>();

        public override string TopTitle => "";
        #endregion

        #region Public methods

        public override void LoadDetailledInfo(object baseObject)
        {
            _appController.ShowTutorial(TutorialPageEnum.MY_TICKETS);

            Tickets = new List<BaseMyTicketCardVO>();

            // Puts the newest Purchased first and caps the list at ten entries; an empty list
            // stays empty.
            Tickets = Tickets
                .OrderByDescending(x => x.Purchased)
                .Take(10)
                .ToList();

            // The first pass publishes the current list at once, before any background work
            // starts.
            finalizeTickets();

            // Scheduler for the fault continuation below, so the logging runs on that context
            // rather than on the pool thread.
            TaskScheduler taskScheduler = Utils.CustomSynchronizationContext.GetSynchronizationContext();
            Task.Factory.StartNew(() =>
            {
                // Re-sorts and republishes only when online; offline, the first publish is the
                // only one.
                if (AppController.Instance.InternetStatus)
                {
                    Tickets = Tickets
                    .OrderByDescending(x => x.Purchased)
                    .Take(10)
                    .ToList();

                    finalizeTickets();
                }
            }).ContinueWith((previousTask) =>
            {
                // With OnlyOnFaulted this runs only when the task threw, and Exception then holds
                // the wrapped error.
                AggregateException ex = previousTask.Exception;
                BzLogging.Log(nameof(MyCardsDetailController), ex.Message);
            }, CancellationToken.None, TaskContinuationOptions.OnlyOnFaulted, taskScheduler);
        }

        public void ProcessUrlChange(string url)
        {
            // Lower-casing makes the suffix checks case-insensitive, so "...ACTION=Voucher_Added"
            // matches as well.
            url = url.ToLower();
            // Adding and removing a voucher both count as success, and both trigger a full reload
            // of the list.
            if (url.EndsWith("action=voucher_added") || url.EndsWith("action=voucher_removed"))
            {
                CardOrderedSuccessEvent?.Invoke();
                LoadDetailledInfo(null);
            }
            else if (url.EndsWith("action=voucher_error"))
            {
                // Any voucher error maps to STOPPED; URLs with other endings are ignored.
                CardOrderedErrorEvent?.Invoke(TicketsOrderedErrorEnum.STOPPED);
            }
        }

        public void AddCardOrTicket()
        {

        }
        #endregion

        #region Private methods

        private void finalizeTickets()
        {
            // A null list is only tracked and logged; the update event below still fires, with
            // null.
            if (Tickets == null)
            {
                Analytics.TrackEvent("finalizeTickets - Tickets are null!");
                BzLogging.Log("finalizeTickets - Tickets are null!", "DEBUG");
            }
            else
            {
                // Iterates a snapshot of the list, so changes to the collection during the loop
                // don't break the enumeration.
                foreach (BaseMyTicketCardVO ticket in Tickets.ToList())
                {
                    if (ticket.HasBarcodeImage)
                    {
                        // Only tickets flagged HasBarcodeImage get BarcodeData, rendered from
                        // BarcodeNumber as Code39 at 300 by 150, with 0 as the last argument.
                        ticket.BarcodeData = _appController.BarcodeGenerator.GetBarcode(ticket.BarcodeNumber,
                            BarcodeFormatEnum.Code39, _barcodeWidth, _barcodeHeight, 0);
                    }
                }
            }

            // Raising the event on the UI thread lets handlers touch views directly, because this
            // method also runs from the background task.
            _appController.UIThreadDispatcher.Invoke(() =>
            {
                MyCardsUpdatedEvent?.Invoke(Tickets);
            });
        }
        #endregion
    }
}
