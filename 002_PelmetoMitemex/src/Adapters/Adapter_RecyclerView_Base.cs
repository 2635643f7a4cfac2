/*
 * Base RecyclerView adapter that keeps its items in a list and gives subclasses a one-time
 * entrance animation for rows. SetData replaces the whole list and refreshes the view, while the
 * insert and remove methods change the list in place. RunAnimation compares each row's position
 * with the highest position animated so far and with a shared start time, so those two fields
 * carry state across every bind of this adapter. The animations are posted to a Handler on the
 * main looper.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.OS;
using Android.Support.V4.View.Animation;
using Android.Support.V7.Widget;
using Android.Views;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.MyMitemex;
using Pelmeto.Mitemex.Views.FullScreenPager;
using Pelmeto.Mitemex.Views.MyMitemex;

namespace Pelmeto.Mitemex.Adapters
{
    public abstract class Adapter_RecyclerView_Base<T> : RecyclerView.Adapter
    {
        public const int ANIMATION_DELAY_INTERVAL = 0;
        public const int alphaOnStartAnimation = 0;

        /// <summary>
        /// Tick count before which a new animation is held back; RunAnimation sets it to the later
        /// of itself and the current tick.
        /// </summary>
        private long nextAnimationStartTime = 0;
        /// <summary>
        /// Highest position animated so far; -1 lets position 0 animate first. Nothing here lowers
        /// it, so a row scrolled back into view is not animated again.
        /// </summary>
        private int lastAnimatedPosition = -1;
        public const bool animateItemsOnScroll = true;
        public const int defaultItemAnimationDuration = 500;

        protected int itemsNotToAnimate = 0;
        private readonly Handler handler = new Handler(Looper.MainLooper);

        protected void RunAnimation(RecyclerView.ViewHolder targetViewHolder, int position, int duration, AnimationDirection animationDirection)
        {
            var targetView = targetViewHolder.ItemView;
            // Only rows past the last animated one animate; rebinding a lower or equal position
            // leaves the view as it is.
            if (position > lastAnimatedPosition)
            {
                var animationDelay = 0;
                var currentTimestamp = (long)System.Environment.TickCount;

                // The delay is the time left until nextAnimationStartTime, and zero once that has
                // passed. Example: now 1000 and next 1200 give a 200 ms delay, and next stays
                // 1200.
                if (currentTimestamp < nextAnimationStartTime)
                {
                    animationDelay = (int)(nextAnimationStartTime - currentTimestamp);
                }

                nextAnimationStartTime = currentTimestamp + animationDelay;

                // The view starts transparent and 500 pixels from its final place, so it stays
                // hidden until the posted animation runs.
                targetView.Alpha = 0f;
                switch (animationDirection)
                {
                    case AnimationDirection.UpFromBottom:
                        targetView.TranslationY = 500;
                        break;
                    case AnimationDirection.DownFromTop:
                        targetView.TranslationY = -500;
                        break;
                    case AnimationDirection.InFromLeft:
                        targetView.TranslationX = 500;
                        break;
                    case AnimationDirection.InFromRight:
                        targetView.TranslationX = -500;
                        break;        
                }

                handler.PostDelayed(() =>
                    {
                        switch (animationDirection)
                        {
                            case AnimationDirection.UpFromBottom:
                            case AnimationDirection.DownFromTop:
                            targetView.Animate().Alpha(1f)
                                .TranslationY(0).SetDuration(duration);
                                break;
                            case AnimationDirection.InFromLeft:
                            case AnimationDirection.InFromRight:
                                targetView.Animate().Alpha(1f)
                                .TranslationX(0).SetDuration(duration);
                                break;
                        }
                    // Animate() returns the view's single ViewPropertyAnimator, so the
                    // interpolator and Start apply to the alpha and translation set just above.
                    targetView.Animate()
                            .SetInterpolator(new LinearOutSlowInInterpolator());
                    targetView.Animate().Start();
                }, animationDelay);
                lastAnimatedPosition = position;
            }
        }

        public Context Context { get; set; }
        public string Tag_Picasso { get; private set; }
        public virtual AnimationDirection AnimationDirection { get { return AnimationDirection.DownFromTop; } }

        public IList<T> AdapterItems { get; set; }

        protected Adapter_RecyclerView_Base()
        {

        }

        public virtual void SetData(IEnumerable<T> items, String TAG_PICASSO)
        {
            // A null sequence becomes an empty list, so AdapterItems is never null after this.
            AdapterItems = items?.ToList() ?? new List<T>();
            Tag_Picasso = TAG_PICASSO;
            NotifyDataSetChanged();
        }

        public void SetData(IEnumerable<T> items)
        {
            // Keeps whatever Picasso tag the last SetData call stored.
            SetData(items, Tag_Picasso);
        }

        public void InsertItem(int position, T data)
        {
            AdapterItems.Insert(position, data);
            NotifyItemInserted(position);
        }

        public void InsertRange(int position, IList<T> data)
        {
            var itemPlace = position;
            foreach (var item in data)
            {
                AdapterItems.Insert(itemPlace, item);
                itemPlace++;
            }
        }

        public void RemoveItem(T data)
        {
            // If data is not in the list, IndexOf gives -1, which RemoveAt rejects with an
            // exception.
            var position = AdapterItems.IndexOf(data);
            AdapterItems.RemoveAt(position);
            NotifyItemRemoved(position);
        }

        public void RemoveAt(int position)
        {
            AdapterItems.RemoveAt(position);
            NotifyItemRemoved(position);
        }
    }
}
