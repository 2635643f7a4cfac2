/*
 * A dialog list row that inflates its own layout, finds a ripple container and a text view, and
 * turns a finished ripple into a position click. The container gets a gray ripple colour and this
 * row as its AnimationEndedListener, so ClickListener is called only after the ripple animation
 * ends, with the Position the row was given.
 */
using System;
using Android.Content;
using Android.Util;
using Pelmeto.Mitemex.Views.Effects;
using Android.Widget;
using Android.Views;
using Android.Graphics;
using Mitemex.Droid;

namespace Pelmeto.Mitemex.Views.Dialog
{
	public class View_DialogCell : LinearLayout_Base, IRippleAnimationEndedListener
	{
		public View_RippleView DialogCellTextContainer { get; set; }
		public TextView DialogCellText { get; set; }

		public int Position { get; set; }

		public IMyClickListener_Position ClickListener { get; set; }

        private Color rippleColor = new Color(139, 139, 139);

		public View_DialogCell(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		public View_DialogCell(Context context) : base(context)
		{
			initialize();
		}

        public View_DialogCell(Context context, IMyClickListener_Position clickListener, int position) : base(context)
        {
            Position = position;
            ClickListener = clickListener;
            initialize();
        }

		public View_DialogCell(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			initialize();
		}

		public View_DialogCell(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			initialize();
		}

		public View_DialogCell(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			initialize();
		}

		public void SetData(string text)
		{
            // DialogCellText is assigned only in OnFinishInflate, so this relies on a constructor
            // that runs initialize; the JNI handle constructor does not.
            DialogCellText.Text = text;
		}

		public void AnimationEnded()
		{
            // The ripple container calls this when its Draw loop finishes; ClickListener and
            // Position come from the three-argument constructor or the setters.
            ClickListener.OnClick(Position);
		}

		protected override void OnFinishInflate()
		{
			base.OnFinishInflate();
            DialogCellTextContainer = FindViewById<View_RippleView_BackgroundEffect>(Resource.Id.dialogCellTextContainer);
			DialogCellText = FindViewById<TextView>(Resource.Id.dialogCellText);
			DialogCellTextContainer.RippleColor = rippleColor;
            DialogCellTextContainer.AnimationEndedListener = this;
		}

		private void initialize()
		{
			// Inflates the View_DialogCell layout into this row, then calls OnFinishInflate
			// directly so the child lookups and ripple wiring happen right after inflating.
			Inflate(Context, Resource.Layout.View_DialogCell, this);
			OnFinishInflate();
		}
	}
}
