/*
 * A ScrollView that reports each vertical scroll change to an optional listener, giving the
 * direction, the new Y offset and the absolute distance moved. OnScrollChanged forwards every
 * change through GetContentOffsetY. Nothing is reported while ScrollListener is null, and
 * OnDispose clears it so the view stops holding a reference to the listener.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Pelmeto.Mitemex.Views.ScrollViews_Custom {
    public class ScrollView_Base : ScrollView {
        public IScrollViewScrollListener ScrollListener { get; set; }

        public ScrollView_Base(IntPtr jref, JniHandleOwnership xfer) : base(jref, xfer) {
        }

        public ScrollView_Base(Context context) : base(context) {
        }

        public ScrollView_Base(Context context, IAttributeSet attrs) : base(context, attrs) {
        }

        public ScrollView_Base(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) {
        }

        public ScrollView_Base(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context,
                                                                                                              attrs,
                                                                                                              defStyleAttr,
                                                                                                              defStyleRes) {
        }

        public void OnDispose() {
            ScrollListener = null;
        }

        /// <summary>
        /// The base handler runs first, and then the listener is told about every change, including
        /// changes that are only horizontal.
        /// </summary>
        protected override void OnScrollChanged(int currentX, int currentY, int oldX, int oldY) {
            base.OnScrollChanged(currentX, currentY, oldX, oldY);
            GetContentOffsetY(currentX, currentY, oldX, oldY);
        }

        void GetUpDownScrolled(int currentX, int currentY, int oldX, int oldY) {
            if (ScrollListener != null) {
                if (currentY > oldY) {
                    ScrollListener.OnScrolled(EScrolled.DOWN, currentY, Math.Abs(currentY - oldY));
                } else {
                    ScrollListener.OnScrolled(EScrolled.UP, currentY, Math.Abs(currentY - oldY));
                }
            }
        }

        /// <summary>
        /// A larger Y means the content moved down. Any other change, including an unchanged Y,
        /// counts as UP. For example, moving from 100 to 140 reports DOWN, 140, 40, and moving from
        /// 140 to 90 reports UP, 90, 50.
        /// </summary>
        void GetContentOffsetY(int currentX, int currentY, int oldX, int oldY) {
            if (ScrollListener != null) {
                if (currentY > oldY) {
                    ScrollListener.OnScrolled(EScrolled.DOWN, currentY, Math.Abs(currentY - oldY));
                } else {
                    ScrollListener.OnScrolled(EScrolled.UP, currentY, Math.Abs(currentY - oldY));
                }
            }
        }
    }
}
