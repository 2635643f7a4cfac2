/*
 * A blurred image view that shifts its picture vertically as its row moves through a RecyclerView.
 * The listener supplies row height, row top, list height and list top. The offset comes from where
 * the row sits relative to the list's midpoint, scaled by parallaxRatio, and moveTo applies it
 * through the image matrix on the UI dispatcher. SetFrame recomputes the offset on every layout
 * frame. OnMeasure retries DoTranslate until it succeeds, and Reuse re-arms that retry for a
 * recycled view.
 */
using System.Threading;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.Views.ImageViews;

namespace Pelmeto.Mitemex.CustomRecyclerViews
{
    public class ParallaxImageView : ImageView_Blurred
    {
        /// <summary>
        /// The getter always reports 15, whatever was last assigned. The setter still passes the
        /// value to the base class.
        /// </summary>
        public override int BlurRadius
        {
            get
            {
                return 15;
            }
            set
            {
                base.BlurRadius = value;
            }
        }

        private const float DEFAULT_PARALLAX_RATIO = 2;

        private float parallaxRatio = DEFAULT_PARALLAX_RATIO;
        /// <summary>
        /// This stays true until a DoTranslate call succeeds, so measuring keeps retrying the move.
        /// </summary>
        private bool needToTranslate = true;
        /// <summary>
        /// A value of -1 means the listener has not yet supplied that measurement.
        /// </summary>
        private int rowHeight = -1;
        private int rowYPos = -1;
        private int recyclerViewHeight = -1;
        private int recyclerViewYPos = -1;
        private IParallaxImageListener listener;

        public ParallaxImageView(Context context) : base(context)
        {
            init(context, null);
        }

        public ParallaxImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            init(context, attrs);
        }

        public void Reuse()
        {
            needToTranslate = true;
        }

        public bool DoTranslate()
        {
            // Returning false, whether there is no drawable or no listener, leaves needToTranslate
            // set, so the next measure tries again.
            if (this.Drawable == null) return false;

            if (GetListener() != null)
            {
                getValues();
                calculateAndMove();
            }
            else
                return false;

            return true;
        }

        public void SetParallaxRatio(float parallaxRatio)
        {
            this.parallaxRatio = parallaxRatio;
        }

        public IParallaxImageListener GetListener()
        {
            return listener;
        }

        public void SetListener(IParallaxImageListener listener)
        {
            this.listener = listener;
            // The parallax move goes through ImageMatrix, which only takes effect with the Matrix
            // scale type; views without a listener keep centre-crop.
            this.SetScaleType(ImageView.ScaleType.Matrix);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);

            if (needToTranslate)
                needToTranslate = !DoTranslate();
        }

        protected override bool SetFrame(int l, int t, int r, int b)
        {
            bool changed = base.SetFrame(l, t, r, b);

            if (GetListener() != null)
            {
                getValues();

                // For example, with list top 0, list height 1000, row top 300, row height 200 and
                // ratio 2: the half size is 200, the extra height is 200, yTranslate is 80 and the
                // move is -60. A list height of 0 makes the float division infinite.
                var viewPortHalfSize = (recyclerViewYPos + recyclerViewHeight) * 0.5f - rowYPos;
                int imageHeight = rowHeight * 2;
                var correctImageHeight = imageHeight - rowHeight;
                float yTranslate = ((viewPortHalfSize / recyclerViewHeight) * correctImageHeight) * parallaxRatio;
                moveTo((yTranslate * 0.5f) - (correctImageHeight * 0.5f));
            }
            return changed;
        }

        private void init(Context context, IAttributeSet attrs)
        {
            this.SetScaleType(ImageView.ScaleType.CenterCrop);
            if (attrs != null)
            {
                var typedArray = context.ObtainStyledAttributes(attrs, global::Mitemex.Droid.Resource.Styleable.ParallaxImageView, 0, 0);
                // A parallaxRatio attribute in XML overrides the default of 2.
                parallaxRatio = typedArray.GetFloat(global::Mitemex.Droid.Resource.Styleable.ParallaxImageView_parallaxRatio, DEFAULT_PARALLAX_RATIO);
                typedArray.Recycle();
            }
        }

        private void getValues()
        {
            // The listener must return at least four values, in this order: row height, row top,
            // list height, list top.
            int[] values = GetListener().requireValuesForTranslate();
            rowHeight = values[0];
            rowYPos = values[1];
            recyclerViewHeight = values[2];
            recyclerViewYPos = values[3];
        }

        private void calculateAndMove()
        {
            // The maths runs through the UI dispatcher; moveTo applies the matrix through the UI
            // dispatcher.
            AppController.Instance.UIThreadDispatcher.Invoke(() =>
            {
                var viewPortHalfSize = (recyclerViewYPos + recyclerViewHeight) * 0.5f - rowYPos;
                int imageHeight = rowHeight * 2;
                var correctImageHeight = imageHeight - rowHeight;
                float yTranslate = ((viewPortHalfSize / recyclerViewHeight) * correctImageHeight) * parallaxRatio;
                moveTo((yTranslate * 0.5f) - (correctImageHeight * 0.5f));
            });
        }

        private void moveTo(float move)
        {
            Matrix imageMatrix = this.ImageMatrix;

            float[] matrixValues = new float[9];
            imageMatrix.GetValues(matrixValues);
            // Index 5 of Android's 3x3 matrix values is the Y translation. Subtracting it makes
            // each move an absolute position instead of adding to the last one. For example, at
            // -20 a move to -60 posts a translation of -40.
            var curY = matrixValues[5];
            imageMatrix.PostTranslate(0, move - curY);
            AppController.Instance.UIThreadDispatcher.Invoke(() =>
            {
                // Assigning the matrix back and invalidating makes the new translation show on the
                // next draw.
                this.ImageMatrix = imageMatrix;
                this.Invalidate();
            });
        }

        /// <summary>
        /// The implementer supplies the current geometry that getValues reads each time the image
        /// is positioned.
        /// </summary>
        public interface IParallaxImageListener
        {
            int[] requireValuesForTranslate();
        }
    }
}
