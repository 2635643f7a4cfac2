/*
 * Base RelativeLayout for overlay body views that hold one popup content object. SetData only
 * stores the content in PopupObject, and subclasses override it to refresh their child views from
 * it. The creator of a body view sets OverlayListener and ResponseAction, which the body view's
 * buttons use to report back. Each constructor calls an initialize method that does nothing.
 */
using System;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.VO.PopupContent;

namespace Pelmeto.Mitemex.Views.Overlay
{
    public class View_BaseOverlay_Dataholder : RelativeLayout, IOverlayDataholder
    {
        #region Constructors
        public View_BaseOverlay_Dataholder(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
            initialize();
        }

        public View_BaseOverlay_Dataholder(Context context) : base(context)
        {
            initialize();
        }

        public View_BaseOverlay_Dataholder(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_BaseOverlay_Dataholder(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_BaseOverlay_Dataholder(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }
        #endregion

        /// <summary>
        /// Holds the last value passed to SetData. View_Overlay_Image reads it back through a cast
        /// to its own content type.
        /// </summary>
        public virtual BasePopupContentVO PopupObject { get; set; }

        /// <summary>
        /// Only stores the content. Overriding subclasses call this first and then refresh their
        /// child views from PopupObject.
        /// </summary>
        public virtual void SetData(BasePopupContentVO contentVO)
        {
            PopupObject = contentVO;
        }

        /// <summary>
        /// Set by whoever creates the view. View_Overlay_Image calls its CloseOverlay after each
        /// button press.
        /// </summary>
        public IOverlayClickListener OverlayListener { get; set; }

        public Action<BasePopupContentVO> ResponseAction { get; set; }

        #region implemented abstract members of ViewGroup
        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();
        }
        #endregion

        #region Private Methods
        private void initialize()
        {
            
        }
        #endregion
    }
}
