/*
 * Shows one genre as an icon glyph next to its name and tints the icon by whether the genre is
 * liked. The child TextViews are found after inflation and get the icon typeface and white text,
 * and both send their clicks to one handler.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Views.MovieDetail
{
    public class View_MovieDetail_Genre : LinearLayout_Base
    {
        public ILikeGenreController Controller { get; set; }

        public TextView Icon { get; set; }
        public TextView Info { get; set; }
        public GenreVO Genre { get; set; }
        
        public View_MovieDetail_Genre(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        
        public View_MovieDetail_Genre(Context context) : base(context)
        {
            initialize();
        }

        /// <summary>
        /// The MovieDetailController passed here is stored as the ILikeGenreController, so that
        /// controller type must implement the interface.
        /// </summary>
        public View_MovieDetail_Genre(Context context, MovieDetailController controller) : base(context)
        {
            Controller = controller;
            initialize();
        }
        
        public View_MovieDetail_Genre(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }
        
        public View_MovieDetail_Genre(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_MovieDetail_Genre(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }
        
        /// <summary>
        /// genre must not be null, since its Name and Liked are read. A liked genre colors the icon
        /// MITEMEX_RED and any other genre gets plain white; Info keeps the white set in
        /// OnFinishInflate.
        /// </summary>
        public void SetData(string icon, GenreVO genre)
        {
            Genre = genre;
            Icon.Text = icon;
            Info.Text = genre.Name;
            if (genre.Liked)
            {
                Icon.SetTextColor(Constants_Android.MITEMEX_RED);
            }
            else
            { 
                Icon.SetTextColor(Android.Graphics.Color.White);
            }
        }
        
        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            
            Icon = FindViewById<TextView>(Resource.Id.movieDetail_genre_icon);
            Info = FindViewById<TextView>(Resource.Id.movieDetail_genre_text);

            // The icon is a glyph of TYPEFACE_MITEMEX, so the icon string given to SetData must be
            // a character of that font.
            Icon.SetTypeface(Constants_Android.TYPEFACE_MITEMEX, Android.Graphics.TypefaceStyle.Normal);
            
            Icon.SetTextColor(Constants_Android.MITEMEX_WHITE);
            Info.SetTextColor(Constants_Android.MITEMEX_WHITE);
            
            // Icon and Info share one handler, so a tap on either part counts as a tap on the
            // genre.
            Icon.Click += GenreTappedHandler;
            Info.Click += GenreTappedHandler;
        }

        void GenreTappedHandler(object sender, EventArgs e)
        {
        }
        
        private void initialize()
        {
            Inflate(Context, Resource.Layout.View_MovieDetail_Genre, this);
            OnFinishInflate();
        }
    }
}
