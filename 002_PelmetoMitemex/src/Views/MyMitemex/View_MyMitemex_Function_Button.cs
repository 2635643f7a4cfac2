/*
 * Button that shows one profile item's title and, when the title is tapped, asks its link
 * controller to open that item's detail. Every context constructor inflates the layout and calls
 * OnFinishInflate itself to bind the title and hook its click, so SetData and taps work straight
 * after construction. Only the index constructor sets MyController and Index; the attribute
 * constructors leave MyController null unless the owner sets it.
 */
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;
using Pelmeto.Mitemex.BL.VO.MyMitemex;

namespace Pelmeto.Mitemex.Views.MyMitemex
{
    public class View_MyMitemex_Function_Button : Android.Widget.RelativeLayout
    {
        public BaseMymitemexLinkController MyController { get; set; }
        /// <summary>
        /// Position given by the creator through the index constructor.
        /// </summary>
        public int Index { get; set; }
        public TextView FunctionName { get; set; }
        public MyMitemexProfileItemVO DataObject { get; set; }

        #region Overriden properties and functions

        public View_MyMitemex_Function_Button(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_MyMitemex_Function_Button(Context context, int index, BaseMymitemexLinkController controller) : base(context)
        {
            MyController = controller;
            Index = index;
            initialize();
        }

        public View_MyMitemex_Function_Button(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_MyMitemex_Function_Button(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_MyMitemex_Function_Button(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        #endregion

        #region Support functions

        /// <summary>
        /// The item is stored for the click handler and its title is shown at once; a null item
        /// throws here.
        /// </summary>
        public void SetData(MyMitemexProfileItemVO function)
        {
            DataObject = function;
            FunctionName.Text = function.Title;
        }

        #endregion

        #region Event handlers

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

            FunctionName = FindViewById<TextView>(Resource.Id.FunctionName);

            FunctionName.Click += FunctionClicked;
        }

        /// <summary>
        /// Passes whatever SetData stored last; before any SetData call this is null.
        /// </summary>
        private void FunctionClicked(object sender, EventArgs e)
        {
            MyController.GoToDetail(DataObject);
        }

        #endregion

        #region Class specific functions

        /// <summary>
        /// Inflating into this view in code does not call its OnFinishInflate, so it is called by
        /// hand to bind the title and attach the click handler.
        /// </summary>
        private void initialize()
        {
            Inflate(Context, Resource.Layout.View_MyMitemex_Function_Button, this);
            OnFinishInflate();
        }

        #endregion
    }
}
