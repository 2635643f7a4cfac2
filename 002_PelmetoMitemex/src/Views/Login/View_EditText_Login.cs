/*
 * Reusable login text field that inflates a layout holding a TextInputLayout, an EditText, an
 * arrow icon and a progress loader. OnFinishInflate binds these and exposes them, so card views
 * can toggle the loader and icon and show or clear errors. Tapping the arrow calls
 * FurtherListener.Further and then hides the soft keyboard. FurtherVisible is read only while
 * binding, so it must be set before Initialize runs; the attribute-set constructors leave it
 * false, which hides the arrow.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Pelmeto.Utils;

using Android.Graphics;
using Pelmeto.Mitemex.TextViews;

namespace Pelmeto.Mitemex.Views.Login
{
    public class View_EditText_Login : RelativeLayout
    {
        public bool FurtherVisible { get; set; }

        /// <summary>
        /// Reads the EditText each time it is accessed, so callers get whatever is typed at the
        /// moment of the call.
        /// </summary>
        public string Value => InputField.Text;

        public IFurtherListener FurtherListener { get; set; }

        public AppCompatActivity MyActivity { get; private set; }

        public Android.Support.Design.Widget.TextInputLayout InputLayout { get; protected set; }

        public EditText InputField { get; protected set; }

        public TextView_CustomFont FurtherIcon { get; protected set; }

        public ProgressBar Loader { get; protected set; }

        public View_EditText_Login(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>
        /// MyActivity must be set before Initialize, which inflates with it; the attribute-set
        /// constructors leave it null and so Initialize inflates with Context instead.
        /// </summary>
        public View_EditText_Login(Context context, bool furtherVisible, AppCompatActivity activity) : base(context)
        {
            MyActivity = activity;
            FurtherVisible = furtherVisible;
            Initialize();
        }

        public View_EditText_Login(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public View_EditText_Login(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize();
        }

        public View_EditText_Login(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize();
        }

        public void SetData(string text)
        {
            InputLayout.Hint = text;
        }

        protected void Initialize()
        {
            Inflate(MyActivity?.BaseContext ?? Context, Resource.Layout.layout_EditText_Login, this);
            // Inflating into this view does not call its own OnFinishInflate, so it is invoked
            // here to bind the child views; a subclass that overrides OnFinishInflate has its
            // version run from this call.
            OnFinishInflate();
        }

        public void ShowError(string text)
        {
            Animation animation = AnimationUtils.LoadAnimation(Context, Resource.Animation.shakeError); //load an animation
            InputField.StartAnimation(animation);
            InputLayout.ErrorEnabled = true;
            InputLayout.Error = text;
        }

        public void HideError()
        {
            InputLayout.ErrorEnabled = false;
            InputLayout.Error = "";
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

            InputLayout = FindViewById<Android.Support.Design.Widget.TextInputLayout>(Resource.Id.editText_inputlayout_login);
            InputField = FindViewById<EditText>(Resource.Id.editText_input_login);
            FurtherIcon = FindViewById<TextView_CustomFont>(Resource.Id.editText_furtherIcon_login);
            Loader = FindViewById<ProgressBar>(Resource.Id.editText_loader_login);

            InputField.SetHintTextColor(Constants_Android.MITEMEX_GRAY_DARK);
            InputField.SetTextColor(Constants_Android.MITEMEX_BLUE_SELECTED);

            FurtherIcon.Text = "m"; // FurtherIcon -> Arrow Icon
            FurtherIcon.SetTextColor(Color.Black);
			FurtherIcon.ShowTouch = true;

            // Visibility is decided once here, from the value set before inflation; changing
            // FurtherVisible later does not update the icon.
            FurtherIcon.Visibility = FurtherVisible ? ViewStates.Visible : ViewStates.Gone;
            FurtherIcon.Click += FurtherClicked;

            // The loader starts hidden, and card views swap it with the arrow while a request is
            // in progress.
            Loader.Visibility = ViewStates.Gone;
        }

		protected virtual void FurtherClicked(object sender, EventArgs e)
        {
            if (FurtherListener != null)
            {
                FurtherListener.Further();
                HideKeyBoard();
            }
        }

        protected void HideKeyBoard()
        {
            // Falls back to the Context as an Activity when MyActivity is null; with neither, or
            // with nothing focused, the keyboard is left as it is.
            View view = (MyActivity ?? Context as Android.App.Activity)?.CurrentFocus;
            if (view != null)
            {
                var inputMethodManager = (Android.Views.InputMethods.InputMethodManager)Context.GetSystemService(Context.InputMethodService);
                inputMethodManager.HideSoftInputFromWindow(WindowToken, Android.Views.InputMethods.HideSoftInputFlags.NotAlways);
            }
        }
    }
}
