/*
 * Shows the notification list held by a NotificationsDetailController, with two bottom buttons:
 * one deletes all notifications and one opens notification settings. OnCreateView reads the
 * controller's list, builds the adapter around it, and loads the header image. OnResume and
 * OnPause form a pair that subscribes and then unsubscribes the controller's update event and both
 * button clicks. As a result, updates and taps are only handled while the fragment is in the
 * foreground. Each time the list arrives, from the event or directly in OnResume, it stops the
 * pull-to-refresh spinner and passes the list to the base list update.
 */
using Android.OS;
using Android.Runtime;
using Android.Views;

using Pelmeto.Mitemex.Adapters;
using System;
using System.Collections.Generic;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.Views.TextViews;
using Pelmeto.Mitemex.BL.VO.MyMitemex;
using Com.Lilarcor.Cheeseknife;
using Android.Graphics;
using Pelmeto.Mitemex.Activities;
using Android.Widget;
using Pelmeto.Mitemex.Views.ImageViews;
using Pelmeto.Utils;
using Android.Support.V4.Widget;

namespace Pelmeto.Mitemex.Fragments.Fragments_MyMitemex
{
    /// <summary>
    /// MyController must be set before OnCreateView, because OnCreateView, OnResume and ReloadList
    /// all dereference it. Only the controller constructor or the public setter assigns it.
    /// </summary>
    public class Fragment_MyNotifications : Fragment_List_Base<NotificationVO> 
    {
        #region GETTERS AND SETTERS

        public override string ScreenName {
            get { return "/app/TAG_SUBSCREEN_MYNOTIFICATIONS"; }
        }

        /// <summary>
        /// Supplies the notification list and carries out the delete-all and open-settings actions.
        /// </summary>
        public NotificationsDetailController MyController { get; set; }

        /// <summary>
        /// Bound by Cheeseknife.Inject in OnCreateView, and its Click handler is attached only
        /// between OnResume and OnPause.
        /// </summary>
        [InjectView(Resource.Id.MyNotifications_BottomBar_ButtonDelete)]
        public TextView_MitemexButton DeleteAllNotifications { get; set; }

        [InjectView(Resource.Id.MyNotifications_BottomBar_ButtonSettings)]
        public TextView_MitemexButton ShowNotificationSettings { get; set; }

        [InjectView(Resource.Id.MyNotifications_NoNotifications_TextView)]
        public TextView ErrorView { get; set; }

        /// <summary>
        /// Pull-to-refresh container; its spinner is stopped each time updateNotifications receives
        /// a list.
        /// </summary>
        [InjectView(Resource.Id.MyNotifications_SwipeRefresh)]
        public SwipeRefreshLayout RefreshLayout { get; set; }

        [InjectView(Resource.Id.MyNotifications_Background_Top)]
        public ImageView_Base NotificationBackground { get; set; }

        #endregion

        #region CONSTRUCTORS 

        public Fragment_MyNotifications() { }

