/*
 * Concrete toolbar that adds nothing to View_Toolbar_Base. Its constructors pass their arguments
 * to the base and then call an empty initialize, so it keeps the base's show and hide animations.
 */
using System;
using Android.Content;
using Android.Support.V7.Widget;
using Android.Util;
using Android.Widget;

namespace Pelmeto.Mitemex.Views.CustomToolbar
{
	public class View_Toolbar_CustomToolbar : View_Toolbar_Base
	{
		public View_Toolbar_CustomToolbar(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer){}

		public View_Toolbar_CustomToolbar (Context context) : base (context)
		{ 
			initialize ();
		}

		public View_Toolbar_CustomToolbar (Context context, IAttributeSet attrs) : base(context, attrs)
		{
			initialize ();
		}

		public View_Toolbar_CustomToolbar (Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			initialize ();
		}

		private void initialize ()
		{
		}

	}
}
