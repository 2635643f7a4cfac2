/*
 * Shows a dialog with a progress indicator and a message, built from the view_progress layout.
 * Show either re-shows a fragment already registered under the same tag or adds this one,
 * committing with state loss allowed. OnStart looks up the views after the dialog exists and fills
 * in the message. Dismiss removes the fragment through the manager stored by Show, so Show must
 * run before Dismiss or cancel.
 */
using System;
using Android.App;
using Android.OS;
using Android.Widget;
using Android.Views;
using Android.Util;
using Android.Graphics;
using Android.Graphics.Drawables;

namespace Pelmeto.Mitemex.CustomControls
{
	public class ProgressDialogFragment : DialogFragment
	{
		private ProgressBar mProgressBar;
		private TextView lblMessage;
		private string message;

		private static int PROGRESS_CONTENT_SIZE_DP = 80;

		private FragmentManager fragmentManager;
		private string tag;

		public ProgressDialogFragment(string message)
		{
			this.message = message;
		}

		/// <summary>
		/// The runtime uses this constructor when it recreates the object from a Java handle. In
		/// that case message stays null.
		/// </summary>
		public ProgressDialogFragment(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}


		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
		}

		public override View OnCreateView(LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			return base.OnCreateView(inflater, container, savedInstanceState);
		}

		public override Dialog OnCreateDialog(Bundle savedInstanceState)
		{
			AlertDialog.Builder builder = new AlertDialog.Builder(Activity);
			// Get the layout inflater
			LayoutInflater inflater = Activity.LayoutInflater;
			builder.SetView(inflater.Inflate(global::Mitemex.Droid.Resource.Layout.view_progress, null));
			return builder.Create();
		}

		public override void OnStart()
		{
			base.OnStart();

			// The views are looked up here and not in OnCreateDialog, because they belong to the
			// dialog's inflated layout and the dialog exists by this point.
			mProgressBar = (ProgressBar)Dialog.FindViewById(global::Mitemex.Droid.Resource.Id.progress_wheel);
			lblMessage = (TextView)Dialog.FindViewById(global::Mitemex.Droid.Resource.Id.message);
			lblMessage.Text = message;

			if (Dialog.Window != null)
			{
				int size = (int)(PROGRESS_CONTENT_SIZE_DP * Resources.DisplayMetrics.Density);
				// Wrap-content sizing and a transparent window background make only the layout's
				// own content visible, with no default dialog frame.
				Dialog.Window.SetLayout(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
				Dialog.Window.SetBackgroundDrawable(new ColorDrawable(Color.Transparent));
			}
		}

		public override void Show(FragmentManager manager, String tag)
		{
			// A fragment that is already added returns at once, so repeated calls do not queue a
			// second add.
			if (IsAdded)
			{
				return;
			}

			fragmentManager = manager;
			this.tag = tag;
			showDialogAfterDelay();
		}

		private void showDialogAfterDelay()
		{
			// If a fragment already exists under this tag, that fragment is shown instead of
			// adding this instance.
			var prevFrag = fragmentManager.FindFragmentByTag(tag);
			if (prevFrag != null)
			{
				var ft = fragmentManager.BeginTransaction();
				ft.Show((DialogFragment)prevFrag);
				ft.CommitAllowingStateLoss();
				return;
			}

			var transition = fragmentManager.BeginTransaction();
			transition.Add(this, tag);
			transition.CommitAllowingStateLoss();
		}

		public void cancel()
		{
			this.Dismiss();
		}

		public override void Dismiss()
		{
			// This uses the manager captured in Show. It removes the fragment by transaction
			// instead of calling the base dismiss.
			var transition = fragmentManager.BeginTransaction();
			transition.Remove(this);
			transition.CommitAllowingStateLoss();
		}
	}
}
