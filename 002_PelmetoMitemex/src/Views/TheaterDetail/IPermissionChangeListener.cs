/*
 * Callback that forwards a permission request result: its request code, the permission names and
 * their grant results.
 */
using Android.Content.PM;

namespace Pelmeto.Mitemex.Views.TheaterDetail
{
    public interface IPermissionChangeListener
    {
        void PermissionChanged(int requestCode, string[] permissions, Permission[] grantResults);
    }
}
