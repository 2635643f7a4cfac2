/*
 * Text setting: keeps the initial text passed in, which stays writable afterwards, and always
 * reports SettingsTypeEnum.TEXT as its type.
 */
using System;
using Pelmeto.Mitemex.BL.Enum;

namespace Pelmeto.Mitemex.BL.VO.Settings
{
    public class TextSettingVO : BaseSettingVO
    {
        public TextSettingVO(string title, string settingsKey, string val) : base(title, settingsKey)
        {
            TextValue = val;
        }

        public string TextValue { get; set; }

        public override SettingsTypeEnum Type
        {
            get
            {
                return SettingsTypeEnum.TEXT;
            }
        }
    }
}
