/*
 * Tab strip subclass of the refractored PagerSlidingTabStrip. Its three constructors pass their
 * arguments straight to the base, and its background-colour override only delegates, so it behaves
 * exactly like the base strip.
 */
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Widget;
using Android.Views;
using Android.OS;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Pelmeto.Mitemex.Views.CustomToolbar
{
	public class View_Navigationbar_Subbages : com.refractored.PagerSlidingTabStrip
	{
		public View_Navigationbar_Subbages (Context context) : base (context)
		{ 
		}

		public View_Navigationbar_Subbages (Context context, IAttributeSet attrs) : base(context, attrs)
		{
		}

		public View_Navigationbar_Subbages (Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
		}

		public override void SetBackgroundColor (Color color)
		{
			base.SetBackgroundColor (color);
		}
	}
}
