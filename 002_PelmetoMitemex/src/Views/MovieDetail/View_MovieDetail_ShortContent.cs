/*
 * Shows a titled block of text that collapses when the text is empty. The child views are bound in
 * OnFinishInflate and initialize does nothing, so the layout must supply them from XML.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;


using SQLite;
using Pelmeto.Mitemex.PicassoExtension;

using Mitemex.Droid;

namespace Pelmeto.Mitemex.Views.MovieDetail
{
	public class View_MovieDetail_ShortContent : LinearLayout_Base
	{
		#region Actions

		public TextView Title { get; set; }
		public TextView Content { get; set; }

		#endregion

		#region Constructors

		public View_MovieDetail_ShortContent(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}
		public View_MovieDetail_ShortContent(Context context) : base(context)
		{
			initialize();
		}
		public View_MovieDetail_ShortContent(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			initialize();
		}
		public View_MovieDetail_ShortContent(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			initialize();
		}
		public View_MovieDetail_ShortContent(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			initialize();
		}

		#endregion

		#region Public methodes

		/// <summary>
		/// Only the text decides visibility: a null or empty title with non-empty text is still
		/// shown. Empty text hides the block without clearing the previous title and content.
		/// </summary>
		public void SetData(string title, string text)
		{
			if (!string.IsNullOrEmpty(text))
			{
				Title.Text = title;
				Content.Text = text;
				Visibility = ViewStates.Visible;
			}
			else
			{
				Visibility = ViewStates.Gone;
			}

		}

		#endregion

		#region Protected methodes

		protected override void OnFinishInflate()
		{
			base.OnFinishInflate();

			Title = FindViewById<TextView>(Resource.Id.movieDetailTitle);
			Content = FindViewById<TextView>(Resource.Id.movieDetailContent);

		}

		#endregion
		#region Private methodes

		private void initialize()
		{
		}
		#endregion
	}
}
