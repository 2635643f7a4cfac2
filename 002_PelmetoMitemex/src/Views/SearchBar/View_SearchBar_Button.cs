/*
 * Search trigger that fades in and out and opens the linked View_SearchBar when its inner button
 * is clicked. ShowButton and HideButton post alpha animations to the application's synchronization
 * context. Two busy flags make a repeated show or hide do nothing until the opposite call runs.
 * The inner button is found and styled in OnFinishInflate, which must run before any clicks can
 * arrive.
 */
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.Views.SearchBar;
using Pelmeto.Utils;
using static Android.Views.View;

namespace Pelmeto.Mitemex.Views.SearchBar
{
    public class View_SearchBar_Button : RelativeLayout, IOnClickListener
    {
        /// <summary>
        /// Each call clears the other flag: ShowButton clears animationHideBusy and HideButton
        /// clears animationShowBusy. So show, show runs one fade-in, while show, hide, show runs
        /// three animations.
        /// </summary>
        private bool animationShowBusy;
        private bool animationHideBusy;

        public View_SearchBar SearchBar { get; set; }

        /// <summary>
        /// 100 ms, a third of the search bar's default slide duration.
        /// </summary>
        private const int ANIMATION_DURATION = 100;
        private Button _searchButton;

        public View_SearchBar_Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_SearchBar_Button(Context context) : base(context)
        {
            initialize();
        }

        public View_SearchBar_Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_SearchBar_Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs,
            defStyleAttr)
        {
            initialize();
        }

        public View_SearchBar_Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(
            context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        protected float ConvertDpToPix(float dp)
        {
            var context = Context;
            var resources = context.Resources;
            var metrics = resources.DisplayMetrics;
            var px = dp * ((float)metrics.Density);
            return px;
        }

        public void ShowButton()
        {
            animationHideBusy = false;
            if (!animationShowBusy)
            {
                animationShowBusy = true;
                // Alpha 1 fades to fully opaque. Visibility is never changed, so the button stays
                // laid out at alpha 0.
                Application.SynchronizationContext.Post(_ => { this.Animate().Alpha(1).SetDuration(ANIMATION_DURATION); }, null);
            }
        }

        public void HideButton()
        {
            animationShowBusy = false;
            if (!animationHideBusy)
            {
                animationHideBusy = true;
                Application.SynchronizationContext.Post(_ => { this.Animate().Alpha(0).SetDuration(ANIMATION_DURATION); }, null);
            }
        }

        /// <summary>
        /// Clicks that arrive before SearchBar is assigned are ignored.
        /// </summary>
        public void OnClick(View V)
        {
            if (SearchBar != null)
            {
                SearchBar.ShowBar();
            }
        }

        private void initialize()
        {
        }

        private void SetAsGone()
        {
            Visibility = ViewStates.Gone;
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            _searchButton = FindViewById<Button>(Resource.Id.searchBarButton);
            // Clicks on the inner button, not on this layout, are what reach OnClick.
            _searchButton.SetOnClickListener(this);
            _searchButton.SetAllCaps(false);
            // The glyph is drawn by TYPEFACE_MITEMEX; all-caps is turned off so the character is
            // rendered as given.
            _searchButton.Text = "B";
            _searchButton.SetTypeface(Constants_Android.TYPEFACE_MITEMEX, TypefaceStyle.Normal);
            _searchButton.SetTextColor(Color.White);
        }
    }
}
