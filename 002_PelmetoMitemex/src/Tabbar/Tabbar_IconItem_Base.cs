/*
 * Icon-and-text tab view that fills itself at run time: SetLayout inflates a given layout into
 * this view, finds the icon, badge and title text views, and sets the icon font on the first two.
 * The setters and SetSelected then write to those views, so SetLayout must succeed first.
 * Tabbar_IconItemWrapper drives it, wiring clicks and filling text from a record.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Android.Views;
using Pelmeto.Mitemex.TextViews;
using Pelmeto.Utils;
using Android.Graphics;

namespace Pelmeto.Mitemex.Tabbar
{
    public class Tabbar_IconItem_Base : RelativeLayout
    {
        #region Public Properties and Fields

        public TextView TabbarImage { get; set; }
        public TextView Tabbar_Tag { get; set; }
        public TextView Tabbar_Text { get; set; }

        #region Class Interface

        public virtual Boolean Selectable { get { return true; } }

		#endregion

		/// <summary>
		/// Holds the last layout id passed to SetLayout, recorded even if inflation then fails.
		/// </summary>
		public virtual int ItemLayout { get; private set; }

        #endregion
        #region Constructors

        public Tabbar_IconItem_Base(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public Tabbar_IconItem_Base(Context context)
            : base(context)
        {
            initialize();
        }

        public Tabbar_IconItem_Base(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            initialize();
        }

        public Tabbar_IconItem_Base(Context context, IAttributeSet attrs, int defStyleAttr)
            : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public Tabbar_IconItem_Base(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes)
            : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }
        #endregion

        #region Class Interface

        public void SetTabText(String title)
        {
            Tabbar_Text.Text = title;
        }

        public void SetTabImage(String text)
        {
            TabbarImage.Text = text;
        }

        /// <summary>
        /// Unlike the badge setter of the V2 item, this only sets the text and leaves visibility to
        /// SetTabBadgeHidden.
        /// </summary>
        public void SetBadgeImage(int resource)
        {
            Tabbar_Tag.Text = resource.ToString();
        }

        public void SetTabImageHidden(bool hidden)
        {
            // Gone removes the view from layout, so the remaining views close the gap.
            TabbarImage.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
        }

        public void SetTabBadgeHidden(bool hidden)
        {
            Tabbar_Tag.Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
        }

        public void SetSelected(bool selected)
        {
            if (Clickable)
            {
                if (selected)
                {
                    TabbarImage.SetTextColor(Constants_Android.MITEMEX_BLUE_SELECTED);
                    Tabbar_Text.SetTextColor(Constants_Android.MITEMEX_BLUE_SELECTED);
                }
                else
                {
                    TabbarImage.SetTextColor(Constants_Android.MITEMEX_WHITE);
                    Tabbar_Text.SetTextColor(Constants_Android.MITEMEX_WHITE);
                }
            }
        }

        public virtual void SetLayout(int layout)
        {
            ItemLayout = layout;
            try
            {
                // Passing this as root attaches the inflated children to this view, so the
                // FindViewById calls below search them.
                Inflate(Context, layout, this);
                TabbarImage = FindViewById<TextView_CustomFont>(Resource.Id.Tabbar_TabImage);
                Tabbar_Tag = FindViewById<TextView_CustomFont>(Resource.Id.Tabbar_Tag);
                Tabbar_Text = FindViewById<TextView_CustomFont>(Resource.Id.Tabbar_TabText);

                TabbarImage.SetTypeface(Constants_Android.TYPEFACE_MITEMEX, TypefaceStyle.Normal);
                // Icon and badge both use TYPEFACE_MITEMEX; the title keeps the font from its
                // layout.
                Tabbar_Tag.SetTypeface(Constants_Android.TYPEFACE_MITEMEX, TypefaceStyle.Normal);

            }
            catch (Exception ex)
            {
                // Any failure is logged and swallowed; fields not yet assigned stay unset, and
                // later setters then fail on them.
                BzLogging.SendException(ex, "");
            }
        }
        #endregion

        void initialize()
        {
        }        
    }
}
