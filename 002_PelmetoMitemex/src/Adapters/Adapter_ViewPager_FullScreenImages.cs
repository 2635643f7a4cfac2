/*
 * ViewPager adapter for a full-screen gallery that builds an image or video page for each media
 * item. Pages are kept both in MyQeue, ordered left to right, and in pageViews by position.
 * OnPageSelected and InstantiateItem share previousPosition and selectedPosition. A video page
 * gets its data at creation only while previousPosition is still 0, and otherwise only when its
 * page is selected. A page built while not selected, and the first queued page after a selection
 * away from position 0, has its video stopped.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Support.V4.View;
using Android.Views;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Media;
using Pelmeto.Mitemex.Views;
using Pelmeto.Mitemex.Views.FullScreenPager;
using Java.Lang;

namespace Pelmeto.Mitemex.Adapters
{
    public class Adapter_ViewPager_FullScreenImages : PagerAdapter
    {
        private LinearLayout_Base currentView;

        public Context Context { get; set; }
        public IList<BaseMediaVO> MediaItems { get; set; }
        /// <summary>
        /// Live page layouts in pager order: a new page goes to the end when it is right of
        /// previousPosition and to the front otherwise.
        /// </summary>
        public IList<LinearLayout_Base> MyQeue { get; set; }

        FullScreen_Video videoView;

        /// <summary>
        /// Maps a page position to its layout so OnPageSelected can find the video page to load.
        /// </summary>
        Dictionary<int, LinearLayout_Base> pageViews = new Dictionary<int, LinearLayout_Base>();

        int previousPosition;
        int selectedPosition;

        public Adapter_ViewPager_FullScreenImages(IList<BaseMediaVO> mediaItems, Context context)
        {
            MediaItems = mediaItems;
            Context = context;
            MyQeue = new List<LinearLayout_Base>();
        }

        public void OnPageSelected(int position)
        {
            selectedPosition = position;
            // The first selection can come before any page exists (the pager's initial item). Then
            // there is nothing to update, and previousPosition stays 0 so that video pages get
            // their data when they are created.
            if (MyQeue.Count == 0)
                return;
            // When the position is out of range of the media items, fall back to the last page.
            // Give up only when there are no media items.
            if (!MediaItems.InRange(position))
            {
                if (MediaItems.InRange(MediaItems.Count - 1))
                    position = MediaItems.Count - 1;
                else
                    return;
            }


            var item = MediaItems[position];
            if (item == null) return;

            // Video pages created after the first move only get their media here, when they are
            // selected.
            if (item is VideoMediaVO)
            {
                LinearLayout_Base page;
                if (pageViews.TryGetValue(position, out page) && page?.GetType() == typeof(FullScreen_Video))
                    (page as FullScreen_Video)?.SetData(item);
            }

            // After a move off the first page, the leftmost queued page is stopped if it is a
            // video.
            if (position != 0 && MyQeue.Count > 0)
            {
                checkIsVideo(MyQeue[0]);
            }

            previousPosition = position;
        }

        public override Java.Lang.Object InstantiateItem(ViewGroup container, int position)
        {
            var item = MediaItems[position];
            LinearLayout_Base layout = null;

            if (item.Type == BaseMediaVO.MediaType.IMAGE)
            {
                layout = new FullScreen_Image(Context);

                ((FullScreen_Image)layout).SetData(item);
            }
            else if (item.Type == BaseMediaVO.MediaType.VIDEO)
            {
                videoView = new FullScreen_Video(Context);
                // previousPosition stays 0 until a selection is made while pages exist, so only
                // videos built before then load at once.
                if (previousPosition == 0)
                {
                    videoView.SetData(item);
                }
                layout = (LinearLayout_Base)videoView;
            }

            if (position > previousPosition)
            {
                MyQeue.Add(layout);
            }
            else
            {
                MyQeue.Insert(0, layout);
            }

            // A page built off-screen has any video stopped straight away.
            if (selectedPosition != position)
            {
                checkIsVideo(layout);
            }

            pageViews[position] = layout;

            currentView = layout;

            container.AddView(layout);

            return layout;
        }

        public override IParcelable SaveState()
        {
            return null;
        }

        public override void DestroyItem(ViewGroup container, int position, Java.Lang.Object obj)
        {
            // Views are removed from the end matching the direction of travel. A page to the right
            // is removed as the destroyed page object itself.
            pageViews.Remove(position);
            if (position > previousPosition)
            {
                container.RemoveView((View)obj);
                MyQeue.Remove(obj as LinearLayout_Base);
            }
            else
            {
                container.RemoveView(MyQeue[0]);
                MyQeue.RemoveAt(0);
            }
        }

        public override bool IsViewFromObject(View view, Java.Lang.Object objectValue)
        {
            return view == objectValue;
        }

        public override int Count => MediaItems.Count;

        /// <summary>
        /// Calls StopVideo(false) on video pages and leaves image pages alone.
        /// </summary>
        void checkIsVideo(LinearLayout_Base layout)
        {
            if (layout is FullScreen_Video)
            {
                ((FullScreen_Video)layout).StopVideo(false);
            }
        }
    }
}
