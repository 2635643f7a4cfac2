/*
 * A RelativeLayout that paints an expanding filled circle over its children when tapped and then
 * reports the tap. Touches are seen in both OnInterceptTouchEvent and OnTouchEvent but fed once to
 * a GestureDetector; a detected tap calls CreateAnimation, which fixes the centre and maximum
 * radius and sets _animationRunning. Draw then grows the circle one step per frame, reposting
 * itself every _frameRate milliseconds until Duration is reached, and at the end raises
 * OnCompletition and calls AnimationEndedListener. Taps and long presses are also forwarded as
 * item clicks when the direct parent is an AdapterView.
 */
using System;

using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;
using Android.Animation;
using Android.Graphics.Drawables;
using Android.OS;
using Mitemex.Droid;

namespace Pelmeto.Mitemex.Views.Effects
{
    /// <summary>
    /// The View_RippleView for an xamarin android project
    /// </summary>
    public class View_RippleView : RelativeLayout
    {
        /// <summary>
        /// Filled by OnSizeChanged; CreateAnimation takes the larger of the two for the radius, so
        /// before the first layout both are 0.
        /// </summary>
        public int _width;
        public int _height;
        /// <summary>
        /// max radius/ripple
        /// </summary>
        private float _radiusMax;
        /// <summary>
        /// True from CreateAnimation until Draw reaches Duration; while set, new taps start no
        /// ripple and each Draw paints one more step.
        /// </summary>
        private bool _animationRunning;
        /// <summary>
        /// Frames drawn in the current ripple; _timer * _frameRate is the elapsed time that Draw
        /// compares with Duration.
        /// </summary>
        public int _timer;
        public int _timerEmpty;
        public int _durationEmpty = -1;
        protected int duration = 150;
        /// <summary>
        /// Milliseconds between ripple frames, used both as the repaint delay and as the time step
        /// per frame.
        /// </summary>
        public int _frameRate = 10;
        /// <summary>
        /// Alpha for the ripple paint on Android's 0 to 255 scale.
        /// </summary>
        public int _paintAlpha = 100;
        public int _zoomDuration;
        private float _zoomScale;
        public Animation _scaleAnimation;
        private bool _hasToZoom;
        private bool _isCentered;
        /// <summary>
        /// 0 draws from the tap point with half the larger side as radius, 1 centres the ripple and
        /// captures a drawing-cache bitmap, 2 uses the full larger side.
        /// </summary>
        public int _rippleType;
        private Paint _paint;
        private Bitmap _originBitmap;
        private int _ripplePadding;
        private GestureDetector _gestureDetector;
        /// <summary>
        /// x/y cords where click happened
        /// </summary>
        private float _x = -1;
        private float _y = -1;
        /// <summary>
        /// The last event already fed to the ripple from OnInterceptTouchEvent.
        /// </summary>
        private MotionEvent _interceptedEvent;

        /// <summary>
        /// the on ripple completion listener
        /// </summary>
        public event EventHandler OnCompletition;
        /// <summary>
        /// the ripple color
        /// </summary>
        public Color RippleColor { get; set; }

        /// <summary>
        /// The duration in ms of the animation
        /// </summary>
        public virtual int Duration
        {
            get { return this.duration; }
            set { this.duration = value; }
        }

		public IMyClickListener MyClickListener{ get; set; }

        /// <summary>
        /// Called from Draw right after OnCompletition when a ripple finishes.
        /// </summary>
        public IRippleAnimationEndedListener AnimationEndedListener { get; set; }

