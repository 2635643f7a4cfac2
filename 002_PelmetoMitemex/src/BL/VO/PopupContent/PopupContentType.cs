/*
 * Kinds of popup content, implicitly numbered 0 to 7 from Login to OpenX.
 */
namespace Pelmeto.Mitemex.BL.VO.PopupContent
{
    public enum PopupContentType
    {
        Login,
        Message,
        Rating,
        Like,
        Banner,
        UpsellTicketPopup,
        AlternativeTheaterTicketPopup,
        OpenX
    }
}
