/*
 * Applies a chosen Typeface to spanned text during both drawing and measuring, and simulates bold
 * or italic when the paint's previous style asked for one that the new typeface lacks.
 */
using Android.Text.Style;
using Android.Graphics;
using Android.Text;
namespace Pelmeto.Mitemex.CustomControls
{
	public class CustomTypeFaceSpan : TypefaceSpan
	{
		Typeface newType;

		public CustomTypeFaceSpan(string family, Typeface type) : base(family)
		{
			this.newType = type;
		}

		public override void UpdateDrawState(TextPaint ds)
		{
			applyCustomTypeFace(ds, newType);
		}

		public override void UpdateMeasureState(TextPaint paint)
		{
			applyCustomTypeFace(paint, newType);
		}

		void applyCustomTypeFace(Paint paint, Typeface tf)
		{
			var oldStyle = paint.Typeface != null ? paint.Typeface.Style.GetHashCode() : 0;
			// These are the style bits the old typeface had and the new one lacks. For example, an
			// old Bold style with a Normal typeface leaves Bold, so the bold is simulated with
			// FakeBoldText.
			int fake = oldStyle & ~tf.Style.GetHashCode();
			if ((fake & TypefaceStyle.Bold.GetHashCode()) == TypefaceStyle.Bold.GetHashCode())
			{
				paint.FakeBoldText = true;
			}
			if ((fake & TypefaceStyle.Italic.GetHashCode()) == TypefaceStyle.Italic.GetHashCode())
			{
				// A negative horizontal skew slants the glyphs to the right, which stands in for
				// an italic face the typeface does not have.
				paint.TextSkewX = -0.25f;
			}
			paint.SetTypeface(tf);
		}
	}
}
