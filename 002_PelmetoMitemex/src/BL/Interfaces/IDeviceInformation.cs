/*
 * Device services: account store name, app version, phone id, opening an app's store page and
 * removing a stored cookie.
 */
namespace Pelmeto.BL.Interfaces
{
    public interface IDeviceInformation
    {
        string AccountStoreName { get; }
        string Version();
        string PhoneId();
        void GoToAppInAppstore(string appId);
        void RemoveLocalStoredCookie(string key, string value);
    }
}
