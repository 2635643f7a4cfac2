/*
 * Overlay callbacks: one for closing the overlay, one for an OK click.
 */
namespace Pelmeto.Mitemex.Views.Overlay
{
    public interface IOverlayClickListener
    {
        void CloseOverlay();
        void OkClicked();
    }
}
