/*
 * Overlay contract: content arrives through SetData, alongside a settable popup content object and
 * click listener.
 */
using Pelmeto.Mitemex.BL.VO.PopupContent;

namespace Pelmeto.Mitemex.Views.Overlay
{
    public interface IOverlayDataholder
    {
        void SetData(BasePopupContentVO contentVO);
        IOverlayClickListener OverlayListener { get; set; }
        BasePopupContentVO PopupObject { get; set; }
    }
}
