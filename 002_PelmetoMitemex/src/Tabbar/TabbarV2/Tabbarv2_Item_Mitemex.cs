/*
 * Concrete tab item that adds no behaviour: its overrides only call the base, so it finds the same
 * text views, sets the same fonts and forwards clicks exactly as Tabbarv2_Item_Base does.
 */
using System;
using Pelmeto.Mitemex.TextViews;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Pelmeto.Utils;
using Android.Graphics;
using Android.Widget;
using Android.Views;

namespace Pelmeto.Mitemex.Tabbar.TabbarV2
{
    public class Tabbarv2_Item_Mitemex : Tabbarv2_Item_Base
    {
        public Tabbarv2_Item_Mitemex(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Tabbarv2_Item_Mitemex(Context context) : base(context)
        {
            Initialize();
        }

        public Tabbarv2_Item_Mitemex(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public override void UpdateView()
        {
            base.UpdateView();
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
        }
    }
}
