/*
 * List setting: the constructor sets only title and key, so SettingsItems and SelectedValue start
 * null until assigned. Its Type is always LIST.
 */
using System;
using Pelmeto.Mitemex.BL.Enum;
using System.Collections.Generic;

namespace Pelmeto.Mitemex.BL.VO.Settings
{
    public class ListSettingVO : BaseSettingVO
    {
        public ListSettingVO(string title, string key) : base(title, key)
        {

        }

        public IEnumerable<string> SettingsItems { get; set; }

        public override SettingsTypeEnum Type
        {
            get
            {
                return SettingsTypeEnum.LIST;
            }
        }

        public string SelectedValue { get; set; }
    }
}
