/*
 * Phone layout of the theater detail screen; every override here only calls the base, so it
 * behaves like Fragment_Theater_Detail.
 */
using System;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Support.V4.View;
using Android.Support.V7.Widget;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO;
using Pelmeto.Mitemex.Fragments.MovieDetail;
using Pelmeto.Mitemex.Views;
using Pelmeto.Mitemex.Views.MovieDetail;
using Pelmeto.Mitemex.BL.Controllers.BaseControllers;

namespace Pelmeto.Mitemex.Fragments.TheaterDetail
{
    public class Fragment_TheaterDetail_Phone : Fragment_Theater_Detail
    {
        /// <summary>
        /// Android uses the parameterless constructor when it recreates the fragment, so no
        /// controller is passed in that case.
        /// </summary>
        public Fragment_TheaterDetail_Phone()
        {
        }

        /// <summary>
        /// Passes the detail controller unchanged to the base constructor.
        /// </summary>
        public Fragment_TheaterDetail_Phone(BaseDetailController controller) : base(controller)
        {
        }

        /// <summary>
        /// Used by the Xamarin runtime to wrap an existing Java instance of this fragment.
        /// </summary>
        public Fragment_TheaterDetail_Phone(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer)
            : base(javaReference, transfer)
        { }

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState) {
			var baseview = base.OnCreateView(inflater, container, savedInstanceState);

			return baseview;
		}

        public override void OnDestroyView() {
            base.OnDestroyView();
        }

        public override void OnResume() {
            base.OnResume();
        }

        public override void OnPause()
        {
            base.OnPause();
        }
    }
}
