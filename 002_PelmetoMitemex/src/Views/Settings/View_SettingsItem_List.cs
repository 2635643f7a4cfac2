/*
 * Shows one list setting's title and selected value, and passes the setting to ShowListAction when
 * any part of the row is tapped. View_SettingsGroup supplies that action, so the tap reaches the
 * group's ShowSettingsListDelegateEvent.
 */
using System;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.Settings;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Views.Settings
{
    public class View_SettingsItem_List : View_SettingsItem_Base, View.IOnClickListener
    {
        /// <summary>
        /// Throws InvalidCastException if SetData received a setting that is not a ListSettingVO.
        /// </summary>
        public ListSettingVO SettingsItem => (ListSettingVO)SettingsObject;

        public Action<ListSettingVO> ShowListAction { get; set; }
        public TextView CellValueTextView { get; set; }

        public View_SettingsItem_List(Android.Content.Context context, int position, int groupPosition, AppSettingsController controller, Action<ListSettingVO> showList) : base(context, position, groupPosition, controller)
        {
            ShowListAction = showList;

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
            CellValueTextView.Text = SettingsItem.SelectedValue;
        }

        protected override void OnFinishInflate()
        {
            Title = FindViewById<TextView>(Resource.Id.settings_item_cell_title);
            CellValueTextView = FindViewById<TextView>(Resource.Id.settings_item_cell_value);

            // The row and both text views share this listener, so a tap on the title, the value or
            // the row background ends in OnClick.
            this.SetOnClickListener(this);
            Title.SetOnClickListener(this);
            CellValueTextView.SetOnClickListener(this);

            Title.SetTypeface(Constants_Android.TYPEFACE_MEDIUM, Android.Graphics.TypefaceStyle.Normal);
            CellValueTextView.SetTypeface(Constants_Android.TYPEFACE_MEDIUM, Android.Graphics.TypefaceStyle.Normal);

            base.OnFinishInflate();
        }

        private void initialize()
        {
            Inflate(Context, Resource.Layout.cell_settings_list, this);

            OnFinishInflate();
        }

        public void OnClick(View v)
        {
            // ShowListAction is called without a null check. The only constructor sets it from its
            // showList argument.
            ShowListAction(SettingsItem);
        }
    }
}
