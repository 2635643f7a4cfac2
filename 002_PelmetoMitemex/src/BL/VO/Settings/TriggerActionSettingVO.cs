/*
 * Setting that runs an action instead of holding a value: the settings key is always empty, the
 * delegate is kept in Invoke, and the type reported is RESET_IMAGES.
 */
using System;
using Pelmeto.Mitemex.BL.Enum;

namespace Pelmeto.Mitemex.BL.VO.Settings
{
    public class TriggerActionSettingVO : BaseSettingVO
    {
        public TriggerActionSettingVO(string title, bool showConfirmPopup, Action methodToInvoke)
            : base(title, "")
        {
            Invoke = methodToInvoke;
            ShowConfirmPopup = showConfirmPopup;
        }

        bool ShowConfirmPopup { get; set; }

        public Action Invoke { get; set; }

        public override SettingsTypeEnum Type
        {
            get
            {
                return SettingsTypeEnum.RESET_IMAGES;
            }
        }
    }
}
