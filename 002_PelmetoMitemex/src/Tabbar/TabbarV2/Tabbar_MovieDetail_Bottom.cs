/*
 * Bottom tab bar for the movie detail screen, built on TabbarV2_Base. SetTabbar supplies the
 * button data and redraws. SetData then shows or hides the bar and, for each movie, the tabs
 * numbered 0 and 2 along with their colours. A click reports the tab's TabBarNr rather than its
 * position, and growing the bar also stretches each item to the tallest height reached so far.
 * Most actions do nothing while HasVisibleTabItems is false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Utils;
using Button = Android.Widget.Button;

namespace Pelmeto.Mitemex.Tabbar.TabbarV2
{
    public class Tabbar_MovieDetail_Bottom : TabbarV2_Base
    {
        private int maxHeight;

        public override int TabLayout => Resource.Layout.tabbar_moviedetail_bottom;

        public Tabbar_MovieDetail_Bottom(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public Tabbar_MovieDetail_Bottom(Context context) : base(context)
        {
        }

        public Tabbar_MovieDetail_Bottom(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        /// <summary>
        /// Out-of-range positions are ignored. The listener gets the item's TabBarNr while
        /// SelectedPosition keeps the list position: clicking position 1, whose item has TabBarNr
        /// 2, reports 2 and selects 1.
        /// </summary>
        public override void TabbarItemClicked(int sequenceNumber)
        {
            if (sequenceNumber >= 0 && sequenceNumber < TabbarList.Count && HasVisibleTabItems)
            {
                TabbarClickedListener.TabbarItemClicked(TabbarList[sequenceNumber].TabbarItem.TabBarNr);
                SelectedPosition = sequenceNumber;
            }
        }

        /// <summary>
        /// Shrinking only reaches the base class, so the item heights set in MakeBigger stay as
        /// they are.
        /// </summary>
        public override void MakeSmaller(int amount)
        {
            if (HasVisibleTabItems)
            {
                base.MakeSmaller(amount);
            }
        }

        /// <summary>
        /// maxHeight starts at 0 and only rises, so items are resized only when the new height is
        /// above every earlier one. Example: a height of 100 grown by 20 sets each item to 120, and
        /// a later growth to 110 leaves them at 120.
        /// </summary>
        public override void MakeBigger(int amount)
        {
            if (HasVisibleTabItems)
            {
                int newHeight = LayoutParameters.Height + amount;
                if (maxHeight < newHeight)
                {
                    maxHeight = newHeight;
                    foreach (var item in TabbarList)
                    {
                        ViewGroup.LayoutParams lp = item.LayoutParameters;
                        lp.Height = newHeight;
                        item.LayoutParameters = lp;
                    }
                }
                base.MakeBigger(amount);
            }
        }

        public void SetTabbar(IList<TabBarButtonVO> items)
        {
            TabbarListDataObjects = items;
            RedrawItems();
        }

        /// <summary>
        /// When MustShowAdditionalInfo is set, tabs 0 and 2 are made visible; tab 0 is coloured by
        /// AddedToWatchedList and tab 2 by IsFavorite. Otherwise both become Invisible, which keeps
        /// their layout space. Without visible tab items the whole bar is Invisible.
        /// </summary>
        public void SetData(MovieDetailVO movieDetail)
        {
            if (HasVisibleTabItems)
            {
                Visibility = ViewStates.Visible;
                if (movieDetail.MustShowAdditionalInfo)
                {
                    setTabHidden(TabbarList.FirstOrDefault(x => x.TabbarItem.TabBarNr == 0), true);
                    setTabHidden(TabbarList.FirstOrDefault(x => x.TabbarItem.TabBarNr == 2), true);
                    // Tab 0 is looked up again after it has been shown. A missing tab was already
                    // reported by setTabHidden and is skipped here.
                    var shareItem = TabbarList.ToList().FirstOrDefault(x => x.TabbarItem.TabBarNr == 0);
                    if (shareItem != null && movieDetail.AddedToWatchedList)
                    {
                        //Set the tabbar color to yellow
                        shareItem.TabbarImage.SetTextColor(Constants_Android.MITEMEX_YELLOW);
                    }
                    else if (shareItem != null)
                    {
                        //Set the tabbar color to white
                        shareItem.TabbarImage.SetTextColor(Constants_Android.MITEMEX_WHITE);
                    }
                    var movieListItem = TabbarList.FirstOrDefault(x => x.TabbarItem.TabBarNr == 2);
                    if (movieListItem != null && movieDetail.IsFavorite)
                    {
                        //set tabbat color to red
                        movieListItem.TabbarImage.SetTextColor(Constants_Android.MITEMEX_RED);
                    }
                    else if (movieListItem != null)
                    {
                        //Set the movieLust to white
                        movieListItem.TabbarImage.SetTextColor(Constants_Android.MITEMEX_WHITE);
                    }
                }
                else
                {
                    setTabHidden(TabbarList.FirstOrDefault(x => x.TabbarItem.TabBarNr == 0), false);
                    setTabHidden(TabbarList.FirstOrDefault(x => x.TabbarItem.TabBarNr == 2), false);
                }
            }
            else
            {
                Visibility = ViewStates.Invisible;
            }
        }

        /// <summary>
        /// The listener removes itself after the first layout pass. API levels below 16 offer only
        /// the older RemoveGlobalOnLayoutListener method.
        /// </summary>
        public override void OnGlobalLayout()
        {
            if ((int)Android.OS.Build.VERSION.SdkInt < 16)
            {
                ViewTreeObserver.RemoveGlobalOnLayoutListener(this);
            }
            else
            {
                ViewTreeObserver.RemoveOnGlobalLayoutListener(this);
            }
        }

        protected override void LoadTabbarListDataObjects()
        {
            
        }

        /// <summary>
        /// The flag sets visibility directly: true gives Visible and false gives Invisible. A null
        /// item is reported to BzLogging as an exception and is not thrown.
        /// </summary>
        private void setTabHidden(Tabbarv2_Item_Base item, bool visible = false)
        {
            if (item != null)
            {
                item.Visibility = visible ? ViewStates.Visible : ViewStates.Invisible;
            }
            else
            {
                BzLogging.SendException(new Exception($"LOG: {"tabbar item is null in settabhidden"}"), "");
            }
        }
    }
}
