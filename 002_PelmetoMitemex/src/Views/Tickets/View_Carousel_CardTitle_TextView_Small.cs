/*
 * Card title text view whose three size getters ignore the resource values and return fixed dip
 * sizes chosen by Constants_Android.IsTablet: 12, 12 and 14 on phones, and 16, 16 and 18 on
 * tablets. The base SetData calls these overrides, so only the sizes change.
 */
using System;
using Android.Content;
using Android.Runtime;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Views.Tickets
{
    public class View_Carousel_CardTitle_TextView_Small : View_Carousel_CardTitle_TextView
    {
        public override int FONTSIZE_SMALL { get { return Constants_Android.IsTablet ? 16 : 12; } }
        public override int FONTSIZE_MEDIUM { get { return Constants_Android.IsTablet ? 16 : 12; } }
        public override int FONTSIZE_LARGE { get { return Constants_Android.IsTablet ? 18 : 14; } }

        /// <summary>
        /// The constructors add nothing. The base constructors still run initialize, which loads
        /// resource sizes that these getters never read.
        /// </summary>
        public View_Carousel_CardTitle_TextView_Small(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_Carousel_CardTitle_TextView_Small(Context context) : base(context)
        {
        }

        public View_Carousel_CardTitle_TextView_Small(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
        {
        }

        public View_Carousel_CardTitle_TextView_Small(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public View_Carousel_CardTitle_TextView_Small(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }
    }
}
