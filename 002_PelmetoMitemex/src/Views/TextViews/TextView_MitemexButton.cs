/*
 * A TextView styled as a button by swapping background drawables on touch: SelectedBackground
 * while pressed, DefaultBackground otherwise. Padding captured in OnFinishInflate is reapplied
 * after every background change, because setting a background resource can replace the view's
 * padding with the drawable's own.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.Views.Effects;
using Mitemex.Droid;

namespace Pelmeto.Mitemex.Views.TextViews
{
	/// <summary>
	/// Down shows SelectedBackground and the pressed text colour. Move keeps the current state.
	/// Every other action restores DefaultBackground and ActionUpColor.
	/// </summary>
	public class TextView_MitemexButton : TextView
	{
		/// <summary>
		/// The pressed text colour is fixed; only the released colour has a setter.
		/// </summary>
		private Color actionDownColor = Color.DarkGray;

		private Color actionUpColor = Color.White;
		public Color ActionUpColor
		{
			get { return actionUpColor; }
			set
			{
				actionUpColor = value;
				// updateButton resets only background and padding, so a new ActionUpColor shows on
				// the next non-Move touch event.
				updateButton();
			}
		}

		private int selectedBackground = Resource.Drawable.bg_gold_ripple;

		public int SelectedBackground
		{
			get { return selectedBackground; }
			set
			{
				selectedBackground = value;
				updateButton();
			}
		}

		private int defaultBackground = Resource.Drawable.bg_gold;

		public int DefaultBackground
		{
			get { return defaultBackground; }
			set
			{
				defaultBackground = value;
				updateButton();
			}
		}

        /// <summary>
        /// Zero until OnFinishInflate runs after XML inflation; before that, any setter call or
        /// touch sets all padding to 0.
        /// </summary>
        private int topPadding;
        private int bottomPadding;
        private int leftPadding;
        private int rightPadding;


		public TextView_MitemexButton(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
            
		}

		public TextView_MitemexButton(Context context) : base(context)
		{
			initialize();
		}

		public TextView_MitemexButton(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			initialize();
		}

        public TextView_MitemexButton(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			initialize();
		}

        public TextView_MitemexButton(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			initialize();
		}

		public override bool OnTouchEvent(MotionEvent e)
		{
			var action = e.Action;
			switch (action)
			{
				case MotionEventActions.Down:
					SetTextColor(actionDownColor);
					this.SetBackgroundResource(SelectedBackground);
					this.SetPadding(this.leftPadding, this.topPadding, this.rightPadding, this.bottomPadding);
					break;
				case MotionEventActions.Move:
					break;
				default:
					SetTextColor(actionUpColor);
					this.SetBackgroundResource(DefaultBackground);
					this.SetPadding(this.leftPadding, this.topPadding, this.rightPadding, this.bottomPadding);
					break;
			}
			// The base handler still runs, so normal click handling follows the visual change.
			return base.OnTouchEvent(e);
		}

		protected override void OnFinishInflate()
		{
			base.OnFinishInflate();
            // Padding is captured before the first background change, since that change can
            // overwrite it.
            this.leftPadding = this.PaddingLeft;
            this.rightPadding = this.PaddingRight;
            this.topPadding = this.PaddingTop;
            this.bottomPadding = this.PaddingBottom;
			this.SetBackgroundResource(DefaultBackground);
            this.SetPadding(this.leftPadding, this.topPadding, this.rightPadding, this.bottomPadding);
		}

		private void initialize()
		{
		}

		private void updateButton()
		{
			this.SetBackgroundResource(DefaultBackground);
            this.SetPadding(this.leftPadding, this.topPadding, this.rightPadding, this.bottomPadding);
		}


	}
}
