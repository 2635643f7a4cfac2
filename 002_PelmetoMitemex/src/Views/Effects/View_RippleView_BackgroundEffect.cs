/*
 * A ripple view whose background is a transition drawable played alongside each ripple.
 * Construction sets a 300 ms duration and the default transition background, and each
 * AnimateRipple call runs the base ripple, then starts the background transition and reverses it
 * with the same duration.
 */
using System;
using Android.Animation;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using Mitemex.Droid;

namespace Pelmeto.Mitemex.Views.Effects
{
    /// <summary>
    /// The View_RippleView with the background animation
    /// </summary>
    public class View_RippleView_BackgroundEffect : View_RippleView
    {

        public ObjectAnimator BackgroundAnimator { get; protected set; }

        public int AnimationResource { get; private set; }

        /// <summary>
        /// The JNI constructor skips initialize, keeping the base duration and no transition
        /// background.
        /// </summary>
        public View_RippleView_BackgroundEffect(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

        /// <summary>
		/// constructor from code
		/// </summary>
		/// <param name="context">the context</param>
        public View_RippleView_BackgroundEffect(Context context) : base(context)
		{
			this.initialize();
        }

        /// <summary>
		/// contructor from xml design
		/// </summary>
		/// <param name="context">the context</param>
		/// <param name="attrs">the attributeset</param>
        public View_RippleView_BackgroundEffect(Context context, IAttributeSet attrs) : base(context, attrs)
        {
			this.initialize();
        }

        /// <summary>
		/// contructor from xml design
		/// </summary>
		/// <param name="context">the context</param>
		/// <param name="attrs">the attributeset</param>
        /// <param name="defStyle">the style</param>
        public View_RippleView_BackgroundEffect(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
        {
			this.initialize();
        }
        /// <summary>
        /// Changes only the background; AnimationResource keeps its old value, unlike
        /// SetBackgroundAnimation.
        /// </summary>
        public void SetAnimationResource(int resource)
        {
            this.SetBackgroundResource(resource);
        }
        public void SetBackgroundAnimation(int animationResource)
        {
            this.AnimationResource = animationResource;
            this.SetBackgroundResource(this.AnimationResource);
        }

		public override void AnimateRipple(MotionEvent ev)
		{
            base.AnimateRipple(ev);
			// Runs even when the base ignores the tap because a ripple is already running or the
			// view is disabled.
			this.animateBackground();
		}

		public override void AnimateRipple(float x, float y)
		{
            base.AnimateRipple(x, y);
			this.animateBackground();
		}

		private void initialize()
		{
            // Runs after the base constructor's Init, so this 300 replaces any rv_rippleDuration
            // attribute read there.
            this.duration = 300;
            this.AnimationResource = Resource.Animation.rv_ripple_effectbackground;
            this.SetBackgroundResource(this.AnimationResource);
		}

		private void animateBackground()
		{
            // The cast expects the background set through AnimationResource or the setters to be a
            // TransitionDrawable.
            var background = (TransitionDrawable)Background;
            background.StartTransition(this.duration);
            background.ReverseTransition(this.duration);
		}
    }
}
