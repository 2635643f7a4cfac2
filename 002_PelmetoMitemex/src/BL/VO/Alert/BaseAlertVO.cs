/*
 * Wraps an alert as a view object: the constructor copies five fields from the AlertSO, storing
 * Tid as TheaterId and Aid as Alertid, and the type tag is fixed.
 */
using System;
using Pelmeto.Mitemex.BL.SO;

namespace Pelmeto.Mitemex.BL.VO.Alert
{
    public sealed class BaseAlertVO
    {
        public enum CollectionType
        {
            BASE
        }

        public CollectionType Type
        {
            get
            {
                // BASE is the enum's only member, so every instance reports it.
                return CollectionType.BASE;
            }
        }

        public BaseAlertVO(AlertSO alert)
        {
            Content = alert.Content;
            TheaterId = alert.Tid;
            Alertid = alert.Aid;
            Emergency = alert.Emergency;
            Title = alert.Title;
        }

        public string Content { get; set; }
        public string TheaterId { get; set; }
        public long Alertid { get; set; }
        public long Emergency { get; set; }
        public string Title { get; set; }
    }
}
