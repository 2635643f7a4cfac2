/*
 * Shows a titled block of extra movie details. SetData stores the list, hides the rows built by
 * the previous call and builds one View_MovieDetail_AdditionalInfo per item into the inner
 * container. The title and the container are looked up once after inflation. GUIObjects holds the
 * rows from the latest SetData call so the next call can hide them.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.Movie;

namespace Pelmeto.Mitemex.Views.MovieDetail
{
    public class View_MovieDetail_AdditionalInfo_Container : LinearLayout
    {
        public IList<AdditionalMovieInfoVO> DataObjects { get; set; }
        public IList<View_MovieDetail_AdditionalInfo> GUIObjects { get; set; }

        public TextView TitleView { get; set; }
        public LinearLayout AdditionalInformation_Container { get; set; }

        public View_MovieDetail_AdditionalInfo_Container(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public View_MovieDetail_AdditionalInfo_Container(Context context) : base(context)
        {
            initialize();
        }

        public View_MovieDetail_AdditionalInfo_Container(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            initialize();
        }

        public View_MovieDetail_AdditionalInfo_Container(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
        {
            initialize();
        }

        public View_MovieDetail_AdditionalInfo_Container(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
        {
            initialize();
        }

        /// <summary>
        /// resetView must run before updateView: in the other order the rows just built would be
        /// hidden and dropped from GUIObjects.
        /// </summary>
        public void SetData(IList<AdditionalMovieInfoVO> list)
        {
            DataObjects = list;
            resetView();
            updateView();
        }

        protected override void OnFinishInflate()
        {
            base.OnFinishInflate();

            TitleView = FindViewById<TextView>(Resource.Id.movieDetailAdditionalInfo_Title);
            AdditionalInformation_Container = FindViewById<LinearLayout>(Resource.Id.movieDetailAdditionalInfo_Container);

            // The title is a copy string fetched by key from AppController rather than a layout
            // resource.
            TitleView.Text = AppController.Instance.GetCopy("COPY_MOVIEDETAIL_MORE_INFORMATION");
        }

        private void initialize()
        {
            // Inflating with this as root attaches the layout's views as children here.
            // OnFinishInflate is then called by hand so the lookups also run for instances built
            // in code.
            Inflate(Context, Resource.Layout.View_MovieDetail_AdditionalInfo_Container, this);
            OnFinishInflate();

            GUIObjects = new List<View_MovieDetail_AdditionalInfo>();
        }

        private void resetView()
        {
            // Old rows are set to Gone and forgotten here, but they remain children of
            // AdditionalInformation_Container; only the list is cleared.
            foreach(var info in GUIObjects)
            {
                info.Visibility = ViewStates.Gone;
            }
            GUIObjects.Clear();
        }

        private void updateView()
        {
            // A null list hides the whole block. An empty list leaves it visible with only the
            // title and no rows.
            if (DataObjects == null)
            {
                Visibility = ViewStates.Gone;
                return;
            }
            Visibility = ViewStates.Visible;
            View_MovieDetail_AdditionalInfo temp = null;
            foreach (var item in DataObjects)
            {
                temp = new View_MovieDetail_AdditionalInfo(Context);
                temp.SetData(item);
                GUIObjects.Add(temp);
                AdditionalInformation_Container.AddView(temp);
            }
        }
    }
}
