/*
 * Shared base for the ticket upsell overlays. It keeps the popup object in PopupObject, exposes it
 * typed as Item, and holds the title, bottom button and loader slots that subclasses fill from
 * their layouts. It also receives image load results as an IMyImageCallBackListener.
 */
using System;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Pelmeto.Mitemex.PicassoExtension;
using Pelmeto.Mitemex.Views.Overlay;
using Pelmeto.Mitemex.Views.TextViews;

namespace Pelmeto.Mitemex.Views.Tickets
{
    public class View_Overlay_Tickets_Base<T> : View_BaseOverlay_Dataholder, IMyImageCallBackListener
    {
        /// <summary>
        /// Null when PopupObject is missing or is not an UpsellTicketPopupContentVO, because of the
        /// as cast.
        /// </summary>
        public UpsellTicketPopupContentVO Item { get { return PopupObject as UpsellTicketPopupContentVO; } }
        public ProgressBar Progressbar { get; set; }

        public View_Title_Base TitleContainer { get; set; }
        public TextView Title { get; set; }
        public TextView_MitemexButton Bottom_Button { get; set; }
        public ProgressBar Loader { get; set; }

        /// <summary>
        /// Read once per instance during field initialisation, before any constructor body runs.
        /// </summary>
        protected readonly AppController _appController = AppController.Instance;

        public View_Overlay_Tickets_Base(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_Overlay_Tickets_Base(Context context) : base(context)
        {
        }

        /// <summary>
        /// Stores item before the subclass constructor body runs, so subclass initialize code can
        /// read Item.
        /// </summary>
        public View_Overlay_Tickets_Base(Context context, BasePopupContentVO item) : base(context)
        {
            PopupObject = item;
        }

        public View_Overlay_Tickets_Base(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public View_Overlay_Tickets_Base(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
        }

        public View_Overlay_Tickets_Base(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
        }

        public override void SetData(BasePopupContentVO item)
        {
            PopupObject = item;
        }

        /// <summary>
        /// Hides the loader on both success and failure; a subclass must have assigned Loader
        /// first.
        /// </summary>
        public virtual void SuccesfullLoadedImage(bool loaded)
        {
            Loader.Visibility = ViewStates.Gone;
        }

        private void initialize()
        {
        }
    }
}
