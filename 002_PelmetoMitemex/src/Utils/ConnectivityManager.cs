/*
 * Answers whether the phone has a connected active network, and lets listeners learn when one
 * check's answer differs from the previous check's.
 */
using System;
using Android.App;
using Android.Content;

namespace Pelmeto.Mitemex.Utils
{
    /// <summary>
    /// Whether the phone is online. Each check that sees the status change raises
    /// InternetStatusChanged.
    /// </summary>
    public class ConnectivityManager
    {
        public static ConnectivityManager Instance { get; } = new ConnectivityManager();

        public event Action<bool> InternetStatusChanged;

        bool? _lastStatus;

        public static bool HasWebConnection
        {
            get
            {
                // A missing system service or no active network counts as offline.
                var manager = (Android.Net.ConnectivityManager)Application.Context.GetSystemService(Context.ConnectivityService);
                bool connected = manager?.ActiveNetworkInfo != null && manager.ActiveNetworkInfo.IsConnected;
                // The first check only records the answer, so no event fires until there is an
                // earlier value to compare with.
                bool changed = Instance._lastStatus.HasValue && Instance._lastStatus.Value != connected;
                Instance._lastStatus = connected;
                if (changed)
                    Instance.InternetStatusChanged?.Invoke(connected);
                return connected;
            }
        }
    }
}
