/*
 * Turns an alert JSON payload into BaseAlertVO objects. FormatAlert deserializes into the nested
 * RawAlertObject and wraps each AlertSO in a BaseAlertVO. Any exception, including a null body or
 * a null Alerts list, goes to SendException, and the alerts gathered so far are returned.
 */
using System;
using System.Collections.Generic;
using Pelmeto.Mitemex.BL.SO;
using Pelmeto.Mitemex.BL.VO.Alert;
using Newtonsoft.Json;

namespace Pelmeto.Mitemex.BL.Factory
{
    public static class AlertFactory
    {
        public static IEnumerable<BaseAlertVO> FormatAlert(string json)
        {
            List<BaseAlertVO> result = new List<BaseAlertVO>();

            try
            {
                var demoVenues = JsonConvert.DeserializeObject<RawAlertObject>(json);
                foreach (var obj in demoVenues.Alerts)
                {
                    result.Add(new BaseAlertVO(obj));
                }
            }
            catch (Exception ex)
            {
                ex.SendException();
            }
            return result;
        }

        #region Support Classes

        internal class RawAlertObject
        {
            public int timestamp { get; set; }
            public IEnumerable<AlertSO> Alerts { get; set; }
        }

        #endregion Support Classes
    }
}
