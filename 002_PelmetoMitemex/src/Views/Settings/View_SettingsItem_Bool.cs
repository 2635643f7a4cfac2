/*
 * Shows one boolean setting as a title plus a toggle and writes user changes straight to the
 * controller. SetData stores the setting and UpdateView copies BoolValue into the toggle. A tap on
 * the toggle calls Controller.ChangeBoolSetting with the toggle's new checked state.
 */
namespace Pelmeto.Mitemex.Views.Settings
{
    using Android.Runtime;

    using Android.Util;
    using Android.Views;
    using Android.Widget;
    using BL.Controllers;
    using BL.VO.Settings;
    using System;
    using Pelmeto.Utils;

    public class View_SettingsItem_Bool : View_SettingsItem_Base
    {
        public View_SettingsItem_Bool(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        public ToggleButton Settings_Toggle { get; set; }
        /// <summary>
        /// Throws InvalidCastException if the stored setting is not a BoolSettingVO.
        /// </summary>
        public BoolSettingVO SettingsItem => (BoolSettingVO)SettingsObject;

        public View_SettingsItem_Bool(Android.Content.Context context) : base(context)
        {
            initialize();
        }

        public View_SettingsItem_Bool(Android.Content.Context context, int position, int groupPosition, AppSettingsController controller) : base(context, position, groupPosition, controller)
        {
            initialize();
        }

        public View_SettingsItem_Bool(Android.Content.Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_SettingsItem_Bool(Android.Content.Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_SettingsItem_Bool(Android.Content.Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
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
            // Setting Checked in code does not raise Click, so refreshing the view does not send
            // the value back to the controller.
            Settings_Toggle.Checked = SettingsItem.BoolValue;
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

            Title = FindViewById<TextView>(Resource.Id.settings_item_cell_title);
            Settings_Toggle = FindViewById<ToggleButton>(Resource.Id.settings_item_cell_toggle);
            ClickListener = FindViewById<View>(Resource.Id.settings_item_cell_clicklistener);

            Title.SetTypeface(Constants_Android.TYPEFACE_MEDIUM, Android.Graphics.TypefaceStyle.Normal);

            // Click fires after the toggle has flipped, so the handler reads the new state.
            Settings_Toggle.Click += settingsToggleClickedHandler;
        }

        private void initialize()
        {
            // Inflates cell_settings_item_bool into this view, then binds its children by calling
            // OnFinishInflate, which the inflate call does not run for this view.
            Inflate(Context, Resource.Layout.cell_settings_item_bool, this);

            OnFinishInflate();
        }

        private void settingsToggleClickedHandler(object sender, EventArgs e)
        {
            Controller.ChangeBoolSetting(SettingsItem, Settings_Toggle.Checked);
        }
    }
}
