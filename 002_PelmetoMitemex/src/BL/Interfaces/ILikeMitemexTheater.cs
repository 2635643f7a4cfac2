/*
 * Callback for a tap that likes a theater.
 */
using Pelmeto.Mitemex.BL.VO.Theater;

namespace Pelmeto.Mitemex.BL.Interfaces
{
    public interface ILikeMitemexTheater
    {
        void TapLikeMitemexTheater(TheaterVO theater);
    }
}
