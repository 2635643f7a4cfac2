/*
 * Holds play-button sizing values (maximum top margin, maximum height and initial height) and an
 * UpdateViews call that takes the container and header layouts.
 */
using Android.Widget;

namespace Pelmeto.Mitemex.Fragments.MovieDetail
{
    public interface IPlayButtonConfiguration
    {
        int MaxTopmargin { get; set; }
        int MaxHeight { get; set; }
        int InitialPlayButtonHeight { get; set; }

        void UpdateViews(RelativeLayout layoutContainer, LinearLayout headerContainer);
    }
}
