/*
 * Boolean setting: stores the initial value passed in, which stays writable afterwards, and always
 * reports SettingsTypeEnum.BOOL as its type.
 */
using System;
using Pelmeto.Mitemex.BL.Enum;

namespace Pelmeto.Mitemex.BL.VO.Settings
{
    public class BoolSettingVO : BaseSettingVO
    {
        public BoolSettingVO(string title, string settingsKey, bool val) : base(title, settingsKey)
        {
            BoolValue = val;
        }

        public bool BoolValue { get; set; }

        public override SettingsTypeEnum Type
        {
            get
            {
                return SettingsTypeEnum.BOOL;
            }
        }
    }
}
