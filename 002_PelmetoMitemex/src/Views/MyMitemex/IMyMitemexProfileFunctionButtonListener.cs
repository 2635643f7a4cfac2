namespace Pelmeto.Mitemex.Views.MyMitemex
{
    public interface IMyMitemexProfileFunctionButtonListener
    {
        /// <summary>
        /// Called when a function button was selected
        /// </summary>
        /// <param name="index">0 = Terms, 1 = My profile</param>
        void FunctionButtonClicked(int index);
    }
}
