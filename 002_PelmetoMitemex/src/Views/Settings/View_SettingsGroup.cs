/*
 * Builds one settings section. SetData stores a SettingsGroupVO, and UpdateView rebuilds its rows
 * by picking a row view subclass for each setting type and handing each row its row index, the
 * group position and the shared AppSettingsController. Every constructor that creates the view in
 * code inflates cell_settings_group into itself and then calls OnFinishInflate by hand, which
 * binds Title, Content and the row container that UpdateView needs. List rows receive showList, so
 * a tap on one comes out of this group as ShowSettingsListDelegateEvent. The action row in this
 * file asks for confirmation in a dialog before it runs its setting's callback.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.Settings;
using Pelmeto.Utils;
using FragmentManager = Android.Support.V4.App.FragmentManager;

using Android.Runtime;
using System;

namespace Pelmeto.Mitemex.Views.Settings
{
    public class View_SettingsGroup : LinearLayout
    {
        /// <summary>
        /// Set only by the four-argument constructor; the other constructors leave it null.
        /// UpdateView passes it unchanged to every row it builds.
        /// </summary>
        AppSettingsController controller;

        /// <summary>
        /// Raised with the tapped list setting so a handler outside the group can show that
        /// setting's choices; rows reach it through showList.
        /// </summary>
        public delegate void ShowSettingsListDelegate(ListSettingVO ItemViewType);
        public event ShowSettingsListDelegate ShowSettingsListDelegateEvent;

        /// <summary>
        /// Used by the Xamarin runtime to wrap an existing Java object. It skips initialize, so the
        /// child view properties stay unset.
        /// </summary>
        public View_SettingsGroup(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public LinearLayout SettingsGroupContainer { get; set; }
        public TextView Title { get; set; }
        public TextView Content { get; set; }
        public SettingsGroupVO SettingsGroup { get; set; }
        /// <summary>
        /// Group index passed to each row together with the row's own index. It stays 0 unless set,
        /// since only the four-argument constructor assigns it.
        /// </summary>
        public int GroupPostion { get; set; }
        public View_SettingsGroup(Context context) : base(context)
        {
            initialize();
        }

        public FragmentManager MyFragmentManger { get; private set; }

        /// <summary>
        /// The fields are assigned before initialize so they are in place once the layout is bound.
        /// UpdateView later hands controller and GroupPostion to each row.
        /// </summary>
        public View_SettingsGroup(Context context, int groupPostion, AppSettingsController controller, FragmentManager manager) : base(context)
        {
            GroupPostion = groupPostion;
            this.controller = controller;
            MyFragmentManger = manager;

            initialize();
        }

        public View_SettingsGroup(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_SettingsGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_SettingsGroup(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        /// <summary>
        /// UpdateView runs immediately, so settingsgroup must not be null and the layout must
        /// already be bound.
        /// </summary>
        public void SetData(SettingsGroupVO settingsgroup)
        {
            SettingsGroup = settingsgroup;

            UpdateView();
        }

        public void UpdateView()
        {
            Title.Text = SettingsGroup.Title;

            // Clearing first makes UpdateView a full rebuild, so a second call replaces the rows
            // instead of appending another copy.
            SettingsGroupContainer.RemoveAllViews();

            View_SettingsItem_Base newView = null;

            int index = 0;
            foreach (BaseSettingVO item in SettingsGroup.Settings)
            {
                newView = null;

                // TITLE, NOTKNOWN and any other type produce no view and are skipped.
                switch (item.Type)
                {
                    case SettingsTypeEnum.BOOL:
                        newView = new View_SettingsItem_Bool(Context, index, GroupPostion, controller);

                        break;
                    case SettingsTypeEnum.LIST:
                        // showList is passed as the row's callback, so taps on the row are
                        // forwarded to ShowSettingsListDelegateEvent.
                        newView = new View_SettingsItem_List(Context, index, GroupPostion, controller, showList);

                        break;
                    case SettingsTypeEnum.TEXT:
                        newView = new View_SettingsItem_Text(Context, index, GroupPostion, controller);

                        break;
                    case SettingsTypeEnum.RESET_IMAGES:
                        newView = new View_SettingsItem_Action(Context, index, GroupPostion, controller);

                        break;

                    case SettingsTypeEnum.TITLE:
                    case SettingsTypeEnum.NOTKNOWN:
                    default:
                        break;
                }

                if (newView != null)
                {
                    newView.SetData(item);

                    SettingsGroupContainer.AddView(newView);

                    // index counts only rendered rows. For settings [TITLE, BOOL, LIST], the BOOL
                    // row gets 0 and the LIST row gets 1.
                    index++;
                }
            }
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

            Title = FindViewById<TextView>(Resource.Id.settingsgroup_title);
            Content = FindViewById<TextView>(Resource.Id.settingsgroup_content);
            SettingsGroupContainer = FindViewById<LinearLayout>(Resource.Id.settingsgroup_container);
        }

        /// <summary>
        /// Inflating the layout into this view does not run this view's own OnFinishInflate, so it
        /// is called here to bind the child views before any SetData.
        /// </summary>
        private void initialize()
        {
            Inflate(Context, Resource.Layout.cell_settings_group, this);

            OnFinishInflate();
        }


        private void showList(ListSettingVO item)
        {
            // With no subscriber, the null-conditional call does nothing.
            this.ShowSettingsListDelegateEvent?.Invoke(item);
        }
    }



    /// <summary>
    /// Row that shows a setting's title and, when tapped, opens a confirmation dialog whose
    /// positive button runs the setting's Invoke callback. It reuses the cell_settings_item_text
    /// layout.
    /// </summary>
    public class View_SettingsItem_Action : View_SettingsItem_Base
    {
        public View_SettingsItem_Action(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        public TextView Settings_Text { get; set; }
        /// <summary>
        /// Throws InvalidCastException if SetData received any BaseSettingVO subtype other than
        /// TriggerActionSettingVO.
        /// </summary>
        public TriggerActionSettingVO SettingsItem => (TriggerActionSettingVO)SettingsObject;
        /// <summary>
        /// Kept so the negative button handler can hide the dialog it belongs to.
        /// </summary>
        private AlertDialog dialog;

        public View_SettingsItem_Action(Android.Content.Context context, int position, int groupPosition, AppSettingsController controller) : base(context, position, groupPosition, controller)
        {
            initialize();
        }

        public View_SettingsItem_Action(Android.Content.Context context) : base(context)
        {
            initialize();
        }

        public View_SettingsItem_Action(Android.Content.Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_SettingsItem_Action(Android.Content.Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_SettingsItem_Action(Android.Content.Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        public override void SetData(BaseSettingVO settingsObject)
        {
            SettingsObject = settingsObject;

            UpdateView();
        }

        public override void UpdateView()
        {
            Title.Text = SettingsObject.Title;
        }

        protected override void OnFinishInflate()
        {
            Title = FindViewById<TextView>(Resource.Id.settings_item_cell_title);
            Settings_Text = FindViewById<TextView>(Resource.Id.settings_item_cell_value);
            ClickListener = FindViewById<View>(Resource.Id.settings_item_cell_clicklistener);

            // Taps on the dedicated click-listener child open the dialog, not taps on the row as a
            // whole.
            ClickListener.Click += cellClicked;

            Title.SetTypeface(Constants_Android.TYPEFACE_MEDIUM, Android.Graphics.TypefaceStyle.Normal);
            Settings_Text.SetTypeface(Constants_Android.TYPEFACE_MEDIUM, Android.Graphics.TypefaceStyle.Normal);

            base.OnFinishInflate();
        }

        private void cellClicked(object sender, EventArgs e)
        {
            AlertDialog.Builder db = new AlertDialog.Builder(Context);
            // Show returns the displayed dialog, which is stored so cancel can hide it.
            dialog = db.SetMessage("").SetPositiveButton("OK", callActionHandler).SetNegativeButton("Annuleer", cancel).Show();
        }

        private void initialize()
        {
            Inflate(Context, Resource.Layout.cell_settings_item_text, this);

            OnFinishInflate();
        }

        void callActionHandler(object sender, DialogClickEventArgs args)
        {
            // When Invoke is null, the positive button only closes the dialog.
            if (SettingsItem.Invoke != null)
                SettingsItem.Invoke();
        }

        void cancel(object sender, DialogClickEventArgs args)
        {
            dialog.Hide();
        }
    }
}
