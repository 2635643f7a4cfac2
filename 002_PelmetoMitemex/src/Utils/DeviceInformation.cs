using Android.App;
using Android.Content;
using Android.Provider;
using Android.Webkit;
using Pelmeto.BL.Interfaces;
using Pelmeto.Mitemex.BL.Controllers;

namespace Pelmeto.Mitemex.Utils
{
    public class DeviceInformation : IDeviceInformation
    {
        public string AccountStoreName => Application.Context.PackageName;

        public string Version()
        {
            return Application.Context.PackageManager.GetPackageInfo(Application.Context.PackageName, 0).VersionName;
        }

        public string PhoneId()
        {
            return Settings.Secure.GetString(Application.Context.ContentResolver, Settings.Secure.AndroidId);
        }

        /// <summary>
        /// Opens the store page of the app with that id, or of this app when it is empty.
        /// </summary>
        public void GoToAppInAppstore(string appId)
        {
            if (string.IsNullOrEmpty(appId))
                appId = Application.Context.PackageName;
            var intent = new Intent(Intent.ActionView, Android.Net.Uri.Parse("market://details?id=" + appId));
            intent.AddFlags(ActivityFlags.NewTask);
            Application.Context.StartActivity(intent);
        }

        /// <summary>
        /// Expires the cookie with that name in the web views' cookie store.
        /// </summary>
        public void RemoveLocalStoredCookie(string key, string value)
        {
            CookieManager.Instance.SetCookie(AppController.Instance.BaseCookieUrl, key + "=; Max-Age=0");
        }
    }
}
