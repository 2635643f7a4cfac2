// Stand-in for the Android design support library's android.support.design.widget (Xamarin.Android.Support.Design): only the members the app calls.
using System;

namespace Android.Support.Design.Widget
{
    using Android.Content;
    using Android.Runtime;
    using Android.Util;
    using Android.Views;
    using Android.Widget;

    /// <summary>Wraps an EditText (its child) with a floating hint and an error text.</summary>
    public class TextInputLayout : LinearLayout
    {
        string error;
        bool errorEnabled;

        public TextInputLayout(Context context) : base(context) { Orientation = Orientation.Vertical; }
        public TextInputLayout(Context context, IAttributeSet attrs) : base(context, attrs) { Orientation = Orientation.Vertical; }
        public TextInputLayout(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr) { Orientation = Orientation.Vertical; }
        protected TextInputLayout(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer) { }

        /// <summary>The EditText added as this layout's child.</summary>
        public virtual EditText EditText { get; private set; }

        public virtual string Hint { get; set; }

        /// <summary>Turning it off removes the error text.</summary>
        public virtual bool ErrorEnabled
        {
            get => errorEnabled;
            set
            {
                errorEnabled = value;
                if (!value) error = null;
            }
        }

        /// <summary>The error text shown under the field; setting a non-empty one turns errors on.</summary>
        public virtual string Error
        {
            get => errorEnabled ? error : null;
            set
            {
                if (!string.IsNullOrEmpty(value) && !errorEnabled) ErrorEnabled = true;
                error = value;
            }
        }

        public override void AddView(View child, int index, ViewGroup.LayoutParams @params)
        {
            if (child is EditText editText)
            {
                if (EditText != null) throw new ArgumentException("We already have an EditText, can only have one");
                EditText = editText;
                if (Hint == null) Hint = editText.Hint;
            }
            base.AddView(child, index, @params);
        }
    }
}
