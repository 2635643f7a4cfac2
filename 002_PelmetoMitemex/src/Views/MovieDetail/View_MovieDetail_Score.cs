/*
 * Shows a score as an icon image next to text of the form score/10, with the score in bold and the
 * "/10" suffix drawn smaller.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Views.MovieDetail
{
    public class View_MovieDetail_Score : LinearLayout_Base
    {
        
        public ImageView Icon { get; set; }
        public TextView Info { get; set; }
        
        public View_MovieDetail_Score(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        
        public View_MovieDetail_Score(Context context) : base(context)
        {
            initialize();
        }
        
        public View_MovieDetail_Score(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }
        
        public View_MovieDetail_Score(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_MovieDetail_Score(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        /// <summary>
        /// icon is a drawable resource id. For score "7.5" the text is "7.5/10": the bold span over
        /// 0..3 covers "7.5" and the 0.8 size span over 3..6 covers "/10". InclusiveExclusive
        /// includes each span's start and excludes its end.
        /// </summary>
        public void SetData(int icon, string score)
        {
            Icon.SetImageResource(icon);
            var ssBuilder = new SpannableStringBuilder(score + "/10");
            var boldSpan = new StyleSpan(TypefaceStyle.Bold);
            ssBuilder.SetSpan(boldSpan, 0, score.Length, SpanTypes.InclusiveExclusive);
            ssBuilder.SetSpan(new RelativeSizeSpan(0.8f), score.Length, ssBuilder.Length(), SpanTypes.InclusiveExclusive);
            Info.TextFormatted = ssBuilder;
            Icon.Visibility = ViewStates.Visible;
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

            Icon = FindViewById<ImageView>(Resource.Id.movieDetailScore_icon);
            Info = FindViewById<TextView>(Resource.Id.movieDetailScore_text);
            // Only the base color is set here. The spans in SetData change weight and size, not
            // color.
            Info.SetTextColor(Constants_Android.MITEMEX_WHITE);
        }

        private void initialize()
        {
            // The layout is inflated into this view, and OnFinishInflate is then called by hand so
            // Icon and Info exist for instances built in code.
            Inflate(Context, Resource.Layout.View_MovieDetail_Score, this);
            OnFinishInflate();
        }
    }
}
