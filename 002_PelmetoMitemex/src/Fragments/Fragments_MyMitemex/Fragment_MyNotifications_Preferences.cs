/*
 * Builds a notification settings screen from an AppSettingsController. It stacks one
 * View_SettingsGroup per SettingsList entry in a scrolling container under a blue title.
 * UpdateView rebuilds every group from scratch; it runs in OnCreateView and whenever the
 * controller raises SettingsLoadedEvent while the fragment is resumed. When a group asks to show a
 * list setting, a choice dialog opens. The chosen index is mapped back to an item and passed to
 * the controller's ChangeListSetting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.App;
using Android.Util;
using Android.Views;
using Android.Widget;
using Com.Lilarcor.Cheeseknife;
using Pelmeto.Mitemex.Views.Settings;
using Pelmeto.Mitemex.Views.SplashScreen;
using Pelmeto.Utils;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.Settings;

namespace Pelmeto.Mitemex.Fragments.Fragments_MyMitemex
{
    public class Fragment_MyNotifications_Preferences:Fragment_List_Base<BaseSettingVO>
    {
        public ScrollView ScrollView { get; set; }
        public TextView Title { get; set; }

        public LinearLayout SettingsContainer
        {
            get;
            private set;
        }

        /// <summary>
        /// Kept so UpdateView can unhook each old group before dropping it. Only the controller
        /// constructor creates it; OnCreate can also restore it.
        /// </summary>
        public IList<View_SettingsGroup> SettingGroups { get; set; }

        public override string ScreenName
        {
            get
            {
                return "/app/TAG_SUBSCREEN_MYNOTIFICATIONS_SETTINGS";
            }
        }

        public AppSettingsController Controller { get; set; }
        public BaseSettingVO SettingsObject { get; set; }
        public View_Viewer_GIF GifViewer { get; set; }
        public RelativeLayout MainView { get; set; }

        public Fragment_MyNotifications_Preferences()
        {
        }

        public Fragment_MyNotifications_Preferences(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Fragment_MyNotifications_Preferences(AppSettingsController controller)
        {
            Controller = controller;
            SettingGroups = new List<View_SettingsGroup>();
        }
        
        public override void ReloadList()
        {
            
        }

        /// <summary>
        /// Requires Title, SettingsContainer, Controller and SettingGroups to be set. It is first
        /// called from OnCreateView, after the views are found.
        /// </summary>
        public void UpdateView()
        {
            Title.Text = Controller.TopTitle;            

            SettingsContainer.RemoveAllViews();
            View_SettingsGroup settingsGroup = null;
            int position = 0;
            // Each old group is detached before the list is cleared, so a dropped group cannot
            // open a dialog on this fragment.
            foreach (var settingGroup in SettingGroups)
            {
                settingGroup.ShowSettingsListDelegateEvent -= listItemChosenActionHandler;
            }
            SettingGroups.Clear();
            foreach (var settingList in Controller.SettingsList)
            {
                // position is the group's index: 0 for the first SettingsList entry, 1 for the
                // next, and so on. ChildFragmentManager is passed along for the group's own use.
                settingsGroup = new View_SettingsGroup(Context, position, Controller, ChildFragmentManager);                
                settingsGroup.SetData(settingList);                
                SettingsContainer.AddView(settingsGroup);
                SettingGroups.Add(settingsGroup);
                settingsGroup.ShowSettingsListDelegateEvent += listItemChosenActionHandler;                
                position++;                 
            }
        }
        
        public override void OnSaveInstanceState(Bundle outState)
        {
            outState.PutString("Controller", global::Mitemex.Droid.Pelmeto.MainApplication.StoreInstanceState(Controller));
            // Both values are kept as object references through MainApplication. On restore,
            // SettingGroups comes back only if the stored object is a List<View_SettingsGroup>.
            outState.PutString("SettingGroups", global::Mitemex.Droid.Pelmeto.MainApplication.StoreInstanceState(SettingGroups));
            base.OnSaveInstanceState(outState);
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            if (savedInstanceState != null)
            {
                Controller = global::Mitemex.Droid.Pelmeto.MainApplication.GetInstanceState(savedInstanceState.GetString("Controller")) as AppSettingsController;
                SettingGroups = global::Mitemex.Droid.Pelmeto.MainApplication.GetInstanceState(savedInstanceState.GetString("SettingGroups")) as List<View_SettingsGroup>;                
            }
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.Fragment_MyNotifications_Preferences, container, false);
            Cheeseknife.Inject(this, view);
            SettingsContainer = view.FindViewById<LinearLayout>(Resource.Id.SettingsContainer);
            ScrollView = view.FindViewById<ScrollView>(Resource.Id.Scrollview);
            Title = view.FindViewById<TextView>(Resource.Id.ticketdetail_top_tv);
            MainView = view.FindViewById<RelativeLayout>(Resource.Id.Fragment_Container);
            MainView.SetBackgroundColor(Constants_Android.MITEMEX_BLUE);
            Title.SetBackgroundColor(Constants_Android.MITEMEX_BLUE);
            Title.SetTypeface(Constants_Android.TYPEFACE_MEDIUM, TypefaceStyle.Normal);

            // Runs before the loader view is looked up, so the first build uses the controller's
            // settings as they are at this moment.
            UpdateView();

            GifViewer = view.FindViewById<View_Viewer_GIF>(Resource.Id.progressbar_loading);
            // The loader animation starts here and is stopped in OnDestroy.
            GifViewer.SetDrawableAndPlay(Resource.Drawable.animation_loader);

            return view;
        }

        public override void OnResume()
        {
            base.OnResume();            
            // Attached while resumed and detached in OnPause, so reloads redraw only a visible
            // screen.
            Controller.SettingsLoadedEvent += settingsReloadedHanlder;
        }

        public override void OnPause()
        {
            base.OnPause();            
            Controller.SettingsLoadedEvent -= settingsReloadedHanlder;
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            GifViewer?.StopAnimation();            
            Cheeseknife.Reset(this);
        }

        /// <summary>
        /// Remembers which list setting opened the dialog, because the dialog callback reports only
        /// an index.
        /// </summary>
        ListSettingVO clickedListItem;        
        private void listItemChosenActionHandler(ListSettingVO item)
        {                      
            try
            {
                if (ChildFragmentManager != null)
                {
                    clickedListItem = item;
                    FragmentTransaction fragmentTransaction = ChildFragmentManager.BeginTransaction();
                    // The dialog gets SettingsItems in order, and listItemChosen maps the index
                    // back through the same sequence.
                    DialogFragment fragment = new Fragment_Dialog_Base<string>(Context, item.SettingsItems.ToList(), new Action<int>(listItemChosen));
                    fragment.Show(fragmentTransaction, "/app/TAG_SUBSCREEN_DIALOG");
                }
            }
            catch(Exception ex)
            {
                // Any exception here, including one from a null SettingsItems, is sent to the
                // logging service and not rethrown.
                BzLogging.SendException(ex, "");
            }
        }

        private void listItemChosen(int position)
        {
            // Picking the third row gives position 2, so the third element of
            // clickedListItem.SettingsItems is passed along with the setting.
            Controller.ChangeListSetting(clickedListItem, clickedListItem.SettingsItems.ElementAt(position));
        }

        /// <summary>
        /// The list argument is ignored; UpdateView reads Controller.SettingsList again.
        /// </summary>
        private void settingsReloadedHanlder(ICollection<SettingsGroupVO> settingsList)
        {
            UpdateView();
        }
    }
}
