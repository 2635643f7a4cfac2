/*
 * A TextView base that, when ShowTouch is set, colours its text ActionDownColor while pressed and
 * ActionUpColor otherwise, then hands every event on to normal TextView handling. ShowTouch starts
 * false, and the colours default to dark gray and black.
 */
using System;
using Android.Content;
using Android.Content.PM;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace Pelmeto.Mitemex.Views.TextViews
{
	public class TextView_Base : TextView
	{
		public bool ShouldUnderline { get; set; }
		public bool ShouldUnderlineUnderText { get; set; }

		private Color actionUpColor = Color.Black;
        /// <summary>
        /// A new colour from either setter is shown only on the next touch event, not immediately.
        /// </summary>
        public Color ActionUpColor
        {
            get
            {
                return actionUpColor;
            }

            set
            {
                actionUpColor = value;
            }
        }

		private Color actionDownColor = Color.DarkGray;
		public Color ActionDownColor
        {
            get
            {
                return actionDownColor;
            }

            set
            {
                actionDownColor = value;
            }
        }
		/// <summary>
		/// When false, OnTouchEvent leaves the text colour untouched.
		/// </summary>
		public virtual bool ShowTouch { get; set; }

		public TextView_Base(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public TextView_Base(Context context) : base(context)
		{
			initialize();
		}

		public TextView_Base(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			initialize();
		}

		public TextView_Base(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			initialize();
		}

		public TextView_Base(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			initialize();
		}

        public void UpdateView()
        {

        }

		public override bool OnTouchEvent(MotionEvent e)
		{
			if (ShowTouch)
            {
				// Only Down shows the pressed colour and Move keeps it. Up, Cancel and every other
				// action restore ActionUpColor.
				switch (e.Action)
				{
					case MotionEventActions.Down:
						SetTextColor(this.actionDownColor);
						break;
					case MotionEventActions.Up:
						SetTextColor(this.actionUpColor);
						break;
					case MotionEventActions.Move:
						break;
					default:
						SetTextColor(this.actionUpColor);
						break;
				}
            }
			// The base result is returned unchanged, so the colouring never affects whether a
			// touch is consumed.
			return base.OnTouchEvent(e);
		}

		private void initialize()
		{
		}
	}
}
