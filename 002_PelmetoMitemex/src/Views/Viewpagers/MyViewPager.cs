/*
 * A ViewPager subclass whose three constructors only pass their arguments to the base class,
 * adding no behavior of its own.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;

namespace Pelmeto.Mitemex.Views.Viewpagers
{
	public class MyViewPager : ViewPager
	{
		public MyViewPager(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
		public MyViewPager(Context context) : base(context)
		{
		}
		public MyViewPager(Context context, IAttributeSet attrs) : base(context, attrs)
		{
		} 
	}
}
