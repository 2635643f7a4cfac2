/*
 * Forwards the end of an Android animator animation to an IAnimationListener, calling its
 * OnAnimationEnded before the base adapter's own end handling; other animator callbacks keep the
 * adapter's behaviour.
 */
using Android.Animation;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Android.App;

namespace Pelmeto.Mitemex.Views
{
	public class Animation_Listener : AnimatorListenerAdapter
	{
		public IAnimationListener AnimationListener { get; set; }

		public Animation_Listener(IAnimationListener animationListener)
		{
			AnimationListener = animationListener;
		}

		public override void OnAnimationEnd(Animator animation)
		{
			AnimationListener.OnAnimationEnded();
			base.OnAnimationEnd(animation);
		}
	}
}
