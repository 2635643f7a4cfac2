/*
 * Parameterless callback contract whose single method is named Further.
 */
namespace Pelmeto.Mitemex.Views.Login
{
    public interface IFurtherListener
    {
        void Further();
    }
}
