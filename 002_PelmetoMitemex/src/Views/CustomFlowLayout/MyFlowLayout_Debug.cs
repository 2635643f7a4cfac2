/*
 * Reads the flow layout's spacing, orientation and debug flag from XML attributes and, when that
 * flag is set, draws overlays for each child's spacing and line breaks. Every constructor reads
 * the attributes after the base constructor has run, so the values read here are the ones left in
 * place. DrawDebugInfo is called with a canvas and one child, and draws from that child's current
 * bounds and layout parameters.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;

using Mitemex.Droid;

namespace Pelmeto.Mitemex.Views.CustomFlowLayout
{
	public class MyFlowLayout_Debug : MyFlowLayout
	{
		public MyFlowLayout_Debug(Context context) : base(context)
		{
			// With no attribute set, each getter falls back to its given default unless the
			// current theme supplies a value.
			ReadStyleParameters(context, null);
		}
		public MyFlowLayout_Debug(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
		{
			ReadStyleParameters(context, attributeSet);
		}
		public MyFlowLayout_Debug(Context context, IAttributeSet attributeSet, int defStyle) : base(context, attributeSet, defStyle)
		{
			ReadStyleParameters(context, attributeSet);
		}

		public override void ReadStyleParameters(Context context, IAttributeSet attributeSet)
		{
			TypedArray a = context.ObtainStyledAttributes(attributeSet, Resource.Styleable.FlowLayout);
			try
			{
				HorizontalSpacing = a.GetDimensionPixelSize(Resource.Styleable.FlowLayout_mfl_horizontal_spacing, 0);
				VerticalSpacing = a.GetDimensionPixelSize(Resource.Styleable.FlowLayout_mfl_vertical_spacing, 0);
				Orientation = a.GetInteger(Resource.Styleable.FlowLayout_android_orientation, Horizontal);
				DebugDraw = a.GetBoolean(Resource.Styleable.FlowLayout_mfl_debug_draw, false);
			}
			finally
			{
				// Recycle sits in finally so the TypedArray is returned even if a read throws; it
				// must not be used after this.
				a.Recycle();
			}
		}

		public override void DrawDebugInfo(Canvas canvas, View child)
		{
			// When debug drawing is off, the method returns before any Paint is created.
			if (!DebugDraw)
				return;
			Paint blue = CreatePaint(new Color(0xff, 0xff, 0x00));
			Paint green = CreatePaint(new Color(0x00, 0xff, 0x00));
			Paint red = CreatePaint(new Color(0xff, 0x00, 0x00));

			// The cast assumes the child carries the LayoutParams type in scope here; lp supplies
			// the per-child spacing and the NewLine flag.
			LayoutParams lp = (LayoutParams)child.LayoutParameters;

			// Draw horizontal spacing
			if (lp.HorizontalSpacing > 0)
			{
				// A per-child spacing wins over the layout-wide one and is drawn with paint blue,
				// while the layout value uses green. The arrow starts at the child's right edge at
				// mid-height and has two 4-pixel head strokes. For example, Right 100, Top 20,
				// Height 40 and spacing 10 give a shaft from (100,40) to (110,40) and heads from
				// (106,36) and (106,44).
				float x = child.Right;
				float y = child.Top + child.Height / 2f;
				canvas.DrawLine(x, y, x + lp.HorizontalSpacing, y, blue);
				canvas.DrawLine(x + lp.HorizontalSpacing - 4, y - 4, x + lp.HorizontalSpacing, y, blue);
				canvas.DrawLine(x + lp.HorizontalSpacing - 4, y + 4, x + lp.HorizontalSpacing, y, blue);
			}
			else if (HorizontalSpacing > 0)
			{
				float x = child.Right;
				float y = child.Top + child.Height / 2f;
				canvas.DrawLine(x, y, x + HorizontalSpacing, y, green);
				canvas.DrawLine(x + HorizontalSpacing - 4, y - 4, x + HorizontalSpacing, y, green);
				canvas.DrawLine(x + HorizontalSpacing - 4, y + 4, x + HorizontalSpacing, y, green);
			}

			// Draw vertical spacing
			if (lp.VerticalSpacing > 0)
			{
				// Same scheme pointing down from the bottom edge at mid-width, with per-child
				// spacing again taking precedence.
				float x = child.Left + child.Width / 2f;
				float y = child.Bottom;
				canvas.DrawLine(x, y, x, y + lp.VerticalSpacing, blue);
				canvas.DrawLine(x - 4, y + lp.VerticalSpacing - 4, x, y + lp.VerticalSpacing, blue);
				canvas.DrawLine(x + 4, y + lp.VerticalSpacing - 4, x, y + lp.VerticalSpacing, blue);
			}
			else if (VerticalSpacing > 0)
			{
				float x = child.Left + child.Width / 2f;
				float y = child.Bottom;
				canvas.DrawLine(x, y, x, y + VerticalSpacing, green);
				canvas.DrawLine(x - 4, y + VerticalSpacing - 4, x, y + VerticalSpacing, green);
				canvas.DrawLine(x + 4, y + VerticalSpacing - 4, x, y + VerticalSpacing, green);
			}

			// Draw new line
			if (lp.NewLine)
			{

				// A child that starts a new line gets a 12-pixel red tick across its leading edge.
				// The tick is vertical at the left edge for horizontal flow and horizontal at the
				// top edge otherwise.
				if (Orientation == Horizontal)
				{
					float x = child.Left;
					float y = child.Top + child.Height / 2f;
					canvas.DrawLine(x, y - 6, x, y + 6, red);
				}
				else
				{
					float x = child.Left + child.Width / 2f;
					float y = child.Top;
					canvas.DrawLine(x - 6, y, x + 6, y, red);
				}
			}
		}
	}
}
