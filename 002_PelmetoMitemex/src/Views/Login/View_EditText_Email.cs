/*
 * Email variant of the login input field that adds only validation. CheckOnError tests the current
 * text against Android's email-address pattern, then either shows an error on the field or clears
 * the error state, and returns whether the text matched.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Support.V7.App;
using Android.Util;

namespace Pelmeto.Mitemex.Views.Login
{
    public class View_EditText_Email : View_EditText_Login
    {
        public View_EditText_Email(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public View_EditText_Email(Context context, bool furtherVisible, AppCompatActivity activity) : base(context, furtherVisible, activity)
        {

        }

        public View_EditText_Email(Context context, IAttributeSet attrs) : base(context, attrs)
        {

        }

        public View_EditText_Email(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {

        }

        public View_EditText_Email(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {

        }

        public bool CheckOnError()
        {
            bool validEmail = isValidEmail();
            if (!validEmail)
            {
                ShowError(InputField.Text);
            }
            else
            {
                InputLayout.ErrorEnabled = false;
            }
            return validEmail;
        }

        bool isValidEmail()
        {
            bool isValidEmail = Android.Util.Patterns.EmailAddress.Matcher(InputField.Text).Matches();
            return isValidEmail;
        }
    }
}
