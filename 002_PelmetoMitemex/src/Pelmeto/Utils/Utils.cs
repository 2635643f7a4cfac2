using System;
using Android.Content.Res;
using Android.Graphics;
using Environment = Android.OS.Environment;

namespace Pelmeto.Utils
{
    // Android `using`.
    using Android.Content;
    using Android.Util;
    using System;

    public static class Utils
    {
		/// <summary>
		/// Gets the height of the toolbar.
		/// </summary>
		/// <returns>The toolbar height.</returns>
		/// <param name="context">Context.</param>
        public static int GetToolbarHeight(Context context)
        {
            // Reads actionBarSize from the current theme, so the result follows the theme in use.
            TypedArray styledAttributes = context.Theme.ObtainStyledAttributes(new int[] { global::Mitemex.Droid.Resource.Attribute.actionBarSize }); 
	        // Gives 0 if the attribute is not set. The pixel size is cut to an int, not rounded.
	        int toolbarHeight = (int)styledAttributes.GetDimension(0, 0f);
	        // Recycle hands the array back for reuse, so it must come after the value is read.
	        styledAttributes.Recycle();
	        return toolbarHeight;
        }
    }
}
