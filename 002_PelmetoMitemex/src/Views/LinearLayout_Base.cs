/*
 * Base layout for item views: it registers itself as its own click listener, holds a data object,
 * and lets subclasses redraw by overriding UpdateView, which SetData calls after storing the new
 * object. The click and image-load callbacks are virtual hooks that do little here.
 */
using System;

using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Android.Views;

using Pelmeto.Mitemex.PicassoExtension;
using Pelmeto.Utils;

namespace Pelmeto.Mitemex.Views
{
    public class LinearLayout_Base : LinearLayout, IMyImageCallBackListener, View.IOnClickListener
    {
        /// <summary>
        /// Used when the runtime wraps an existing Java object, so Initialize is not run again and
        /// no click listener is set here.
        /// </summary>
        public LinearLayout_Base(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public LinearLayout_Base(Context context) : base(context)
        {
            Initialize();
        }

        public LinearLayout_Base(Context context, Object dataObject) : base(context)
        {
            DataObject = dataObject;
            Initialize();
        }

        public LinearLayout_Base(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            Initialize();
        }

        public LinearLayout_Base(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            Initialize();
        }

        public LinearLayout_Base(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            Initialize();
        }
        public Object DataObject
        {
            get;
            set;
        }

        #region IOnClickListener

        public virtual void OnClick(View v)
        {
            BzLogging.Log($"LOG: {"Layout clicked"}");
        }

        #endregion

        #region IMyImageCallBackListener implementation

        public virtual void SuccesfullLoadedImage(bool loaded)
        {
        }

        #endregion


        /// <summary>
        /// Stores the object before calling UpdateView, so overrides can read DataObject.
        /// </summary>
        public virtual void SetData(object dataObject)
        {
            DataObject = dataObject;
            UpdateView();
        }

        /// <summary>
        /// Makes each instance built through a managed constructor clickable and routes its clicks
        /// to OnClick, which subclasses override.
        /// </summary>
        private void Initialize()
        {
            SetOnClickListener(this);
            Clickable = true;
        }

        public virtual void UpdateView()
        {
        }
    }
}
