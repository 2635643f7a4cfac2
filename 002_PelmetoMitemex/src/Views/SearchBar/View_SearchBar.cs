/*
 * Search bar that slides a top bar into view, focuses its text field, opens the keyboard and
 * forwards the text to an ISearchController. Each text change calls Search with false, while the
 * keyboard search action and CommitSearch call it with true. ShowBar and HideBar toggle the
 * controller's search mode, set the adapter's IsSearching flag, and hide or show the companion
 * View_SearchBar_Button. Adapter, SearchController and the children found in OnFinishInflate must
 * exist before the bar is shown or hidden.
 */
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Pelmeto.Mitemex.Views.TextViews;
using System;
using Android.App;
using Android.Graphics;
using Pelmeto.Mitemex.Adapters;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.TextViews;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Views.SearchBar
{
    public class View_SearchBar : RelativeLayout
    {
        /// <summary>
        /// ShowBar sets animationShowBusy and clears animationHideBusy, and HideBar does the
        /// reverse, so a second ShowBar in a row skips the mode toggle, slide, focus and keyboard
        /// steps until HideBar runs.
        /// </summary>
        private bool animationShowBusy;
        private bool animationHideBusy;

        public View_SearchBar_Button SearchBarButton { get; set; }

        /// <summary>
        /// Height in dp that HideBar moves the top bar up by; at a display density of 2.0 it
        /// becomes 110 pixels, so the bar ends at translation -110.
        /// </summary>
        public const int TOOLBAR_VISIBLE = 55;

        /// <summary>
        /// Duration in milliseconds of the top bar's slide in either direction.
        /// </summary>
        public int ANIMATION_DURATION = 300;

        /// <summary>
        /// Any callbacks queued on this handler are removed in Dispose.
        /// </summary>
        Handler handler = new Handler();

        public ISearchController SearchController { get; set; }

        public Adapter_Viewpager_MyMovies Adapter { get; set; }
        private EditText _searchField;
        private Button _cancelButton;
        private TextView_CustomFont _cancelIcon;
        public RelativeLayout TopBar { get; set; }

        /// <summary>
        /// Reads as an empty string before the field is found, and values written before that are
        /// dropped.
        /// </summary>
        public string Query
        {
            get
            {
                if (_searchField != null)
                    return _searchField.Text;
                return "";
            }
            set
            {
                if (_searchField != null)
                    _searchField.Text = value;
            }
        }

        public View_SearchBar(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_SearchBar(Context context) : base(context)
        {
            initialize();
        }

        public View_SearchBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_SearchBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_SearchBar(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context,
            attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        private void initialize()
        {
           
        }

        public void ShowBar()
        {
            // Search mode is toggled only when the bar is not already shown, so a repeated ShowBar
            // does not flip it back.
            if (!animationShowBusy)
            {
                Adapter.IsSearching = true;
                SearchController.ToggleSearch();
            }

            try
            {
                animationHideBusy = false;
                if (!animationShowBusy)
                {
                    if (TopBar != null)
                        Application.SynchronizationContext.Post(_ => { TopBar.Animate().TranslationY(0).SetDuration(ANIMATION_DURATION); }, null);
                    
                    animationShowBusy = true;
                    this.Visibility = ViewStates.Visible;
                    _searchField.RequestFocus();
                    InputMethodManager imm =
                        (InputMethodManager) Context.GetSystemService(Context.InputMethodService);
                    imm.ShowSoftInput(_searchField, ShowFlags.Implicit);
                    // Places the cursor after any text already in the field.
                    _searchField.SetSelection(_searchField.Text.Length);
                    if (SearchBarButton != null)
                        SearchBarButton.HideButton();
                }
            }
            catch (Exception e)
            {
                // Exceptions from the animation and keyboard steps are logged and not rethrown,
                // while the earlier mode toggle stays applied.
                BzLogging.Log("ShowBar: " + e, "DEBUG", false, false);
            }
        }

        public void HideBar()
        {
            // HideBar toggles search mode on every call, with no busy-flag check.
            Adapter.IsSearching = false;
            SearchController.ToggleSearch();

            try
            {
                if (TopBar != null)
                    Application.SynchronizationContext.Post(_ => { TopBar.Animate().TranslationY(-(int)ConvertDpToPix(TOOLBAR_VISIBLE)).SetDuration(ANIMATION_DURATION); }, null);

                // Clearing this lets the next ShowBar take its full path.
                animationShowBusy = false;
                if (!animationHideBusy)
                {
                    animationHideBusy = true;
                    InputMethodManager imm =
                        (InputMethodManager) Context.GetSystemService(Context.InputMethodService);
                    // Hides the keyboard for this view's window; flag 0 requests no special hide
                    // conditions.
                    imm.HideSoftInputFromWindow(WindowToken, 0);

                    if (SearchBarButton != null)
                        SearchBarButton.ShowButton();
                }
            }
            catch (Exception e)
            {
                BzLogging.Log("HideBar: " + e, "DEBUG", false, false);
            }
        }

        /// <summary>
        /// Shows or hides the keyboard only, leaving bar state and the busy flags unchanged.
        /// </summary>
        public void KeyboardVisible(bool visible)
        {
            InputMethodManager imm = (InputMethodManager) Context.GetSystemService(Context.InputMethodService);
            if (visible)
            {
                imm.ShowSoftInput(_searchField, ShowFlags.Implicit);
                return;
            }

            imm.HideSoftInputFromWindow(WindowToken, 0);
        }

        public void CancelSearch()
        {
            // Cancelling is a commit of the empty string, so it also hides the bar.
            CommitSearch("");
        }

        /// <summary>
        /// The bar is hidden first unless keepBar is true; the controller then receives the text
        /// with true as its second argument.
        /// </summary>
        public void CommitSearch(string searchString, bool keepBar = false)
        {
            if (!keepBar)
            {
                HideBar();
            }

            SearchController.Search(searchString, true);
        }

        public float ConvertDpToPix(float dp)
        {
            var context = Context;
            var resources = context.Resources;
            var metrics = resources.DisplayMetrics;
            // Pixels equal dp times the display density; for example, 55 dp at density 3.0 gives
            // 165 px.
            var px = dp * ((float)metrics.Density);
            return px;
        }

        void HandleSearch(object sender, TextView.EditorActionEventArgs e)
        {
            // Handled stays false, so the editor action still gets the platform's default
            // processing.
            e.Handled = false;
            if (e.ActionId == ImeAction.Search)
            {
                var searchString = "";
                if (!string.IsNullOrEmpty(_searchField.Text))
                {
                    searchString = _searchField.Text;
                }

                // The keyboard search action commits but keeps the bar open.
                CommitSearch(searchString, true);
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (handler != null)
            {
                // With a null token, RemoveCallbacksAndMessages clears every pending callback and
                // message on this handler.
                handler.RemoveCallbacksAndMessages(null);
            }
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            _searchField = FindViewById<EditText>(Resource.Id.View_SearchBar_EditText);
            _searchField.TextChanged += (sender, e) =>
            {
                // Every text change, including Query assignments and the clear in cancelHandler,
                // searches with false.
                SearchController.Search(_searchField.Text, false);
            };

            _searchField.EditorAction += HandleSearch;

            _searchField.Touch += (sender, e) =>
            {
                _searchField.RequestFocus();
                _searchField.SetSelection(_searchField.Text.Length);
                InputMethodManager imm =
                            (InputMethodManager) Context.GetSystemService(Context.InputMethodService);
                imm.ShowSoftInput(_searchField, ShowFlags.Implicit);
            };

            // The text button and the icon share cancelHandler.
            _cancelButton = FindViewById<Button>(Resource.Id.View_SearchBar_Cancel_Button);
            _cancelButton.SetTextColor(Constants_Android.MITEMEX_GRAY_DARK);
            _cancelButton.Text = AppController.Instance.GetCopy("SEARCH_CANCEL");
            _cancelButton.Click += cancelHandler;

            _cancelIcon = FindViewById<TextView_CustomFont>(Resource.Id.View_SearchBar_Cancel_Icon);
            _cancelIcon.Text = "q";
            _cancelIcon.SetTextColor(Constants_Android.MITEMEX_GRAY_DARK);
            _cancelIcon.Click += cancelHandler;
        }

        private void cancelHandler(object sender, EventArgs e)
        {
            BzLogging.Log("cancelHandler", "DEBUG", false, false);
            try
            {
                // Hides the bar before clearing the text; the clear fires TextChanged, so the
                // controller still receives a search for the empty string with false. Exceptions
                // are logged with their message only.
                HideBar();
                _searchField.Text = "";
            }
            catch (Exception exc)
            {
                BzLogging.Log(exc.Message, "DEBUG", false, false);
            }
        }


    }
}