        public Fragment_MyNotifications(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public Fragment_MyNotifications(NotificationsDetailController controller) 
        {
            MyController = controller;
        }   
        #endregion

        #region METHODS

        /// <summary>
        /// Re-reads the controller's current list into Items and hands it to the adapter with an
        /// empty second argument. It then redraws every row; RefreshLayout is null-checked here
        /// before its animation is cleared.
        /// </summary>
        public override void ReloadList()
        {
            Items = MyController.Notifications;
            ((Adapter_RecyclerView_MyNotifications)RecyclerViewAdapter).SetData(Items, "");
            RecyclerViewAdapter.NotifyDataSetChanged();
            if (RefreshLayout != null)
            {
                RefreshLayout.ClearAnimation();
            }
        }

        /// <summary>
        /// Lets the base class handle the empty state first, then sets the empty-state text to the
        /// localized copy from AppController.
        /// </summary>
        public override void ShowNoData()
        {
            base.ShowNoData();
            this.ErrorView.Text =  AppController.Instance.GetCopy ("COPY_MYMITEMEX_NOTIFICATIONS_NO_AVIABLE");
        }
        #endregion

        #region LIFECYCLE METHODS

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            // Inject must run before ErrorView, the buttons and the header image are used, and
            // RecyclerView and RecyclerViewAdapter must both be assigned before InitRecyclerView
            // runs.
            View view = inflater.Inflate(Resource.Layout.Fragment_MyNotifications, container, false);

            Cheeseknife.Inject(this, view);

            ErrorView.SetTypeface(Constants_Android.TYPEFACE_LIGHT, TypefaceStyle.Normal);

            RecyclerView = view.FindViewById<Pelmeto.Mitemex.CustomRecyclerViews.RecyclerView_Base>(Resource.Id.MyNotifications_List);

            Items = MyController.Notifications;
            // The adapter also receives the controller.
            RecyclerViewAdapter = new Adapter_RecyclerView_MyNotifications(Items, this.Context, MyController);
            InitRecyclerView(Items);

            DeleteAllNotifications.Text = AppController.Instance.GetCopy("COPY_MYMITEMEX_NOTIFICATIONS_NOTIFICATIONS_ERASE");
            ShowNotificationSettings.Text = AppController.Instance.GetCopy("COPY_MYMITEMEX_NOTIFICATIONS_NOTIFICATIONS_CHANGE_SETTINGS");

            // DefaultBackground takes a color resource id, not a resolved color value.
            DeleteAllNotifications.DefaultBackground = Resource.Color.GreyTextTransparent;
            ShowNotificationSettings.DefaultBackground = Resource.Color.GreyTextTransparent;

            // Loads a .jpg from the same folder and file key that the splash screen uses when it
            // saves its blurred snapshot.
            NotificationBackground.LoadFile("Mitemex/Images/", Constants_Android.BACKGROUND_SNAPSHOT_URL, ".jpg");

            return view;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            // Clears the injected view references after the base teardown.
            Cheeseknife.Reset(this);
        }

        public override void OnResume()
        {
            base.OnResume();
            // Subscribed on each resume and removed on each pause, so the handler is attached at
            // most once per resume.
            MyController.DetailedInfoUpdatedEvent += updateNotifications;

            // While the controller is still updating, the list is left alone and the update event
            // delivers the result later. Otherwise the current list is shown right away.
            if (!MyController.IsUpdating)
            {
                updateNotifications(MyController.Notifications);
            }

            DeleteAllNotifications.Click += deleteNotifications;
            ShowNotificationSettings.Click += showNotificationSettings;
        }

        public override void OnPause()
        {
            base.OnPause();
            // Mirrors OnResume, so a paused fragment receives no list updates or button taps.
            MyController.DetailedInfoUpdatedEvent -= updateNotifications;
            DeleteAllNotifications.Click -= deleteNotifications;
            ShowNotificationSettings.Click -= showNotificationSettings;
        }
        #endregion

        #region EVENT HANDLERS 

        /// <summary>
        /// Serves both as the controller's update event handler and as a direct call from OnResume.
        /// It clears the refresh animation, sets Refreshing to false, then passes the list to the
        /// base UpdateListItems.
        /// </summary>
        private void updateNotifications(IList<NotificationVO> notifications)
        {
            this.RefreshLayout.ClearAnimation();
            this.RefreshLayout.Refreshing = false;
            this.UpdateListItems(notifications);
        }

        private void showNotificationSettings(object sender, EventArgs e) 
        {
            // Navigation is left to the controller; this fragment only records the button tap with
            // the analytics manager.
            MyController.NavigateToNotificationSettings();

            AppController.Instance.AnalyticsManager.RegisterButtonClick (Activity, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_MYMITEMEX_NOTIFICATIONS_DELETENOTIFICATIONS");
        }

        private void deleteNotifications(object sender, EventArgs e) 
        {
            // Removal is left to the controller; this handler does not reload the list itself.
            MyController.RemoveAllMessages();

            AppController.Instance.AnalyticsManager.RegisterButtonClick (Activity, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_MYMITEMEX_NOTIFICATIONS_DELETENOTIFICATIONS");
        }

        #endregion
    }
}
