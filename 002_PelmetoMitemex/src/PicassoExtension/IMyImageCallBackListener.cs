namespace Pelmeto.Mitemex.PicassoExtension
{
    public interface IMyImageCallBackListener
    {
        /// <summary>
        /// Callback that gets called when a image is loaded or not loaded.
        /// </summary>
        /// <param name="loaded">If set to <c>true</c> is an image load correctly.</param>
        void SuccesfullLoadedImage(bool loaded);
    }
}
