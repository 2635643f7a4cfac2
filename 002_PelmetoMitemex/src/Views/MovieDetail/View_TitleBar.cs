using Android.Content;
using Android.Util;
using Android.Widget;

namespace Pelmeto.Mitemex.Views.MovieDetail
{
    /// <summary>
    /// This is a View_TitleBar.
    /// </summary>
    public class View_TitleBar : RelativeLayout
    {
        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        /// <value>The title.</value>
        public TextView Title { get; set; }


        /// <summary>
        /// Gets or sets a value indicating whether this instance is hidden.
        /// </summary>
        /// <value><c>true</c> if this instance is hidden; otherwise, <c>false</c>.</value>
        public bool IsHidden { get; set; }

        /// <summary>
        /// Gets or sets the height of the initial.
        /// </summary>
        /// <value>The height of the initial.</value>
        public int InitialHeight { get; set; }

        public View_TitleBar(System.IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

        public View_TitleBar(Context context) : base(context)
        {
            initialize();
        }

        public View_TitleBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_TitleBar(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_TitleBar(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        /// <summary>
        /// Makes the smaller.
        /// </summary>
        /// <param name="amount">Amount.</param>
        public void MakeSmaller(int amount)
        {
            // Needs LayoutParameters to be set, so the bar must already be attached to a parent or
            // be inflated with layout parameters.
            LayoutParameters.Height -= amount;
            if(LayoutParameters.Height <= 0)
            {
                LayoutParameters.Height = 0;
                IsHidden = true;
            }
        }

        /// <summary>
        /// Makes the bigger.
        /// </summary>
        /// <param name="amount">Amount.</param>
        public void MakeBigger(int amount)
        {
            LayoutParameters.Height += amount;
            if(LayoutParameters.Height >= InitialHeight)
            {
                LayoutParameters.Height = InitialHeight;
                IsHidden = false;
            }
        }

        /// <summary>
        /// Sets the hidden.
        /// </summary>
        public void SetHidden()
        {
            LayoutParameters.Height = 0;
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            Title = FindViewById<TextView>(Resource.Id.title_text);
        }

        private void initialize()
        {
            // GetDimension returns pixels as a float; the cast cuts off the fraction, so 56.7
            // becomes 56.
            InitialHeight = (int)Context.Resources.GetDimension(Resource.Dimension.titlebar_height);
        }
    }
}
