/*
 * Named group of settings: the id becomes ParentId, and Settings starts as an empty list whose
 * reference can't be replaced from outside, so callers add entries.
 */
using System.Collections.Generic;

namespace Pelmeto.Mitemex.BL.VO.Settings
{
    public class SettingsGroupVO
    {
        public SettingsGroupVO(string title, int id)
        {
            Title = title;
            ParentId = id;
            Settings = new List<BaseSettingVO>();
        }

        public int ParentId { get; set; }

        public string Title { get; private set; }

        public ICollection<BaseSettingVO> Settings { get; private set; }
    }
}
