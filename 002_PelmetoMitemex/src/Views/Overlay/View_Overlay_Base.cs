/*
 * Hosts one popup at a time as a full overlay. ShowOverlay stores the content and callback,
 * removes the previous body view, builds a new one chosen by the popup type, adds it and keeps the
 * close button on top. Body views get this object as their IOverlayClickListener, so their buttons
 * come back through CloseOverlay. CloseOverlay and SetOverlayHidden only switch Visibility. The
 * close button is looked up in OnFinishInflate, so it exists only when this view is inflated from
 * a layout, and other uses check it for null.
 */
using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.VO.PopupContent;
using Pelmeto.Mitemex.Fragments.SplashScreen;
using Pelmeto.Mitemex.TextViews;
using Pelmeto.Mitemex.Views.Tickets;
using Pelmeto.Utils;
using System;
using Xamarin.Facebook;
using Android.Graphics;
using Android.Support.V7.App;
using Android.Support.V4.App;
using Pelmeto.Mitemex.Views.ImageViews;
using Pelmeto.Extensions;

namespace Pelmeto.Mitemex.Views.Overlay
{
	public class View_Overlay_Base : RelativeLayout, IAnimationListener, IMyClickListener, IOverlayClickListener
	{
		/// <summary>
		/// The body view most recently added by showOverlayLayout. It is kept so the next call can
		/// remove it before adding its replacement.
		/// </summary>
		public View SpecificOverlayView { get; set; }

		public BasePopupContentVO PopupVO { get; set; }

		public Action<BasePopupContentVO> ResponseAction { get; set; }

		public ICallbackManager CallbackManager { get; set; }

		/// <summary>
		/// Read by OnAnimationEnded. Only animateView writes it.
		/// </summary>
		bool hidden = false;

		public AppCompatActivity MyAppCompatActivity { get; set; }

		public IActivityFinishListener FinishListener { get; set; }

		const int OVERLAY_FADE_DURATION = 200;

		public TextView_CustomFont Overlay_Close { get; set; }

