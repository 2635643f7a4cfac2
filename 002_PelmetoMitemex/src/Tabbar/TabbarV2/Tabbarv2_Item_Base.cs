/*
 * Represents one tab in the bar, inflated from a layout whose root is this class. OnFinishInflate
 * finds the icon, badge and title text views, sets their fonts and subscribes to Click, which
 * reports SequenceNumber to Listener_TabbarItemClicked. SetData stores the record and fills badge,
 * icon and title from it; each of the other setters changes one view.
 */
using System;
using Pelmeto.Mitemex.BL.VO;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Pelmeto.Mitemex.TextViews;
using Android.Views;
using Pelmeto.Utils;
using Android.Graphics;

namespace Pelmeto.Mitemex.Tabbar.TabbarV2
{
    public class Tabbarv2_Item_Base : RelativeLayout
    {
        #region Properties

        /// <summary>
        /// Must be set before the first click, since the click handler calls it without a check.
        /// </summary>
        public ITabbarItemListener Listener_TabbarItemClicked { get; set; }

        public TabBarButtonVO TabbarItem { get; set; }

        /// <summary>
        /// The tab icon is a text view: its text comes from ThumbFontIcon and is drawn with
        /// TYPEFACE_MITEMEX.
        /// </summary>
        public TextView TabbarImage { get; set; }
        public TextView Tabbar_Tag { get; set; }
        public TextView Tabbar_Text { get; set; }

        public virtual bool Selectable { get { return true; } }

        /// <summary>
        /// Position of this tab in the bar's list, passed back on click.
        /// </summary>
        public int SequenceNumber { get; set; }
        #endregion Properties

        #region Constructors
        public Tabbarv2_Item_Base(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }
        public Tabbarv2_Item_Base(Context context) : base(context)
        {
            Initialize();
        }

        public Tabbarv2_Item_Base(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        #endregion Constructors

        #region Methods

        protected void Initialize()
        {

        }

        /// <summary>
        /// All three text views must already exist, so this only works after OnFinishInflate has
        /// run.
        /// </summary>
        public void SetData(TabBarButtonVO item)
        {
            TabbarItem = item;
            SetBadgeImage(item.BadgeNr);
            SetTabImage(item.ThumbFontIcon);
            SetTabText(item.Title);
        }

        public virtual void UpdateView()
        {
            return;
        }

        public void SetTabText(string title)
        {
            Tabbar_Text.Text = title;
        }

        public void SetTabImage(string text)
        {
            TabbarImage.Text = text;
        }

        /// <summary>
        /// A count of 0 hides the badge and any other value shows it as text, so 5 shows "5";
        /// Invisible keeps the badge's space, so the tab does not shift.
        /// </summary>
        public void SetBadgeImage(int resource)
        {
            Tabbar_Tag.Text = resource.ToString();
            Tabbar_Tag.Visibility = resource == 0 ? ViewStates.Invisible : ViewStates.Visible;
        }

        public void SetTabImageHidden(bool hidden)
        {
            TabbarImage.Visibility = hidden ? ViewStates.Invisible : ViewStates.Visible;
        }

        public void SetTabBadgeHidden(bool hidden)
        {
            Tabbar_Tag.Visibility = hidden ? ViewStates.Invisible : ViewStates.Visible;
        }

        /// <summary>
        /// Only clickable items change colour: blue when selected, white otherwise.
        /// </summary>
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

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
            TabbarImage = FindViewById<TextView_CustomFont>(Resource.Id.Tabbar_TabImage);
            Tabbar_Tag = FindViewById<TextView_CustomFont>(Resource.Id.Tabbar_Tag);
            Tabbar_Text = FindViewById<TextView_CustomFont>(Resource.Id.Tabbar_TabText);

            TabbarImage.SetTypeface(Constants_Android.TYPEFACE_MITEMEX, TypefaceStyle.Normal);
            Tabbar_Tag.SetTypeface(Constants_Android.TYPEFACE_LIGHT, TypefaceStyle.Normal);
            Tabbar_Text.SetTypeface(Constants_Android.TYPEFACE_LIGHT, TypefaceStyle.Normal);
            // Adds 2 pixels of extra spacing between title lines, with a multiplier of 1.
            Tabbar_Text.SetLineSpacing(2, 1);

            Click += TabbarItem_Click;
        }
        #endregion Methods

        private void TabbarItem_Click(object sender, System.EventArgs e)
        {
            Listener_TabbarItemClicked.TabbarItemClicked(SequenceNumber);
        }
    }
}
