/*
 * Shows a text setting as a read-only pair of title and value, with no input handler attached
 * here. SetData stores the setting and UpdateView copies Title and TextValue into the labels.
 * Every constructor except the runtime-wrapping one inflates cell_settings_item_text and binds the
 * children by calling OnFinishInflate directly.
 */
using System;

using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.Settings;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Views.Settings
{
    public class View_SettingsItem_Text : View_SettingsItem_Base
    {
        /// <summary>
        /// Runtime wrapping constructor. It does not inflate or bind, so Title and Settings_Text
        /// stay unset.
        /// </summary>
        public View_SettingsItem_Text(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public TextView Settings_Text { get; set; }
        /// <summary>
        /// Throws InvalidCastException when SetData received a setting that is not a TextSettingVO.
        /// </summary>
        public TextSettingVO SettingsItem => (TextSettingVO)SettingsObject;

        public View_SettingsItem_Text(Android.Content.Context context, int position, int groupPosition, AppSettingsController controller) : base(context, position, groupPosition, controller)
        {
            initialize();
        }

        public View_SettingsItem_Text(Android.Content.Context context) : base(context)
        {
            initialize();
        }

        public View_SettingsItem_Text(Android.Content.Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_SettingsItem_Text(Android.Content.Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_SettingsItem_Text(Android.Content.Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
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
            // UpdateView needs SetData to have run first, since both lines read the stored
            // setting.
            Settings_Text.Text = SettingsItem.TextValue;
        }

        protected override void OnFinishInflate()
        {
            Title = FindViewById<TextView>(Resource.Id.settings_item_cell_title);
            Settings_Text = FindViewById<TextView>(Resource.Id.settings_item_text_cell_value);
            ClickListener = FindViewById<View>(Resource.Id.settings_item_cell_clicklistener);

            Title.SetTypeface(Constants_Android.TYPEFACE_MEDIUM, Android.Graphics.TypefaceStyle.Normal);
            Settings_Text.SetTypeface(Constants_Android.TYPEFACE_MEDIUM, Android.Graphics.TypefaceStyle.Normal);

            base.OnFinishInflate();
        }

        private void initialize()
        {
            // The inflate call does not run this view's own OnFinishInflate, hence the explicit
            // call that binds the labels.
            Inflate(Context, Resource.Layout.cell_settings_item_text, this);

            OnFinishInflate();
        }
    }
}
