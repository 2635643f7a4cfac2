using Android.Animation;
using Android.Content;
using Android.Views;
using Android.Views.Animations;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics.Contracts;


namespace Pelmeto.Mitemex.CustomControls
{
    [SuppressMessage("ReSharper", "StaticMemberInGenericType")]
    public static class Animator_View
    {

        /// <summary>
        /// From my experience, if you wanted to do a very quick fadeout for example,
        /// from visible to gone, you would have to set the tos alpha 0.3 or something
        /// on a really low duration and then set the actual gone to a visibility gone.
        /// </summary>
        /// <param name="view"></param>
        /// <param name="duration"></param>
        /// <param name="toAlpha"></param>
        public static void FadeOut(View view, int duration, float toAlpha = 0)
        {
            // Visibility is left unchanged, so a view faded to 0 still takes its layout space.
            view.Animate()
                    .SetDuration(duration)
                    .SetInterpolator(new LinearInterpolator())
                    .Alpha(toAlpha)
                    .Start();
        }


        public static void FadeIn(View view, int duration, float toAlpha = 1)
        {
            // Starting from 0 makes every fade begin fully transparent, even when the view was
            // already partly visible.
            view.Alpha = 0;
            view.Visibility = ViewStates.Visible;
            view.Animate()
                    .SetDuration(duration)
                    .SetInterpolator(new LinearInterpolator())
                    .Alpha(toAlpha)
                    .Start();
        }

        public static void ScaleOut(View view, Context activity)
        {
            var animation = AnimationUtils.LoadAnimation(activity, Resource.Animation.Scale_Down);
            // Keeps the final scale after the animation ends instead of snapping back.
            animation.FillAfter = true;
            animation.FillEnabled = true;
            view.StartAnimation(animation);
            view.Visibility = ViewStates.Gone;
        }

        public static void ScaleIn(View view, Context activity)
        {
            // Made visible before starting, otherwise the animation would not be drawn.
            view.Visibility = ViewStates.Visible;
            var animation = AnimationUtils.LoadAnimation(activity, Resource.Animation.Scale_Up);
            animation.FillAfter = true;
            animation.FillEnabled = true;
            view.StartAnimation(animation);
        }
    }
}
