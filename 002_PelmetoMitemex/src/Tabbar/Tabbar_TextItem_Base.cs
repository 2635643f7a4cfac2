/*
 * Text-only tab view that fills itself at run time: SetLayout inflates a layout into this view and
 * finds its title text view, which SetTabText and SetSelected then write to.
 * Tabbar_TextItemWrapper and Tabbar_MyMitemex_Bottom drive it.
 */
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Utils;
using System;

namespace Pelmeto.Mitemex.Tabbar
{
    public class Tabbar_TextItem_Base : RelativeLayout
    {
        #region Public Properties and Fields

        public TextView Tabbar_Text { get; set; }

        #region Class Interface

        public virtual Boolean Clicked { get { return true; } }

        #endregion

		/// <summary>
		/// Last layout id given to SetLayout, stored before inflation is tried.
		/// </summary>
		public virtual int ItemLayout { get; private set; }

        #endregion
        #region Constructors

        public Tabbar_TextItem_Base(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Tabbar_TextItem_Base(Context context)
            : base(context)
        {
            initialize();
        }

        public Tabbar_TextItem_Base(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            initialize();
        }

        public Tabbar_TextItem_Base(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public Tabbar_TextItem_Base(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }
        #endregion

        #region Class Interface

        /// <summary>
        /// Needs a successful SetLayout first, since Tabbar_Text is only assigned there.
        /// </summary>
        public void SetTabText(String title)
        {
            Tabbar_Text.Text = title;
        }


        /// <summary>
        /// Has no effect when the item is not clickable, as with Tabbar_Item_MyMitemex.
        /// </summary>
        public void SetSelected(bool selected)
        {
            if (Clickable)
            {
                if (selected)
                {
                    Tabbar_Text.SetTextColor(Constants_Android.MITEMEX_BLUE_SELECTED);
                }
                else
                {
                    Tabbar_Text.SetTextColor(Constants_Android.MITEMEX_WHITE);
                }
            }
        }
        
        public virtual void SetLayout(int layout)
        {
			ItemLayout = layout;
            try
            {
                // With this as root, the layout's views become children of this item, and only the
                // title view is looked up afterwards.
                Inflate(Context, layout, this);
                Tabbar_Text = FindViewById<TextView>(Resource.Id.Tabbar_TabText);
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so a failed SetLayout leaves Tabbar_Text as
                // it was and the caller carries on.
                BzLogging.SendException(ex, "");
            }
        }
        #endregion

        void initialize()
        {
        }

    }
}
