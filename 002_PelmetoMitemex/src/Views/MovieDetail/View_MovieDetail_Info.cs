/*
 * Shows one line of movie info as an optional icon glyph beside a text, and collapses the icon
 * when no icon string is given.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Widget;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Views.MovieDetail
{
    public class View_MovieDetail_Info : LinearLayout_Base
    {
        
        public TextView Icon { get; set; }
        public TextView Info { get; set; }
        
        /// <summary>
        /// The JNI handle constructor wraps an existing Java object and runs no setup, so it does
        /// none of the child lookups.
        /// </summary>
        public View_MovieDetail_Info(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        
        public View_MovieDetail_Info(Context context) : base(context)
        {
            initialize();
        }
        
        public View_MovieDetail_Info(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }
        
        public View_MovieDetail_Info(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_MovieDetail_Info(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        /// <summary>
        /// A null or empty icon sets the icon to Gone so the text takes its place. Any other value
        /// makes the icon Visible again, which matters when the view is reused. The text is
        /// assigned in both cases.
        /// </summary>
        public void SetData(string icon, string text)
        {
            if(string.IsNullOrEmpty(icon))
            {
                Icon.Visibility = Android.Views.ViewStates.Gone;
            }
            else
            {
                Icon.Visibility = Android.Views.ViewStates.Visible;
            }
            Icon.Text = icon;
            Info.Text = text;
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

            Icon = FindViewById<TextView>(Resource.Id.movieDetailInfo_icon);
            Info = FindViewById<TextView>(Resource.Id.movieDetailInfo_text);
            // The icon is a character drawn with TYPEFACE_MITEMEX, so the icon string must be a
            // code point of that font.
            Icon.SetTypeface(Constants_Android.TYPEFACE_MITEMEX, Android.Graphics.TypefaceStyle.Normal);
        }

        private void initialize()
        {
            // The layout is inflated into this view, and OnFinishInflate is then called by hand so
            // Icon and Info are found when the view is created in code.
            Inflate(Context, Resource.Layout.View_MovieDetail_Info, this);
            OnFinishInflate();
        }
    }
}
