using System;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Util;
using Android.Views;

using Mitemex.Droid;

namespace Pelmeto.Mitemex.Views.CustomFlowLayout
{
	/// <summary>
	/// Lays its children out one after another in lines (Horizontal) or columns (Vertical) and
	/// starts a new line when the next child no longer fits, or when its LayoutParams ask for one.
	/// Children are HorizontalSpacing apart within a line and lines are VerticalSpacing apart; a
	/// child's own spacing above 0 wins over the layout's.
	/// </summary>
	public class MyFlowLayout : ViewGroup
	{
		public const int Horizontal = 0;
		public const int Vertical = 1;

		public int HorizontalSpacing { get; set; }
		public int VerticalSpacing { get; set; }
		public int Orientation { get; set; }
		public bool DebugDraw { get; set; }

		public MyFlowLayout(Context context) : base(context)
		{
			ReadStyleParameters(context, null);
		}

		public MyFlowLayout(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
		{
			ReadStyleParameters(context, attributeSet);
		}

		public MyFlowLayout(Context context, IAttributeSet attributeSet, int defStyle) : base(context, attributeSet, defStyle)
		{
			ReadStyleParameters(context, attributeSet);
		}

		/// <summary>
		/// Reads the spacing and orientation from the FlowLayout styleable; missing attributes give
		/// zero spacing and horizontal lines.
		/// </summary>
		public virtual void ReadStyleParameters(Context context, IAttributeSet attributeSet)
		{
			TypedArray a = context.ObtainStyledAttributes(attributeSet, Resource.Styleable.FlowLayout);
			try
			{
				HorizontalSpacing = a.GetDimensionPixelSize(Resource.Styleable.FlowLayout_mfl_horizontal_spacing, 0);
				VerticalSpacing = a.GetDimensionPixelSize(Resource.Styleable.FlowLayout_mfl_vertical_spacing, 0);
				Orientation = a.GetInteger(Resource.Styleable.FlowLayout_android_orientation, Horizontal);
			}
			finally
			{
				a.Recycle();
			}
		}

		/// <summary>
		/// Measures the children and works out where each one goes; OnLayout then puts them there.
		/// </summary>
		protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
		{
			int sizeWidth = MeasureSpec.GetSize(widthMeasureSpec) - PaddingRight - PaddingLeft;
			int sizeHeight = MeasureSpec.GetSize(heightMeasureSpec) - PaddingTop - PaddingBottom;
			MeasureSpecMode modeWidth = MeasureSpec.GetMode(widthMeasureSpec);
			MeasureSpecMode modeHeight = MeasureSpec.GetMode(heightMeasureSpec);

			int size = Orientation == Horizontal ? sizeWidth : sizeHeight;
			MeasureSpecMode mode = Orientation == Horizontal ? modeWidth : modeHeight;

			int lineThicknessWithSpacing = 0;
			int lineThickness = 0;
			int lineLengthWithSpacing = 0;
			int prevLinePosition = 0;
			int controlMaxLength = 0;
			int controlMaxThickness = 0;

			for (int i = 0; i < ChildCount; i++)
			{
				View child = GetChildAt(i);
				if (child.Visibility == ViewStates.Gone)
					continue;

				LayoutParams lp = getLayoutParams(child);
				child.Measure(GetChildMeasureSpec(widthMeasureSpec, PaddingLeft + PaddingRight, lp.Width),
				              GetChildMeasureSpec(heightMeasureSpec, PaddingTop + PaddingBottom, lp.Height));

				int hSpacing = lp.HorizontalSpacing > 0 ? lp.HorizontalSpacing : HorizontalSpacing;
				int vSpacing = lp.VerticalSpacing > 0 ? lp.VerticalSpacing : VerticalSpacing;

				int childLength = Orientation == Horizontal ? child.MeasuredWidth : child.MeasuredHeight;
				int childThickness = Orientation == Horizontal ? child.MeasuredHeight : child.MeasuredWidth;
				int spacingLength = Orientation == Horizontal ? hSpacing : vSpacing;
				int spacingThickness = Orientation == Horizontal ? vSpacing : hSpacing;

				int lineLength = lineLengthWithSpacing + childLength;
				lineLengthWithSpacing = lineLength + spacingLength;

				// A child that would end past the available size starts a new line, unless it is
				// the first of its line. Example: width 300, two 100 px children 20 px apart fill
				// 220 px, a third ends at 340 and wraps.
				bool newLine = lp.NewLine || (mode != MeasureSpecMode.Unspecified && lineLength > size && lineLength > childLength);
				if (newLine)
				{
					prevLinePosition = prevLinePosition + lineThicknessWithSpacing;

					lineThickness = childThickness;
					lineLength = childLength;
					lineThicknessWithSpacing = childThickness + spacingThickness;
					lineLengthWithSpacing = lineLength + spacingLength;
				}

				lineThicknessWithSpacing = Math.Max(lineThicknessWithSpacing, childThickness + spacingThickness);
				lineThickness = Math.Max(lineThickness, childThickness);

				if (Orientation == Horizontal)
				{
					lp.X = PaddingLeft + lineLength - childLength;
					lp.Y = PaddingTop + prevLinePosition;
				}
				else
				{
					lp.X = PaddingLeft + prevLinePosition;
					lp.Y = PaddingTop + lineLength - childLength;
				}

				controlMaxLength = Math.Max(controlMaxLength, lineLength);
				controlMaxThickness = prevLinePosition + lineThickness;
			}

			if (Orientation == Horizontal)
			{
				SetMeasuredDimension(ResolveSize(controlMaxLength + PaddingLeft + PaddingRight, widthMeasureSpec),
				                     ResolveSize(controlMaxThickness + PaddingTop + PaddingBottom, heightMeasureSpec));
			}
			else
			{
				SetMeasuredDimension(ResolveSize(controlMaxThickness + PaddingLeft + PaddingRight, widthMeasureSpec),
				                     ResolveSize(controlMaxLength + PaddingTop + PaddingBottom, heightMeasureSpec));
			}
		}

		protected override void OnLayout(bool changed, int l, int t, int r, int b)
		{
			for (int i = 0; i < ChildCount; i++)
			{
				View child = GetChildAt(i);
				LayoutParams lp = getLayoutParams(child);
				child.Layout(lp.X, lp.Y, lp.X + child.MeasuredWidth, lp.Y + child.MeasuredHeight);
			}
		}

		protected override bool DrawChild(Canvas canvas, View child, long drawingTime)
		{
			bool more = base.DrawChild(canvas, child, drawingTime);
			DrawDebugInfo(canvas, child);
			return more;
		}

		/// <summary>
		/// Draws nothing here; MyFlowLayout_Debug draws each child's gaps.
		/// </summary>
		public virtual void DrawDebugInfo(Canvas canvas, View child)
		{
		}

		protected Paint CreatePaint(Color color)
		{
			Paint paint = new Paint();
			paint.AntiAlias = true;
			paint.Color = color;
			paint.StrokeWidth = 2.0f;
			return paint;
		}

		protected override bool CheckLayoutParams(ViewGroup.LayoutParams p)
		{
			return p is LayoutParams;
		}

		protected override ViewGroup.LayoutParams GenerateDefaultLayoutParams()
		{
			return new LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
		}

		public override ViewGroup.LayoutParams GenerateLayoutParams(IAttributeSet attrs)
		{
			return new LayoutParams(Context, attrs);
		}

		protected override ViewGroup.LayoutParams GenerateLayoutParams(ViewGroup.LayoutParams p)
		{
			return new LayoutParams(p);
		}

		/// <summary>
		/// Children added with plain layout params get the flow layout's kind, keeping their size.
		/// </summary>
		private LayoutParams getLayoutParams(View child)
		{
			LayoutParams lp = child.LayoutParameters as LayoutParams;
			if (lp == null)
			{
				lp = child.LayoutParameters != null ? new LayoutParams(child.LayoutParameters) : (LayoutParams)GenerateDefaultLayoutParams();
				child.LayoutParameters = lp;
			}
			return lp;
		}

		/// <summary>
		/// A child's place in the flow. Spacing of 0 or less uses the layout's spacing; NewLine makes
		/// the child start a new line.
		/// </summary>
		public new class LayoutParams : ViewGroup.LayoutParams
		{
			public int X { get; set; }
			public int Y { get; set; }
			public int HorizontalSpacing { get; set; }
			public int VerticalSpacing { get; set; }
			public bool NewLine { get; set; }

			public LayoutParams(Context context, IAttributeSet attributeSet) : base(context, attributeSet)
			{
			}

			public LayoutParams(int width, int height) : base(width, height)
			{
			}

			public LayoutParams(ViewGroup.LayoutParams layoutParams) : base(layoutParams)
			{
			}
		}
	}
}
