/*
 * Callback reporting, as a boolean flag, whether an image load succeeded.
 */
namespace LordeTo.Base.Droid
{
    public interface IMyImageCallBackListener
    {
        void SuccesfullLoadedImage(bool loaded);
    }
}
