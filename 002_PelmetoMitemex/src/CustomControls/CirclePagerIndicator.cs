using System;
using Android.Content;
using Android.Graphics;
using Android.Support.V4.View;
using Android.Util;
using Android.Views;

namespace Pelmeto.Mitemex.CustomControls
{
    /// <summary>
    /// A row of dots, one for each page of a ViewPager, centred in the view; the current page's dot
    /// is filled with the fill colour, the others with the page colour and a stroke. Page changes of
    /// the pager are passed on to the listener set with SetOnPageChangeListener.
    /// </summary>
    public class CirclePagerIndicator : View, PageIndicator
    {
        private readonly Paint paintPageFill = new Paint(PaintFlags.AntiAlias);
        private readonly Paint paintStroke = new Paint(PaintFlags.AntiAlias);
        private readonly Paint paintFill = new Paint(PaintFlags.AntiAlias);
        private float radius;
        private ViewPager viewPager;
        private ViewPager.IOnPageChangeListener listener;
        private int currentPage;
        private float pageOffset;

        public CirclePagerIndicator(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            float density = context.Resources.DisplayMetrics.Density;
            // Dots of 3 dp radius, 6 dp apart from edge to edge; white fill and a 1 dp light grey
            // stroke around transparent page dots until the colours are set.
            radius = 3 * density;
            paintPageFill.SetStyle(Paint.Style.Fill);
            paintPageFill.Color = Color.Transparent;
            paintStroke.SetStyle(Paint.Style.Stroke);
            paintStroke.Color = Color.Rgb(0xDD, 0xDD, 0xDD);
            paintStroke.StrokeWidth = 1 * density;
            paintFill.SetStyle(Paint.Style.Fill);
            paintFill.Color = Color.White;
        }

        public void SetFillColor(Color color)
        {
            paintFill.Color = color;
            Invalidate();
        }

        public void SetPageColor(Color color)
        {
            paintPageFill.Color = color;
            Invalidate();
        }

        /// <summary>
        /// A width of 0 draws no stroke, and the page dots get the full radius.
        /// </summary>
        public void SetStrokeWidth(float strokeWidth)
        {
            paintStroke.StrokeWidth = strokeWidth;
            Invalidate();
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            int count = viewPager?.Adapter?.Count ?? 0;
            if (count == 0)
                return;

            if (currentPage >= count)
            {
                SetCurrentItem(count - 1);
                return;
            }

            // Example: 3 dots of radius 6 are 18 px apart, so they span 54 px and start 27 px left
            // of the centre.
            float threeRadius = radius * 3;
            float shortOffset = PaddingTop + radius;
            float longOffset = PaddingLeft + radius;
            longOffset += ((Width - PaddingLeft - PaddingRight) / 2.0f) - ((count * threeRadius) / 2.0f);

            float pageFillRadius = paintStroke.StrokeWidth > 0 ? radius - paintStroke.StrokeWidth / 2.0f : radius;

            for (int i = 0; i < count; i++)
            {
                float dx = longOffset + (i * threeRadius);
                if (paintPageFill.Alpha > 0)
                {
                    canvas.DrawCircle(dx, shortOffset, pageFillRadius, paintPageFill);
                }
                if (pageFillRadius != radius)
                {
                    canvas.DrawCircle(dx, shortOffset, radius, paintStroke);
                }
            }

            // The filled dot follows the finger while the pager is dragged.
            float cx = (currentPage + pageOffset) * threeRadius;
            canvas.DrawCircle(longOffset + cx, shortOffset, radius, paintFill);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            int count = viewPager?.Adapter?.Count ?? 0;
            int width = (int)(PaddingLeft + PaddingRight + (count * 2 * radius) + (Math.Max(count - 1, 0) * radius) + 1);
            int height = (int)(2 * radius + PaddingTop + PaddingBottom + 1);
            SetMeasuredDimension(ResolveSize(width, widthMeasureSpec), ResolveSize(height, heightMeasureSpec));
        }

        #region PageIndicator impl
        public void SetViewPager(ViewPager view)
        {
            if (viewPager == view)
                return;

            viewPager?.RemoveOnPageChangeListener(this);
            viewPager = view;
            viewPager?.AddOnPageChangeListener(this);
            Invalidate();
        }

        public void SetViewPager(ViewPager view, int initialPosition)
        {
            SetViewPager(view);
            SetCurrentItem(initialPosition);
        }

        /// <summary>
        /// Moves the pager to the page and marks its dot; does nothing before SetViewPager.
        /// </summary>
        public void SetCurrentItem(int item)
        {
            if (viewPager == null)
                return;

            viewPager.CurrentItem = item;
            currentPage = item;
            pageOffset = 0;
            Invalidate();
        }

        public void SetOnPageChangeListener(ViewPager.IOnPageChangeListener listener)
        {
            this.listener = listener;
        }

        public void NotifyDataSetChanged()
        {
            RequestLayout();
            Invalidate();
        }

        public void OnPageScrollStateChanged(int state)
        {
            listener?.OnPageScrollStateChanged(state);
        }

        public void OnPageScrolled(int position, float positionOffset, int positionOffsetPixels)
        {
            currentPage = position;
            pageOffset = positionOffset;
            Invalidate();

            listener?.OnPageScrolled(position, positionOffset, positionOffsetPixels);
        }

        public void OnPageSelected(int position)
        {
            currentPage = position;
            pageOffset = 0;
            Invalidate();

            listener?.OnPageSelected(position);
        }
        #endregion
    }
}
