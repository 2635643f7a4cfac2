/*
 * Base row view for a settings list. It records the item and group position and the settings
 * controller. SetData stores a setting object and then calls the virtual UpdateView, which does
 * nothing here, so subclasses redraw themselves from SettingsObject. Title and ClickListener are
 * plain slots that nothing in this class fills.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.Settings;

namespace Pelmeto.Mitemex.Views.Settings
{
    public class View_SettingsItem_Base : RelativeLayout
    {
        public AppSettingsController Controller { get; set; }
        public BaseSettingVO SettingsObject { get; set; }

        public TextView Title { get; set; }
        public View ClickListener { get; set; }

        public int GroupPosition { get; set; }
        public int ItemPosition { get; set; }

        /// <summary>
        /// The runtime uses this constructor when it wraps an existing Java object; it skips
        /// initialize and leaves both positions at zero and Controller null.
        /// </summary>
        public View_SettingsItem_Base(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_SettingsItem_Base(Context context) : base(context)
        {
            initialize();
        }

        /// <summary>
        /// Positions and controller are assigned before initialize, so initialize can already read
        /// them.
        /// </summary>
        public View_SettingsItem_Base(Context context, int position, int groupPosition, AppSettingsController controller) : base(context)
        {
            ItemPosition = position;
            GroupPosition = groupPosition;
            Controller = controller;
            initialize();
        }

        public View_SettingsItem_Base(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_SettingsItem_Base(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_SettingsItem_Base(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        /// <summary>
        /// SettingsObject is assigned first because UpdateView overrides read it.
        /// </summary>
        public virtual void SetData(BaseSettingVO settingsObject)
        {
            SettingsObject = settingsObject;
            UpdateView();
        }

        public virtual void UpdateView()
        {
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
        }

        private void initialize()
        {
        }
    }
}
