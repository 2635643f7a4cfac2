/*
 * Abstract setting entry: title and key are set once by the constructor, and each subclass reports
 * a SettingsTypeEnum telling consumers which concrete type to read.
 */
using System;
using Pelmeto.Mitemex.BL.Enum;

namespace Pelmeto.Mitemex.BL.VO.Settings
{
    public abstract class BaseSettingVO
    {
        public virtual string Title { get; private set; }

        public virtual string SettingsKey { get; private set; }

        public abstract SettingsTypeEnum Type { get; }

        public BaseSettingVO(string title, string settingsKey)
        {
            Title = title;
            SettingsKey = settingsKey;
        }
    }
}
