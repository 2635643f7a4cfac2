/*
 * A TextView that acts as a two-state toggle button. Each click flips IsSelected and swaps between
 * the two background drawables and between white and black text. The padding read after inflation
 * is put back after every background change. Click handling is attached in OnFinishInflate, so
 * this behaviour applies to instances inflated from a layout.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;

namespace Pelmeto.Mitemex.Views.CustomButton
{
	public class View_Button_Mitemex_Toggle : TextView
	{
		public View_Button_Mitemex_Toggle(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public View_Button_Mitemex_Toggle(Context context) : base(context)
		{
			initialize();
		}

		public View_Button_Mitemex_Toggle(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			initialize();
		}

		public View_Button_Mitemex_Toggle(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			initialize();
		}

		public View_Button_Mitemex_Toggle(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			initialize();
		}

		/// <summary>
		/// Stores the drawable resource ids that the click handler switches between, so they can be
		/// replaced through the public properties after construction.
		/// </summary>
		void initialize()
		{
			DefaultBackground = Resource.Drawable.bg_selection_button;
			SelectedBackground = Resource.Drawable.bg_selection_button_selected;
		}

		protected override void OnFinishInflate()
		{
			base.OnFinishInflate();
			// The padding is saved before the background is set because setting a background
			// drawable can replace the view's padding with the drawable's own padding.
			leftPadding = PaddingLeft;
			rightPadding = PaddingRight;
			topPadding = PaddingTop;
			bottomPadding = PaddingBottom;
			SetBackgroundResource(Resource.Drawable.bg_selection_button);
			SetPadding(leftPadding, topPadding, rightPadding, bottomPadding);
            Click += toggleButtonClicked;
		}

		/// <summary>
		/// IsSelected is read before it is flipped. A selected button goes back to the default
		/// background with white text, and an unselected one takes the selected background with
		/// black text.
		/// </summary>
		void toggleButtonClicked(object sender, EventArgs e)
		{
			if (IsSelected)
			{
				SetBackgroundResource(DefaultBackground);
				SetTextColor(Color.White);
			}
			else
			{
				SetBackgroundResource(SelectedBackground);
				SetTextColor(Color.Black);
			}
			IsSelected = !IsSelected;
			// Restores the padding saved at inflation, which the background swap above may have
			// changed.
			SetPadding(leftPadding, topPadding, rightPadding, bottomPadding);
		}

		int topPadding;
		int bottomPadding;
		int leftPadding;
		int rightPadding;
		public int SelectedBackground { get; set; }
		public int DefaultBackground { get; set; }
		public bool IsSelected { get; set; }


	}
}
