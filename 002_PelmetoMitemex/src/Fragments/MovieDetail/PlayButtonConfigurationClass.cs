using Android.Views;
using Android.Widget;
using static Pelmeto.Utils.Constants_Android;


namespace Pelmeto.Mitemex.Fragments.MovieDetail
{
    /** This class is responsible for positioning the playbutton */
    public class PlayButtonConfigurationClass : IPlayButtonConfiguration
    {
        /** UI: BL / TL */
        public int MaxTopmargin{get; set; }
        /** UI: TOP */
        public int MaxHeight{get; set; }
        /** UI: BOTTOM */
        public int InitialPlayButtonHeight{get; set; }

        public PlayButtonConfigurationClass(
            int viewHeight,
            int playbuttonHeight,
            int headerContainerHeight)
        {
            // The space left on screen under the header. For example, 1920 - 400 gives 1520.
            int containerHeight = SCREEN_HEIGHT - headerContainerHeight;

            // The top margin that keeps a button of playbuttonHeight inside that space.
            MaxTopmargin = containerHeight - playbuttonHeight;
            InitialPlayButtonHeight = playbuttonHeight;
            MaxHeight = viewHeight - headerContainerHeight;
        }

        public void UpdateViews(RelativeLayout layoutContainer, LinearLayout headerContainer)
        {
            // This cast requires the container's parent to be a LinearLayout.
            LinearLayout.LayoutParams paramsContainer = (LinearLayout.LayoutParams)layoutContainer.LayoutParameters;
            // The height field is changed and the params are set back to request a layout.
            paramsContainer.Height = SCREEN_HEIGHT - headerContainer.Height;
            layoutContainer.LayoutParameters = paramsContainer;
       }
    }
}
