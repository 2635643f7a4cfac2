/*
 * Password variant of the login field. After the shared layout is bound, its OnFinishInflate
 * override masks the input with PasswordTransformationMethod and labels the keyboard's Done action
 * with the COPY_ENTER copy from AppController. It finds the layout, field and icon views again
 * itself, and keeps the loader and arrow click wiring from the base binding.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Text.Method;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using Pelmeto.Utils;
using Pelmeto.Mitemex.TextViews;
using Pelmeto.Mitemex.BL.Controllers;



namespace Pelmeto.Mitemex.Views.Login
{
    public class View_EditText_Password : View_EditText_Login
    {
        public View_EditText_Password(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public View_EditText_Password(Context context, bool furtherVisible, AppCompatActivity activity) : base(context, furtherVisible, activity)
        {
            initialize();
        }

        public View_EditText_Password(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_EditText_Password(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_EditText_Password(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

            InputLayout = FindViewById<Android.Support.Design.Widget.TextInputLayout>(Resource.Id.editText_inputlayout_login);
            InputField = FindViewById<EditText>(Resource.Id.editText_input_login);
            FurtherIcon = FindViewById<TextView_CustomFont>(Resource.Id.editText_furtherIcon_login);

            InputField.SetHintTextColor(Constants_Android.MITEMEX_GRAY_DARK);
            InputField.SetTextColor(Constants_Android.MITEMEX_BLUE_SELECTED);
            // The label is fetched from AppController's copy at bind time, so
            // AppController.Instance must be ready before this view is built.
            InputField.SetImeActionLabel(AppController.Instance.GetCopy("COPY_ENTER"), ImeAction.Done);

            FurtherIcon.Text = "m"; // FurtherIcon -> Arrow Icon
            // This method only ever hides the arrow and never shows it, so a visible icon depends
            // on the base binding with FurtherVisible true.
            if (!FurtherVisible) FurtherIcon.Visibility = ViewStates.Gone;
            InputField.TransformationMethod = PasswordTransformationMethod.Instance;
        }

        void initialize()
        {
            Inflate(Context, Resource.Layout.layout_EditText_Login, this);
            OnFinishInflate();
        }
    }
}
