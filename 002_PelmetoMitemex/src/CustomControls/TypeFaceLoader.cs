/*
 * Loads font files from the app's assets as Typeface objects. Get creates each named font once and
 * returns the cached instance after that. OverrideFont uses Java reflection to replace a static
 * Typeface field with a font loaded from assets, and logs any failure.
 */
using System;
using System.Collections.Generic;

using Android.Content;
using Android.Graphics;

using Java.Lang;
using Java.Lang.Reflect;

using Exception = System.Exception;

namespace Pelmeto.Mitemex.CustomControls
{
    public static class TypeFaceLoader
    {
        /// <summary>
        /// Maps an asset path to its Typeface. An entry is added on the first request for a name
        /// and is never removed.
        /// </summary>
        readonly static IDictionary<string, Typeface> cache = new Dictionary<string, Typeface>();

        /// <summary>
        /// Only a name that is not yet cached reads the asset; every later call with the same name
        /// returns the stored object.
        /// </summary>
        public static Typeface Get(Context c, string name)
        {
            if (!cache.ContainsKey(name))
            {
                var t = Typeface.CreateFromAsset(c.Assets, name);
                cache.Add(name, t);
            }
            return cache[name];
        }
        public static void OverrideFont(Context context, string defaultFontNameToOverride, string customFontFileNameInAssets)
        {
            try
            {
                var customFontTypeface = Typeface.CreateFromAsset(
                        context.Assets, customFontFileNameInAssets);

                // Looks up a field declared on Typeface by the given name. Making it accessible
                // lets a non-public field be written, and passing null as the target to Set writes
                // a static field.
                Java.Lang.Reflect.Field defaultFontTypefaceField = Class.FromType(typeof(Typeface)).GetDeclaredField(
                        defaultFontNameToOverride);
                defaultFontTypefaceField.Accessible = true;
                defaultFontTypefaceField.Set(null, customFontTypeface);
            }
            catch (Exception e)
            {
                // Reflection or asset errors are reported and logged rather than rethrown, so the
                // caller carries on with the fonts it already had.
                BzLogging.SendException(e, "");

                BzLogging.Log("Can not set custom font " + customFontFileNameInAssets
                        + " instead of " + defaultFontNameToOverride, "DEBUG", false, false);
            }
        }
    }
}