		public View_Overlay_Base(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		/// <summary>
		/// Only this constructor sets FinishListener and CallbackManager. The other constructors
		/// leave them null.
		/// </summary>
		public View_Overlay_Base(Context context, ICallbackManager manager, IActivityFinishListener finishListener) : base(context)
		{
			FinishListener = finishListener;
			CallbackManager = manager;
			initialize();
		}

		public View_Overlay_Base(Context context, IAttributeSet attrs) : base(context, attrs)
		{
			initialize();
		}

		public View_Overlay_Base(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			initialize();
		}

		public View_Overlay_Base(Context context, IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			initialize();
		}

		/// <summary>
		/// Passes PopupVO to ResponseAction. Both are set by ShowOverlay, so this needs a prior
		/// ShowOverlay call.
		/// </summary>
		public void OkClicked()
		{
			ResponseAction(PopupVO);
		}

		public void CloseOverlay()
		{
			SetOverlayHidden(true);
		}
		#region IMyClickListener implementation
		/// <summary>
		/// Reads PopupVO, so this needs ShowOverlay to have run with non-null content.
		/// </summary>
		public void OnClick()
		{
			if (PopupVO.ClosesPopupOnClick)
			{
				SetOverlayHidden(true);
			}
		}
		#endregion

		public void ShowOverlay(PopupTypeEnum popupType, BasePopupContentVO popupContent, Action<BasePopupContentVO> responseAction)
		{
			showOverlayLayout(popupType, popupContent, responseAction);
		}

		/// <summary>
		/// The parameter shadows the field of the same name. So this changes Visibility at once and
		/// leaves the flag that OnAnimationEnded reads untouched.
		/// </summary>
		public void SetOverlayHidden(bool hidden)
		{
			Visibility = hidden ? ViewStates.Gone : ViewStates.Visible;
		}

		public void SetBaseViewsHidden(bool hidden)
		{
			var visbility = hidden ? ViewStates.Gone : ViewStates.Visible;
			Overlay_Close.Visibility = visbility;
		}

		/// <summary>
		/// ExecutePendingTransactions runs the commit at once, so the fragment is attached when
		/// this returns. Any exception, including one from a null MyAppCompatActivity, goes to the
		/// logging call and is not rethrown.
		/// </summary>
		public void ShowFragment(int id_WhereToAdd, Android.Support.V4.App.Fragment fragment, string tag, bool replace = false, bool addToBackStack = false, bool overideSameFragmentCheck = false)
		{
			try
			{
				var transaction = MyAppCompatActivity.SupportFragmentManager.BeginTransaction();
				transaction.SetCustomAnimations(Resource.Animation.abc_fade_in, Resource.Animation.abc_fade_out);

				if (replace)
				{
					transaction.Replace(id_WhereToAdd, fragment, tag);
				}
				else
				{
					transaction.Add(id_WhereToAdd, fragment, tag);
				}

				if (addToBackStack)
				{
					transaction.AddToBackStack(tag);
				}

				transaction.Commit();
				MyAppCompatActivity.SupportFragmentManager.ExecutePendingTransactions();

			}
			catch (System.Exception ex)
			{
				System.BzLogging.SendException(ex);
			}
		}

		public void SetFullVersion()
		{
			// GetType is compared exactly, so only these two parameter classes get their margins
			// reset. Subclasses of them and any other type are left as they are.
			if (LayoutParameters.GetType() == typeof(LinearLayout.LayoutParams))
			{
				LinearLayout.LayoutParams overlayParams = (LinearLayout.LayoutParams)LayoutParameters;
				overlayParams.SetMargins(0, 0, 0, 0);
				LayoutParameters = overlayParams;
				RequestLayout();

			}
			else if (LayoutParameters.GetType() == typeof(RelativeLayout.LayoutParams))
			{
				RelativeLayout.LayoutParams overlayParams = (RelativeLayout.LayoutParams)LayoutParameters;
				overlayParams.SetMargins(0, 0, 0, 0);
				LayoutParameters = overlayParams;
				RequestLayout();

			}
		}

		public void SetSmallVersion()
		{
			// GetDimension returns pixels as a float, and the cast truncates it. It becomes the
			// top margin, and TABBAR_HEIGHT becomes the bottom margin.
			int size = (int)Context.Resources.GetDimension(Resource.Dimension.margin_top_overlay_small);
			if (LayoutParameters.GetType() == typeof(LinearLayout.LayoutParams))
			{
				LinearLayout.LayoutParams overlayParams = (LinearLayout.LayoutParams)LayoutParameters;
				overlayParams.SetMargins(0, size, 0, Constants_Android.TABBAR_HEIGHT);
				LayoutParameters = overlayParams;
				RequestLayout();

			}
			else if (LayoutParameters.GetType() == typeof(RelativeLayout.LayoutParams))
			{
				RelativeLayout.LayoutParams overlayParams = (RelativeLayout.LayoutParams)LayoutParameters;
				overlayParams.SetMargins(0, size, 0, Constants_Android.TABBAR_HEIGHT);
				LayoutParameters = overlayParams;
				RequestLayout();

			}
		}

		#region implemented abstract members of ViewGroup
		protected override void OnFinishInflate()
		{
			// The inflated layout must contain tv_overlay_close, or the following lines throw on a
			// null reference.
			Overlay_Close = base.FindViewById<TextView_CustomFont>(Resource.Id.tv_overlay_close);
			Overlay_Close.Text = "q";
			Overlay_Close.ShowTouch = true;
			Overlay_Close.ActionUpColor = Color.White;
			Overlay_Close.Click += closeClickedHandler;

			base.OnFinishInflate();
		}
		#endregion

		public void OnAnimationEnded()
		{
			if (hidden)
			{
				Visibility = ViewStates.Gone;
			}
		}

		/// <summary>
		/// Closes the popup in the controller and hides this view. It then finishes the hosting
		/// activity when one is set, and records the click.
		/// </summary>
		private void closeClickedHandler(object sender, System.EventArgs e)
		{
			AppController.Instance.ClosePopup();
			SetOverlayHidden(true);
			if (MyAppCompatActivity != null)
				MyAppCompatActivity.Finish();
			AppController.Instance.AnalyticsManager.RegisterButtonClick(Context, "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_OVERLAY_CLOSE");
		}

		#region Private Methods

		/// <summary>
		/// Hides the close button and inflates the body with attachToRoot false, so
		/// showOverlayLayout adds it itself. The layout's root must be a View_Overlay_OpenX for the
		/// cast to succeed. It receives the ResponseAction property, which showOverlayLayout has
		/// already set.
		/// </summary>
		private View showOpenX(BasePopupContentVO popupContent)
		{
			if (Overlay_Close != null)
				Overlay_Close.Visibility = ViewStates.Gone;

			LayoutInflater layoutInflater = (LayoutInflater)this.Context.GetSystemService (Context.LayoutInflaterService);
			View contentView = layoutInflater.Inflate (Resource.Layout.View_Overlay_OpenX, this, false);
			((View_Overlay_OpenX)contentView).SetData (popupContent, ResponseAction);

			return contentView;
		}

		private View showUpsellTicket(BasePopupContentVO popupContent, Action<BasePopupContentVO> responseAction)
		{
			View specificOverlayView = null;

			// The as-cast yields null for any other content type, and the member access then
			// throws. So UPSELL_TICKET content must be an UpsellTicketPopupContentVO.
			if ((popupContent as UpsellTicketPopupContentVO).HasMultipleAlternatives)
			{
				specificOverlayView = new View_Overlay_Tickets<BL.VO.BaseVO.BaseCollectionVO>(Context, popupContent, responseAction);
			}
			else
			{
				specificOverlayView = new View_Overlay_Ticket<BL.VO.BaseVO.BaseCollectionVO>(Context, popupContent, responseAction);
			}
			return specificOverlayView;
		}

		private View showBanner()
		{
			// An empty placeholder view with no content.
			return new View(Context);
		}

		private View showRating(BasePopupContentVO popupContent, Action<BasePopupContentVO> responseAction)
		{
			View specificOverlayView = new View_Overlay_Rating(Context, responseAction, (Activity)MyAppCompatActivity);
			((View_Overlay_Rating)specificOverlayView).SetData(popupContent);
			return specificOverlayView;
		}

		/// <summary>
		/// The switch uses this mapping. NO_BUTTON gives a forced-update view with singleButton
		/// false, SINGLE_BUTTON the same view with true, and DOUBLE_BUTTON a double-button view.
		/// Both view types must derive from View_BaseOverlay_Dataholder for the SetData cast.
		/// </summary>
		private View showForcedUpdate(BasePopupContentVO popupContent, Action<BasePopupContentVO> responseAction, bool singleButton = false, bool doubleButtons = false)
		{
			View specificOverlayView = doubleButtons ? new View_Overlay_DoubleButton(Context, this, responseAction, singleButton) : new View_Overlay_ForcedUpdate(Context, this, responseAction, singleButton);
			((View_BaseOverlay_Dataholder)specificOverlayView).SetData(popupContent);
			return specificOverlayView;
		}

		private void animateView(bool h, float toAlpha, int duration)
		{
			// Records whether the fade should end hidden. The view is made visible first so a
			// fade-in can be seen. On a fade-out the view stays visible until OnAnimationEnded
			// sets it to Gone.
			hidden = h;
			if (!h)
			{
				Visibility = ViewStates.Visible;
			}
			Animate().SetDuration(duration).Alpha(toAlpha).SetListener(new Animation_Listener(this));
		}

		private void initialize()
		{
		}

		private void showOverlayLayout(PopupTypeEnum popupType, BasePopupContentVO popupContent, Action<BasePopupContentVO> responseAction)
		{
			ResponseAction = responseAction;
			PopupVO = popupContent;
			// Null content returns here and leaves the overlay as it was. ResponseAction and
			// PopupVO have already been overwritten by then.
			if (PopupVO == null)
			{
				return;
			}

			if (SpecificOverlayView != null)
			{
				RemoveView(SpecificOverlayView);
			}

			View specificOverlayView = null;

			SetOverlayHidden(false);
			if (Overlay_Close != null)
			{
				Overlay_Close.SetTextColor(Color.White);
				// The close button is white, and it is visible only when the content allows
				// cancelling. VOTE_APP and OPENX hide it again further on.
				Overlay_Close.Visibility = popupContent.ShowsCancel ? ViewStates.Visible : ViewStates.Gone;
			}

			switch (popupType)
			{
				case PopupTypeEnum.MOVIE_INTERACTION:
					// Passes this view as the listener, so the image overlay's buttons call
					// CloseOverlay here.
					specificOverlayView = new View_Overlay_Image(Context, this);
					if (specificOverlayView != null)
					{
						((View_Overlay_Image)specificOverlayView).ResponseAction = responseAction;
						((View_BaseOverlay_Dataholder)specificOverlayView).SetData(popupContent);
					}
					break;
				case PopupTypeEnum.BANNER:
					specificOverlayView = showBanner();
					break;
				case PopupTypeEnum.NO_BUTTON:
					specificOverlayView = showForcedUpdate(popupContent, responseAction);
					break;
				case PopupTypeEnum.SINGLE_BUTTON:
					specificOverlayView = showForcedUpdate(popupContent, responseAction, true);
					break;
				case PopupTypeEnum.DOUBLE_BUTTON:
					specificOverlayView = showForcedUpdate(popupContent, responseAction, false, true);
					break;
				case PopupTypeEnum.VOTE:
					specificOverlayView = showRating(popupContent, responseAction);
					break;
				case PopupTypeEnum.VOTE_APP:
					specificOverlayView = showRating(popupContent, responseAction);
					if (Overlay_Close != null)
						Overlay_Close.Visibility = ViewStates.Gone;
					break;
				case PopupTypeEnum.UPSELL_TICKET:
					specificOverlayView = showUpsellTicket(popupContent, responseAction);
					break;
				// This case and the default leave specificOverlayView null, so no body view is
				// added.
				case PopupTypeEnum.OTHER_THEATER_TICKET:
					{
						BzLogging.Log($"LOG: {"theater"}", "DEBUG", false, false);
					}
					break;
				case PopupTypeEnum.OPENX:
					specificOverlayView = showOpenX(popupContent);
					break;
				default:
					break;
			}
			SpecificOverlayView = specificOverlayView;
			// Types that produce no body view leave only the overlay itself and its close button.
			if (SpecificOverlayView != null)
				AddView(SpecificOverlayView);
			if (Overlay_Close != null)
			{
				// BringToFront moves the close button to the end of the child list. It is then
				// drawn above the body view just added.
				Overlay_Close.BringToFront();
			}
		}
		#endregion


	}
}
