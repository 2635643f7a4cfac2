/*
 * Wrappers that bind a tab view to its record and to its index in a bar. Each constructor stores
 * the listener, index, view and record, and subscribes to the view's Click, so a click calls the
 * listener with SequenceNumber. It also copies the record onto the view: the icon wrapper sets
 * badge, icon and title, the text wrapper only the title. The view's SetLayout must have run
 * first, since these setters write to its text views.
 */
using System;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Utils;
using Android.Views;

namespace Pelmeto.Mitemex.Tabbar
{
    #region Class Tabbar_IconItemWrapper

    public class Tabbar_IconItemWrapper : Tabbar_ItemWrapper_Base
    {
        #region Public Properties and Fields

        public ITabbarItemListener Listener_TabbarItemClicked { get; set; }
        /// <summary>
        /// Fixed when the wrapper is built; it is the value passed to the listener on click.
        /// </summary>
        public override int SequenceNumber { get; set; }
        public Tabbar_IconItem_Base TabbarItem { get; private set; }
        public TabBarButtonVO TabbarViewModel { get; private set; }
        public TabBarButtonVO TabbarVO { get; set; }

        #endregion
        #region Constructors

        /// <summary>
        /// Each wrapper built on the same view adds another Click handler, so two wrappers on one
        /// view would report two clicks.
        /// </summary>
        public Tabbar_IconItemWrapper(ITabbarItemListener listener, int number, Tabbar_IconItem_Base item, TabBarButtonVO viewmodel)
        {
            Listener_TabbarItemClicked = listener;
            SequenceNumber = number;
            TabbarItem = item;
            TabbarViewModel = viewmodel;

            initialize();

            updateViewModel();
        }

        public void SetTabImageHidden(bool hidden)
        {
            TabbarItem.SetTabImageHidden(hidden);
        }

        public void SetTabBadgeHidden(bool hidden)
        {
            TabbarItem.SetTabBadgeHidden(hidden);
        }

        #endregion
        void TabbarItem_Click(object sender, EventArgs e)
        {
            Listener_TabbarItemClicked.TabbarItemClicked(SequenceNumber);
        }

        void initialize()
        {
            TabbarItem.Click += TabbarItem_Click;
        }

        void updateViewModel()
        {
            TabbarItem.SetBadgeImage(TabbarViewModel.TabBarNr);
            TabbarItem.SetTabImage(TabbarViewModel.ThumbFontIcon);
            TabbarItem.SetTabText(TabbarViewModel.Title);
        }



    }

    #endregion

    #region Class Tabbar_TextItemWrapper

    public class Tabbar_TextItemWrapper : Tabbar_ItemWrapper_Base
    {
        #region Public Properties and Fields

        public ITabbarItemListener Listener_TabbarItemClicked { get; set; }
        public override int SequenceNumber { get; set; }
        public Tabbar_TextItem_Base TabbarItem { get; private set; }
        public TabBarButtonVO TabbarViewModel { get; private set; }
        public TabBarButtonVO TabbarVO { get; set; }

        #endregion
        #region Constructors

        public Tabbar_TextItemWrapper(ITabbarItemListener listener, int number, Tabbar_TextItem_Base item, TabBarButtonVO viewmodel)
        {
            Listener_TabbarItemClicked = listener;
            SequenceNumber = number;
            TabbarItem = item;
            TabbarViewModel = viewmodel;

            initialize();

            updateViewModel();
        }

        #endregion
        void TabbarItem_Click(object sender, EventArgs e)
        {
            Listener_TabbarItemClicked.TabbarItemClicked(SequenceNumber);
        }

        void initialize()
        {
            TabbarItem.Click += TabbarItem_Click;
        }

        /// <summary>
        /// Only the title is copied, because a text item has no icon or badge view.
        /// </summary>
        void updateViewModel()
        {
            TabbarItem.SetTabText(TabbarViewModel.Title);
        }
    }

    #endregion

    /// <summary>
    /// Common base that lets code handle icon and text wrappers alike by their SequenceNumber.
    /// </summary>
    public abstract class Tabbar_ItemWrapper_Base
    {
        public abstract int SequenceNumber { get; set; }
    }
}
