/*
 * Shows a title and one tappable row per string, and passes the tapped row's index to
 * ItemChosenAction. OnCreateView inflates the layout and looks up the title and row container,
 * then UpdateView fills them; each View_DialogCell gets this dialog as its listener plus its own
 * index. Rows, callback and context come only from the three-argument constructor.
 */
using Android.Content;
using Android.OS;
using Android.Support.V4.App;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.Views.Dialog;
using System;
using System.Collections.Generic;

namespace Pelmeto.Mitemex.Fragments
{
    public class Fragment_Dialog_Base<T> : DialogFragment, IMyClickListener_Position
    {
        public IList<string> List { get; set; }
        public View Background { get; set; }
        public Context BaseContext { get; set; }
        public TextView Title { get; set; }
        public LinearLayout ListContainer { get; set; }

        public Action<int> ItemChosenAction { get; set; }

        /// <summary>
        /// Lets the callback fire at most once, even if several rows are tapped before the
        /// dismissal takes effect.
        /// </summary>
        bool answerChosen = false;

        public Fragment_Dialog_Base()
        {
        }

        public Fragment_Dialog_Base(Context context, IList<string> list, Action<int> itemChosenAction)
        {
            BaseContext = context;
            List = list;
            ItemChosenAction = itemChosenAction;
        }

        public Fragment_Dialog_Base(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public void UpdateView()
        {
            Title.Text = AppController.Instance.GetCopy("COPY_CHOOSE_YOUR_FAVORITE");

            View_DialogCell map_OverviewCell = null;

            if (List == null)
            {
                // A system-recreated instance has no rows or callback to show, so it closes.
                DismissAllowingStateLoss();
                return;
            }

            // The index counts in list order, so row i reports position i: with "A" and "B",
            // tapping B passes 1.
            int i = 0;
            foreach (string item in List)
            {

                // Cells are built on the fragment's Context, not on BaseContext.
                map_OverviewCell = new View_DialogCell(Context, this, i);
                map_OverviewCell.SetData(item);

                ListContainer.AddView(map_OverviewCell);
                i++;
            }
        }

        #region OnClick

        public void OnClick(int position)
        {
            if (!answerChosen)
            {
                answerChosen = true;

                ItemChosenAction?.Invoke(position);
            }

            // Every click dismisses, including a repeat one whose callback was suppressed. The
            // callback runs before the dismissal.
            Dismiss();
        }

        #endregion

        #region Lifecycle

        public override void Dismiss()
        {
            base.Dismiss();
        }

        public override void OnStop()
        {
            base.OnStop();
        }

        public override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
        }

        public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
        {
            var view = inflater.Inflate(Resource.Layout.fragment_dialog_base, container, false);

            Title = view.FindViewById<TextView>(Resource.Id.DialogContainerTitle);
            ListContainer = view.FindViewById<LinearLayout>(Resource.Id.vDialogContainer);

            UpdateView();

            return view;
        }

        public override global::Android.App.Dialog OnCreateDialog(Bundle savedInstanceState)
        {
            var dialog = base.OnCreateDialog(savedInstanceState);
            // Drops the platform title bar, since the layout draws its own title. It is requested
            // right after the dialog is created, before any content is set.
            dialog.Window.RequestFeature(WindowFeatures.NoTitle);
            return dialog;
        }

        #endregion
    }
}
