/*
 * Shows an overlay for ticket content of type OtherTheaterTicketPopupContentVO with three buttons:
 * change (ChangeAction), continue (ContinueAction), or set the ticket's theater as favourite and
 * continue. Content and actions arrive through the constructor or SetData. OnCreateView injects
 * the views with Cheeseknife and fills them; OnResume attaches the click handlers and OnPause
 * removes them. Each handler runs its action, asks CloseListener to close the fragment by its Tag,
 * and registers a button click with analytics.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Pelmeto.Mitemex.Interfaces;
using Pelmeto.Mitemex.TextViews;
using Pelmeto.Utils;
using Com.Lilarcor.Cheeseknife;
using System;

namespace Pelmeto.Mitemex.Fragments
{
    public class Fragment_NotMyFavoriteTheater : Fragment_Base_Support
    {
        public override string ScreenName => "/app/TAG_SUBSCREEN_NOTMYFAVORITE_THEATER";

        [InjectView(Resource.Id.aNotMyFavoriteTheater_Overlay_Icon)]
        public TextView_CustomFont OverlayIcon { set; get; }
        [InjectView(Resource.Id.aNotMyFavoriteTheater_Overlay_Title)]
        public TextView OverlayTitle { set; get; }
        [InjectView(Resource.Id.aNotMyFavoriteTheater_Overlay_Description)]
        public TextView OverlayDescription { set; get; }
        [InjectView(Resource.Id.aNotMyFavoriteTheater_Overlay_ButtonChooseMyMitemex)]
        public TextView ButtonChooseMyMitemex { set; get; }
        [InjectView(Resource.Id.aNotMyFavoriteTheater_Overlay_ButtonSetAsFavorite)]
        public TextView ButtonSetAsFavorite { set; get; }
        [InjectView(Resource.Id.aNotMyFavoriteTheater_Overlay_ButtonFurther)]
        public TextView FurtherButton { set; get; }
        public BasePopupContentVO DataObject { get; private set; }
        /// <summary>
        /// Null when the content is another popup type. updateView then blanks only the title and
        /// description, and the set-as-favourite handler skips its update.
        /// </summary>
        public OtherTheaterTicketPopupContentVO TheaterTicketDataObject => DataObject as OtherTheaterTicketPopupContentVO;
        public Action ChangeAction { get; private set; }
        public Action ContinueAction { get; private set; }
        public ICloseListener CloseListener { set; get; }

        /// <summary>
        /// Taken once when the fragment is built; the handlers' analytics calls read
        /// AppController.Instance again.
        /// </summary>
        private readonly AppController _appController = AppController.Instance;

        #region Constructor

        public Fragment_NotMyFavoriteTheater() { }
        public Fragment_NotMyFavoriteTheater(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }
        /// <summary>
        /// Content, actions and listener live only in properties, so an instance the system
        /// recreates through the parameterless constructor shows blank text and has no actions.
        /// </summary>
        public Fragment_NotMyFavoriteTheater(BasePopupContentVO popupContent, Action changeAction, Action continueAction, ICloseListener closeListener)
        {
            DataObject = popupContent;
            ChangeAction = changeAction;
            ContinueAction = continueAction;
            CloseListener = closeListener;
        }

        #endregion

        #region Set data

        /// <summary>
        /// Calls updateView at once, so the injected views must already exist: with ticket content
        /// and no view yet, setting OverlayIcon.Text throws. CloseListener is left unchanged.
        /// </summary>
        public void SetData(BasePopupContentVO popupContent, Action changeAction, Action continueAction)
        {
            DataObject = popupContent;
            ChangeAction = changeAction;
            ContinueAction = continueAction;

            updateView();
        }

        #endregion

        #region Create view

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_overlay_notmyfavorite_layout, container, false);

            // Injection must come before updateView, which writes into the injected views.
            Cheeseknife.Inject(this, view);

            updateView();

            // On tablets each of the three buttons gets 40% of the screen width, so a 1600 px
            // screen gives 640 px each. The change is made before the first layout pass.
            if (Constants_Android.IsTablet)
            {
                FurtherButton.LayoutParameters.Width = (int)(Constants_Android.SCREEN_WIDTH * 0.4f);
                ButtonChooseMyMitemex.LayoutParameters.Width = (int)(Constants_Android.SCREEN_WIDTH * 0.4f);
                ButtonSetAsFavorite.LayoutParameters.Width = (int)(Constants_Android.SCREEN_WIDTH * 0.4f);
            }

            return view;
        }

        #endregion

        #region Lifecycle

        public override void OnResume()
        {
            base.OnResume();
            try
            {
                // Attached on resume and detached on pause, so each handler is attached once while
                // visible and a paused overlay ignores taps. Any failure is only logged.
                ButtonChooseMyMitemex.Click += chooseMyMitemexClickedHandler;
                FurtherButton.Click += furtherClickedHandler;
                ButtonSetAsFavorite.Click += setAsFavoriteClickedHandler;
            }
            catch (Exception e)
            {
                System.BzLogging.Log("Fragment_NotMyFavoriteTheater: " + e.Message, "DEBUG", false, false);
            }
        }

        public override void OnPause()
        {
            base.OnPause();
            try
            {
                ButtonChooseMyMitemex.Click -= chooseMyMitemexClickedHandler;
                FurtherButton.Click -= furtherClickedHandler;
                ButtonSetAsFavorite.Click -= setAsFavoriteClickedHandler;
            }
            catch (Exception e)
            {
                System.BzLogging.Log("Fragment_NotMyFavoriteTheater: " + e.Message, "DEBUG", false, false);
            }
        }

        public override void OnDestroyView()
        {
            // Releases the injected view references before the base tears down the view, so the
            // fragment keeps no stale views.
            Cheeseknife.Reset(this);
            base.OnDestroyView();
        }

        #endregion

        #region Private methods

        private void updateView()
        {
            if (TheaterTicketDataObject != null)
            {
                OverlayIcon.Text = TheaterTicketDataObject.Icon;
                OverlayTitle.Text = TheaterTicketDataObject.Title;
                OverlayDescription.Text = TheaterTicketDataObject.Description;

                ButtonChooseMyMitemex.Text = TheaterTicketDataObject.ChangeTicketButtonLabel;
                ButtonSetAsFavorite.Text = TheaterTicketDataObject.ChangeFavoriteTheaterButtonLabel;
                FurtherButton.Text = TheaterTicketDataObject.ContinueButtonLabel;
            }
            else
            {
                // For other content, the icon and button labels keep whatever text the layout or
                // an earlier call left.
                OverlayTitle.Text = "";
                OverlayDescription.Text = "";
            }
        }

        #endregion

        #region Events

        private void furtherClickedHandler(object sender, EventArgs e)
        {
            // Continue runs first, then the overlay closes itself by its Tag, then the click is
            // logged.
            if (ContinueAction != null)
            {
                ContinueAction();
            }

            if (CloseListener != null)
            {
                CloseListener.CloseFragmentWithTag(Tag);
            }

            AppController.Instance.AnalyticsManager.RegisterButtonClick(Activity, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_TICKET_NOTMYMITEMEX_FURTHER");
        }

        /// <summary>
        /// Unlike the other handlers, this one reads TheaterId from the ticket content and skips the
        /// update when there is none. The favourite is updated before
        /// continuing.
        /// </summary>
        private void setAsFavoriteClickedHandler(object sender, EventArgs e)
        {
            if (_appController != null && TheaterTicketDataObject != null)
            {
                _appController.UpdateFavoriteTheaterFromNotPersonalComplex(TheaterTicketDataObject.TheaterId);
            }
            // Here the favourite update and the analytics call come before the shared
            // continue-and-close steps.
            AppController.Instance.AnalyticsManager.RegisterButtonClick(Activity, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_TICKET_NOTMYMITEMEX_PREFEREOTHER");
            if (ContinueAction != null)
            {
                ContinueAction();
            }

            if (CloseListener != null)
            {
                CloseListener.CloseFragmentWithTag(Tag);
            }

        }

        private void chooseMyMitemexClickedHandler(object sender, EventArgs e)
        {
            // Same order as the continue button, but running ChangeAction instead.
            if (ChangeAction != null)
            {
                ChangeAction();
            }

            if (CloseListener != null)
            {
                CloseListener.CloseFragmentWithTag(Tag);
            }
            AppController.Instance.AnalyticsManager.RegisterButtonClick(Activity, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_TICKET_NOTMYMITEMEX_OOPS");
        }

        #endregion
    }
}
