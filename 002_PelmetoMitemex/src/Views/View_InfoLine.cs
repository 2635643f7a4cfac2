/*
 * A label-and-value row: it inflates the InfoLine layout into itself and finds its two text views,
 * and SetData writes a label and a value into them.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.TextViews;

namespace Pelmeto.Mitemex.Views
{
    public class View_InfoLine : LinearLayout_Base
    {
		public TextView InfoLabel
		{
			get;
			set;
		}

		public TextView DataLabel
		{
			get;
			set;
		}


        public View_InfoLine(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_InfoLine(Context context) : base(context)
        {
            initialize();
        }


        public View_InfoLine(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_InfoLine(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_InfoLine(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
			initialize();
        }

		/// <summary>
		/// Needs the labels found first; they are null after the Java-handle constructor, which
		/// does not inflate.
		/// </summary>
		public void SetData(string label, string value)
		{
			InfoLabel.Text = label;
			DataLabel.Text = value;
		}

		protected override void OnFinishInflate()
		{
			base.OnFinishInflate();

			InfoLabel = FindViewById<TextView>(Resource.Id.info_line_label);
			DataLabel = FindViewById<TextView>(Resource.Id.info_line_data);
		}

        /// <summary>
        /// OnFinishInflate is called by hand because inflating into this view from code does not
        /// trigger it; when Android inflates the view from XML, it runs again and simply repeats
        /// the lookups.
        /// </summary>
        private void initialize()
        {
            View.Inflate(Context, Resource.Layout.InfoLine, this);

            OnFinishInflate();
        }
    }
}