		/// <summary>
		/// JNI handle constructor: Init does not run, so no attributes, paint or gesture detector
		/// are set up.
		/// </summary>
		protected View_RippleView(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// constructor from code
		/// </summary>
		/// <param name="context">the context</param>
		public View_RippleView(Context context) : base(context)
		{
		}

		/// <summary>
		/// contructor from xml design
		/// </summary>
		/// <param name="context">the context</param>
		/// <param name="attrs">the attributeset</param>
		public View_RippleView(Context context, IAttributeSet attrs) : this(context, attrs, 0)
		{
		}

		/// <summary>
		/// contructor from xml design
		/// </summary>
		/// <param name="context">the context</param>
		/// <param name="attrs">the attributeset</param>
		/// <param name="defStyle">the style</param>
		public View_RippleView(Context context, IAttributeSet attrs, int defStyle) : base(context, attrs, defStyle)
		{
			// Only this constructor, and the two-argument one chaining to it, runs Init; the
			// context-only constructor leaves the detector null, so touches are consumed without a
			// ripple.
			Init(context, attrs);
		}

        public virtual void AnimateRipple(MotionEvent ev)
        {
            CreateAnimation(ev.GetX(), ev.GetY());
        }

        public virtual void AnimateRipple(float x, float y)
        {
            CreateAnimation(x, y);
        }

        /// <summary>
        /// draws the ripple
        /// </summary>
        /// <param name="canvas">the canvas to be drawn on</param>
        public override void Draw(Canvas canvas)
        {
            try
            {
                // base.Draw paints the layout and its children first, so the circle lands on top
                // of them.
                base.Draw(canvas);
                if (!this._animationRunning)
                    return;

                // End check: with Duration 150 and _frameRate 10, frames for _timer 0 to 14 are
                // drawn and the ripple ends on the Draw where _timer is 15. A Duration of 0 or
                // less ends it on the first Draw with no circle.
                if (this.Duration <= this._timer * this._frameRate)
                {
                    // _animationRunning is cleared before the listeners run, so a listener can
                    // start a new ripple straight away.
                    this._animationRunning = false;
                    this._timer = 0;
                    this._durationEmpty = -1;
                    this._timerEmpty = 0;

                    try
                    {
                        try
                        {
                            canvas.Restore();
                        }
                        catch (Exception ex)
                        {
                            BzLogging.SendException(ex, "");
                        }
                    }
                    catch (Exception ex)
                    {
                        BzLogging.SendException(ex, "");
                    }
                    // One more Draw with _animationRunning false repaints the view without the
                    // circle.
                    Invalidate();
                    if (this.OnCompletition != null)
                        this.OnCompletition.Invoke(this, new EventArgs());

                    if (this.AnimationEndedListener != null)
                    {
                        AnimationEndedListener.AnimationEnded();
                    }
                    return;
                }

                // Radius grows linearly with elapsed time: with _radiusMax 140, Duration 150 and
                // _frameRate 10, the frame at _timer 6 draws radius 140 * 60 / 150 = 56.
                canvas.DrawCircle(this._x, this._y, this._radiusMax * ((float)(this._timer * this._frameRate) / (float)this.Duration), this._paint);
                this._timer++;
                // This delayed repaint is what drives the animation from frame to frame.
                this.PostInvalidateDelayed(this._frameRate);
            }
            catch (Exception ex)
            {
                // Any exception while drawing is logged here and does not leave Draw.
                BzLogging.SendException(ex, "");
            }
        }

        protected override void OnSizeChanged(int w, int h, int oldw, int oldh)
        {
            base.OnSizeChanged(w, h, oldw, oldh);
            this._width = w;
            this._height = h;
            // Replaces the animation loaded in Init with a scale about the view centre from 1 to
            // _zoomScale; RepeatCount 1 with Reverse plays it forward and back, ending at normal
            // size.
            this._scaleAnimation = new ScaleAnimation(1f, this._zoomScale, 1f, this._zoomScale, w * 0.5f, (float)h * 0.5f);
            this._scaleAnimation.Duration = this._zoomDuration;
            this._scaleAnimation.RepeatMode = RepeatMode.Reverse;
            this._scaleAnimation.RepeatCount = 1;
        }

		/// <summary>
		/// Long presses are forwarded as item long clicks; returning true from OnSingleTapUp makes
		/// the detector report a tap's up event as handled, which OnTouchEvent treats as a click.
		/// </summary>
		class RippleGestureDetector : GestureDetector.SimpleOnGestureListener
		{
			View_RippleView rippleView;

            public RippleGestureDetector(View_RippleView rippleView)
            {
                this.rippleView = rippleView;
            }

			public override void OnLongPress(MotionEvent e)
			{
				base.OnLongPress(e);
				this.rippleView.SendClickEvent(true);
			}

			public override bool OnSingleTapConfirmed(MotionEvent e)
			{
                return true;
            }

			public override bool OnSingleTapUp(MotionEvent e)
			{
                return true;
            }
		}

		public override bool OnTouchEvent(MotionEvent ev)
		{
			// This exact event was already processed when it passed through OnInterceptTouchEvent,
			// so it is consumed without feeding the detector twice.
			if (ev == this._interceptedEvent)
			{
				this._interceptedEvent = null;
				return true;
			}
			if (this._gestureDetector != null)
			{
				var result = false;
				try
				{
					result = this._gestureDetector.OnTouchEvent(ev);
				}
				catch (Exception ex)
				{
					BzLogging.SendException(ex,"");
                    // The detector is rebuilt and the event retried once; an exception in the
                    // retry is not caught here.
                    _gestureDetector = new GestureDetector(this.Context, new RippleGestureDetector(this));
					result = this._gestureDetector.OnTouchEvent(ev);
                }

				// A detected tap runs, in order, MyClickListener, the ripple at the touch point,
				// and the AdapterView item click.
				if (result)
				{
					if (this.MyClickListener != null)
					{
						this.MyClickListener.OnClick();
					}
					this.AnimateRipple(ev);
					this.SendClickEvent(false);
				}
			}
			// Always true, so this view keeps every touch sequence delivered to it.
			return true;
		}

		public override bool OnInterceptTouchEvent(MotionEvent ev)
		{
            // Clearing first lets OnTouchEvent process this event; recording it afterwards marks
            // it as done if it later reaches OnTouchEvent because no child consumed it.
            this._interceptedEvent = null;
            this.OnTouchEvent(ev);
            this._interceptedEvent = ev;
			// Returning false lets children keep receiving the events; the ripple only observes
			// them here.
			return false;
		}

        /// <summary>
        /// Initialize the view from attributeset
        /// </summary>
        /// <param name="context">the context</param>
        /// <param name="attrs">the attributeset</param>
		private void Init(Context context, IAttributeSet attrs)
        {
            // add design time support
            if (this.IsInEditMode)
                return;
			
            // Each attribute falls back to the field's current value or a fixed default when the
            // XML omits it.
            var a = context.ObtainStyledAttributes(attrs, Resource.Styleable.RippleView);

			this.RippleColor = a.GetColor(Resource.Styleable.RippleView_rv_color, this.Resources.GetColor(Resource.Color.rippelColor));
            this._rippleType = a.GetInt(Resource.Styleable.RippleView_rv_type, 0);
            this._hasToZoom = a.GetBoolean(Resource.Styleable.RippleView_rv_hasToZoom, false);
            this._isCentered = a.GetBoolean(Resource.Styleable.RippleView_rv_centered, false);
            this.Duration = a.GetInt(Resource.Styleable.RippleView_rv_rippleDuration, this.Duration);
            this._frameRate = a.GetInt(Resource.Styleable.RippleView_rv_framerate, this._frameRate);
            this._paintAlpha = a.GetInt(Resource.Styleable.RippleView_rv_alpha, this._paintAlpha);
            this._ripplePadding = a.GetDimensionPixelSize(Resource.Styleable.RippleView_rv_ripplePadding, 0);
            this._zoomScale = a.GetFloat(Resource.Styleable.RippleView_rv_zoomScale, 1.03f);
            this._zoomDuration = a.GetInt(Resource.Styleable.RippleView_rv_zoomDuration, 200);
            // This animation and its duration are replaced by the ScaleAnimation built in
            // OnSizeChanged once the view is sized.
            this._scaleAnimation = AnimationUtils.LoadAnimation(context, Resource.Animation.rv_zoom);
            this._scaleAnimation.Duration = a.GetInt(Resource.Styleable.RippleView_rv_zoomDuration, 150);
            this._paint = new Paint(PaintFlags.AntiAlias);
            this._paint.SetStyle(Paint.Style.Fill);
            this._paint.Color = this.RippleColor;
            this._paint.Alpha = this._paintAlpha;
            a.Recycle();
            this._gestureDetector = new GestureDetector(context, new RippleGestureDetector(this));
			// A ViewGroup skips its own drawing by default; clearing that flag is what lets the
			// Draw override paint the ripple.
			this.SetWillNotDraw(false);
			// The drawing cache is what GetDrawingCache returns for a type 1 ripple.
			this.DrawingCacheEnabled = true;
        }
        /// <summary>
        /// creates the ripple
        /// </summary>
        /// <param name="x">x cord</param>
        /// <param name="y">y cord</param>
        private void CreateAnimation(float x, float y)
        {
            // A tap while a ripple runs or while the view is disabled is ignored rather than
            // restarting the ripple.
            if (!this.Enabled || this._animationRunning)
                return;
            if (this._hasToZoom)
                this.StartAnimation(this._scaleAnimation);
            // Radius example: 300 by 100 with _rippleType 0 and 10 px padding gives 300 / 2 - 10 =
            // 140; with _rippleType 2 it gives 290.
            this._radiusMax = (float)Math.Max(this._width, this._height);
            if (this._rippleType != 2)
                this._radiusMax /= 2f;
            this._radiusMax -= (float)this._ripplePadding;
            if (this._isCentered || this._rippleType == 1)
            {
                // Integer division on the measured size, so a width of 301 gives x = 150.
                this._x = (float)(this.MeasuredWidth / 2);
                this._y = (float)(this.MeasuredHeight / 2);
            }
            else
            {
                this._x = x;
                this._y = y;
            }
            this._animationRunning = true;
            if (this._rippleType == 1 && this._originBitmap == null)
                this._originBitmap = this.GetDrawingCache(true);
            Invalidate();
        }

        /// <summary>
        /// on adapter/v7listview adapter you wont get an onclicklistener on the itemview when ripple effect has been initialized
        /// so just call this function
        /// </summary>
		private void SendClickEvent(bool isLongClick)
		{
			// Only a direct AdapterView parent is handled; under any other parent nothing is sent.
			if (this.Parent is AdapterView)
			{
				var adapterView = (AdapterView)this.Parent;
				var position = adapterView.GetPositionForView(this);
				var id = adapterView.GetItemIdAtPosition(position);
				if (isLongClick)
				{
					if (adapterView.OnItemLongClickListener != null)
					{
						adapterView.OnItemLongClickListener.OnItemLongClick(adapterView, this, position, id);
					}
				}
				else
				{
					if (adapterView.OnItemClickListener != null)
					{
						adapterView.OnItemClickListener.OnItemClick(adapterView, this, position, id);
					}
				}
			}
		}

        /// <summary>
        /// Creates a circular bitmap for a circular animation
        /// </summary>
        /// <param name="radius">the radius</param>
        /// <returns>the bitmap</returns>
        private Bitmap GetCircleBitmap(int radius)
        {
            // The size is read from _originBitmap first, so this needs the bitmap captured by a
            // type 1 ripple.
            Bitmap output = Bitmap.CreateBitmap(this._originBitmap.Width, this._originBitmap.Height, Bitmap.Config.Argb8888);
            using (Canvas canvas = new Canvas(output))
            {
                using (Paint Paint = new Paint(PaintFlags.AntiAlias))
                {
                    // Square of side 2 * radius around the ripple centre, used as both source and
                    // destination so pixels are copied without scaling.
                    using (Rect rect = new Rect((int)(this._x - (float)radius), (int)(this._y - (float)radius), (int)(this._x + (float)radius), (int)(this._y + (float)radius)))
                    {
                        // Output starts fully transparent; the circle acts as a mask, and SrcIn
                        // keeps the original bitmap's pixels only inside it.
                        canvas.DrawARGB(0, 0, 0, 0);
                        canvas.DrawCircle(this._x, this._y, (float)radius, Paint);
                        Paint.SetXfermode((Xfermode)new PorterDuffXfermode(PorterDuff.Mode.SrcIn));
                        if (this._originBitmap != null && !this._originBitmap.IsRecycled)
                            canvas.DrawBitmap(this._originBitmap, rect, rect, Paint);

                        return output;
                    }
                }
            }
        }
    }
}
