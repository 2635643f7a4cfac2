// Stand-in for Refractored.Controls.CircleImageView (Refractored.Controls): the app names the namespace and creates no circle image view.
using System;

namespace Refractored.Controls
{
    using Android.Content;
    using Android.Util;

    /// <summary>An image view drawn as a circle; a plain ImageView here.</summary>
    public class CircleImageView : Android.Widget.ImageView
    {
        public CircleImageView(Context context) : base(context) { }
        public CircleImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
}
