/*
 * Shows one purchased card on a ticket-style fragment: the barcode, a title block and rows for the
 * purchase date, expiry date and remaining places. The abstract base inflates the layout named by
 * FragmentLayout, looks up the shared views and styles them in InitGUI. SetData stores the card
 * and fills the barcode area. The subclass adds tablet sizing and the title and info rows. Item is
 * the shared state. It can be set by the constructor before any view exists, and is then applied
 * in OnCreateView after base.OnCreateView has found the views, so that order must be kept. Item is
 * saved and restored through the instance-state bundle.
 */
using System;
using Android.OS;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.MyMitemex;
using Pelmeto.Mitemex.Views;
using Pelmeto.Mitemex.Views.ImageViews;
using Pelmeto.Utils;
using Android.Graphics;
using Android.App;
using Pelmeto.Mitemex.BL.VO.Tickets;
using Pelmeto.Mitemex.Views.Tickets;
using Mitemex.Droid;

namespace Pelmeto.Mitemex.Fragments.Fragments_MyMitemex.Fragments_MyMitemex.Cards {
	public class Fragment_MyMitemexCard : Fragment_MyMitemex_Card_Base {

		#region Properties

		public MyMitemexCardVO CardItem {
			get {
				// Null when the item is not a MyMitemexCardVO, so setCardInfo would throw on a
				// different card type.
				return Item as MyMitemexCardVO;
			}
		}

		public override int FragmentLayout {
			get {
				return Resource.Layout.view_mymitemex_card;
			}
		}

		#endregion

		#region Constructor

		public Fragment_MyMitemexCard() { }
		/// <summary>
		/// Constructor the Xamarin runtime uses when it wraps an existing Java-side instance.
		/// </summary>
		public Fragment_MyMitemexCard(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }
		/// <summary>
		/// Item is only stored here; the views do not exist yet, so OnCreateView applies it once
		/// they are inflated.
		/// </summary>
		public Fragment_MyMitemexCard(BaseMyTicketCardVO item) {
			this.Item = item;
		}

		#endregion

		#region Logic

		/// <summary>
		/// The base sets Item and updates the barcode first, then the card rows are built. Each
		/// call appends another three rows to CardInfoContainer and, on tablet, another title view
		/// to MovieCardHeader, because nothing clears them first.
		/// </summary>
		public override void SetData (BaseMyTicketCardVO item)
		{
			base.SetData (item);
			setCardInfo ();
		}

		/// <summary>
		/// Unlike the base version, this override leaves the label in the regular typeface and adds
		/// layout params with a 30 px top margin. setCardInfo does not call it; it uses the private
		/// getInfoLine.
		/// </summary>
		public override LinearLayout GetInfoLine(String label, String value) {
			View_InfoLine v = new View_InfoLine(this.Context);
			v.InfoLabel.SetTextSize(Android.Util.ComplexUnitType.Dip, this.defaultFontSize);
			v.DataLabel.SetTextSize(Android.Util.ComplexUnitType.Dip, this.defaultFontSize);
			v.SetData(label, value);
			LinearLayout.LayoutParams par = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
			// SetMargins takes pixels, so the 30 is not scaled by screen density.
			par.SetMargins(par.LeftMargin, 30, par.RightMargin, par.BottomMargin);
			v.LayoutParameters = par;
			return v;
		}

		#endregion

		#region Lifecycle

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			// The base inflates FragmentLayout, finds the shared views and runs InitGUI, which
			// sets small and defaultFontSize before setCardInfo reads them.
			View v = base.OnCreateView (inflater, container, savedInstanceState);
			// PosterImage, Ticketcard and MovieCardHeader are only looked up on tablets, and
			// setCardInfo only touches PosterImage and MovieCardHeader under the same IsTablet
			// check.
			if (Constants_Android.IsTablet) {
				this.Ticketcard = v.FindViewById<RelativeLayout> (Resource.Id.ticketcard);
				this.PosterImage = v.FindViewById<ImageView_Base> (Resource.Id.imgPosterImage);
				this.MovieCardHeader = v.FindViewById<LinearLayout> (Resource.Id.movieCardHeader);
				// The card takes 60% of the screen width and 65% of its height; for example, a
				// 1600 px tall screen gives a card 1040 px tall.
				var height_new = (int)(Constants_Android.SCREEN_HEIGHT * 0.65f);
				var width_new = (int)(Constants_Android.SCREEN_WIDTH * 0.6f);
				(Ticketcard.LayoutParameters).Width = width_new;
				(Ticketcard.LayoutParameters).Height = height_new;

				(PosterImage.LayoutParameters).Height = (int)(height_new - (Context.Resources.GetDimension (Resource.Dimension.ticket_card_barcode_height) + 70 * Context.Resources.DisplayMetrics.Density));
				(PosterImage.LayoutParameters).Width = (int)((PosterImage.LayoutParameters).Height / 1.52f);
			}

			NoBarcodeText.Text = AppController.Instance.GetCopy ("TICKET_NO_BARCODE_YET");
			// A card passed to the constructor, or restored in OnCreate, is applied only now that
			// the views exist.
			if (Item != null) {
				this.SetData (Item);
			}
			// These run after SetData, so both the barcode image and the no-barcode text end up
			// Gone, whatever SetBarcode chose.
			this.BarcodeImage.Visibility = ViewStates.Gone;
			this.NoBarcodeText.Visibility = ViewStates.Gone;
			return v;
		}

		#endregion

		#region Private Logic

		/// <summary>
		/// Reads CardItem and Item, so it requires a non-null Item of type MyMitemexCardVO. It
		/// builds the title and then the three info rows.
		/// </summary>
		void setCardInfo() {
			if (Constants_Android.IsTablet) {
				if (CardItem.TitleWrapper.HasImage) {
					this.PosterImage.Visibility = ViewStates.Visible;
					this.PosterImage.LoadImage (CardItem.TitleWrapper.BackgroundImage, null, true, 0, 0);
				} else {
					this.PosterImage.Visibility = ViewStates.Gone;
				}
			}

			// Only non-small phones get the image title; tablets and small phones get a vertical
			// plain-text title.
			if (false == Constants_Android.IsTablet && !small) {
				this.TitleContainer = new View_Title_Image (this.Context);
			} else {
				this.TitleContainer = new View_Title_PlainText(this.Context);
				this.TitleContainer.Orientation = Android.Widget.Orientation.Vertical;
			}
			// On a tablet, an empty title list hides the first separator so no divider sits above
			// an empty header.
			if (this.Item.TitleWrapper.Title.Count == 0 && Constants_Android.IsTablet) {
				this.Seperator_First.Visibility = ViewStates.Gone;
			}

			this.TitleContainer.TitleColor = Color.Black;
			this.TitleContainer.SetData (this.Item.TitleWrapper);

			if (Constants_Android.IsTablet) {
				// The title view is added to a parent only on tablets.
				this.MovieCardHeader.AddView (TitleContainer);
			}
			// The label gets a trailing space so it does not run into the value. The "d" format
			// gives the short date pattern of the current culture.
			this.CardInfoContainer.AddView (getInfoLine (AppController.Instance.GetCopy ("COPY_MYMITEMEX_CARD_BOUGHTDATE") + " ", Item.Purchased.ToString("d")));
			this.CardInfoContainer.AddView (getInfoLine (AppController.Instance.GetCopy ("COPY_MYMITEMEX_CARD_EXPIRESON") + " ", Item.Expires.ToString ("d")));
			this.CardInfoContainer.AddView (getInfoLine (AppController.Instance.GetCopy ("COPY_MYMITEMEX_CARD_REMAINING_PLACES") + " ", CardItem.Remaining.ToString ()));
		}

		/// <summary>
		/// Used for the card rows. It differs from GetInfoLine only in setting a bold label
		/// typeface.
		/// </summary>
		LinearLayout getInfoLine(String label, String value) {
			View_InfoLine v = new View_InfoLine(this.Context);
			v.InfoLabel.SetTextSize(Android.Util.ComplexUnitType.Dip, this.defaultFontSize);
			v.DataLabel.SetTextSize(Android.Util.ComplexUnitType.Dip, this.defaultFontSize);
			v.InfoLabel.SetTypeface(Constants_Android.TYPEFACE_BOLD, TypefaceStyle.Normal);
			v.SetData(label, value);
			LinearLayout.LayoutParams par = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
			par.SetMargins(par.LeftMargin, 30, par.RightMargin, par.BottomMargin);
			v.LayoutParameters = par;
			return v;
		}

		#endregion
	}

	/// <summary>
	/// Shared base for card fragments. It binds the common views, applies screen-size styling and
	/// shows the card's barcode.
	/// </summary>
	public abstract class Fragment_MyMitemex_Card_Base : Fragment_Base_Support {

		#region Properties

		/// <summary>
		/// True on small screens. InitGUI sets it, and the subclass uses it to choose the
		/// plain-text title.
		/// </summary>
		protected bool small;

		public override string ScreenName {
			get {
				return "/app/TAG_SUBSCREEN_MYMITEMEX_CARD_BASE";
			}
		}
		public abstract int FragmentLayout {
			get;
		}

		public BaseMyTicketCardVO Item { get; protected set; }
		public ImageView BarcodeImage { get; set; }
		public TextView BarcodeNR { get; set; }
		public TextView CardTitle { get; set; }
		public TextView NoBarcodeText { get; set; }
		public ImageView HeaderImage { get; set; }

		public LinearLayout CardInfoContainer { get; set; }

		public View SeparatorAboveBarcode { get; set; }

		public RelativeLayout InnerContainer { get; set; }
		public RelativeLayout Ticketcard { get; set; }

		public View Seperator_First { get; set; }
		public ImageView_Base PosterImage { get; set; }

		public View_Title_Base TitleContainer { get; set; }

		public LinearLayout MovieCardHeader { get; set; }

		public TextView CopyRightSymbol { get; set; }

		/// <summary>
		/// 14 is only the starting value; InitGUI replaces it when the view is created.
		/// </summary>
		protected float defaultFontSize = 14f;
		#endregion

		#region Constructor

		public Fragment_MyMitemex_Card_Base() { }
		public Fragment_MyMitemex_Card_Base(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

		#endregion

		#region Statemanagement

		public override void OnSaveInstanceState (Bundle outState)
		{
			// The string returned by StoreInstanceState is kept under "Item" and passed back to
			// GetInstanceState in OnCreate to recover the card.
			outState.PutString ("Item", global::Mitemex.Droid.Pelmeto.MainApplication.StoreInstanceState (Item as BaseMyTicketCardVO));

			base.OnSaveInstanceState (outState);
		}

		#endregion

		#region Logic

		/// <summary>
		/// Callable before the view exists. SetBarcode returns early on a null Item, and its view
		/// updates are guarded by null checks on BarcodeNR and BarcodeImage.
		/// </summary>
		public virtual void SetData(BaseMyTicketCardVO item) {
			Item = item;
			SetBarcode ();
		}

		public virtual void InitGUI() {

			small = Constants_Android.ScreenSize == ScreenSize.SMALL;
			// Tablets use 16, small phones 10 and other phones 12. The barcode number stays at 14
			// on tablets.
			defaultFontSize = Constants_Android.IsTablet ? 16f : small ? 10f : 12f;
			this.BarcodeNR.TextSize = Constants_Android.IsTablet ? 14f : defaultFontSize;

			this.CardTitle.SetTypeface(Constants_Android.TYPEFACE_MITEMEX_DEMI, TypefaceStyle.Normal);
			this.CardTitle.SetTextColor (Constants_Android.MITEMEX_BLUE_DARK_CARD);
			this.CardTitle.Text = AppController.Instance.GetCopy ("COPY_MITEMEX_NAME").ToUpper ();
			// The title size is in raw pixels: 60 px on tablets, otherwise a tenth of the screen
			// width (108 px on a 1080 px wide screen).
			this.CardTitle.SetTextSize (Android.Util.ComplexUnitType.Px, Constants_Android.IsTablet ? 60f : Constants_Android.SCREEN_WIDTH * 0.1f);

			CopyRightSymbol.Text = "®";
			CopyRightSymbol.SetTextColor (Pelmeto.Utils.Constants_Android.MITEMEX_BLUE_DARK_CARD);
		}

		public void SetBarcode() {

			if (Item == null) {
				return;
			}
			if (BarcodeNR != null) {
				BarcodeNR.Text = Item.BarcodeNumber;
			}
			// Three outcomes: bytes that decode show the image; bytes that fail to decode, or no
			// bytes at all, hide the image and show the no-barcode text.
			if (Item.BarcodeData != null) {
				// DecodeByteArray returns null instead of throwing when the bytes are not a
				// decodable image, which the next branch handles.
				var image = BitmapFactory.DecodeByteArray(Item.BarcodeData, 0, Item.BarcodeData.Length);
				if (image != null) {
					if (BarcodeImage != null) {
						BarcodeImage?.SetImageBitmap(image);
						BarcodeImage.Visibility = ViewStates.Visible;
					}
					if (BarcodeNR != null) {
						// Invisible, not Gone, so the text keeps its space in the layout while the
						// barcode is shown.
						NoBarcodeText.Visibility = ViewStates.Invisible;
					}
				} else {
					if (BarcodeImage != null) {
						BarcodeImage.Visibility = ViewStates.Gone;
					}
					if (BarcodeNR != null) {
						NoBarcodeText.Visibility = ViewStates.Visible;
					}
				}
			} else {
				if (BarcodeImage != null) {
					BarcodeImage?.SetImageBitmap (null);
					BarcodeImage.Visibility = ViewStates.Gone;
				}
				if (BarcodeNR != null) {
					NoBarcodeText.Visibility = ViewStates.Visible;
				}
			}
		}

		/// <summary>
		/// Returns a row with a bold label and no layout params, so the parent applies its default
		/// params when the row is added.
		/// </summary>
		public virtual LinearLayout GetInfoLine(String label, String value) {
			View_InfoLine v = new View_InfoLine(this.Context);
			v.InfoLabel.SetTextSize(Android.Util.ComplexUnitType.Dip, this.defaultFontSize);
			v.DataLabel.SetTextSize(Android.Util.ComplexUnitType.Dip, this.defaultFontSize);
			v.InfoLabel.SetTypeface(Constants_Android.TYPEFACE_BOLD, TypefaceStyle.Normal);
			v.SetData(label, value);
			return v;
		}

		#endregion

		#region Lifecycle

		public override void OnCreate (Bundle savedInstanceState)
		{
			base.OnCreate (savedInstanceState);
			// On recreation Android uses the parameterless constructor, so this is where Item
			// comes back from the saved key.
			if (savedInstanceState != null) {
				Item = global::Mitemex.Droid.Pelmeto.MainApplication.GetInstanceState (savedInstanceState.GetString("Item")) as BaseMyTicketCardVO;
			}
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Bundle savedInstanceState)
		{
			View v = inflater.Inflate (FragmentLayout, container, false);
			this.HeaderImage = v.FindViewById<ImageView> (Resource.Id.imgMovieHeaderImage);
			this.CardInfoContainer = v.FindViewById<LinearLayout> (Resource.Id.lytCardInfoContainer);
			this.BarcodeImage = v.FindViewById<ImageView> (Resource.Id.imgBarcode);
			this.BarcodeNR = v.FindViewById<TextView> (Resource.Id.txtBarcode);
			this.Seperator_First = v.FindViewById<View> (Resource.Id.seperator_firstBarcode);
			this.SeparatorAboveBarcode = v.FindViewById<View> (Resource.Id.seperator_aboveBarcode);
			this.CardTitle = v.FindViewById<TextView> (Resource.Id.txtCardTitle);
			this.NoBarcodeText = v.FindViewById<TextView> (Resource.Id.txtNoBarcodeYet);
			this.CopyRightSymbol = v.FindViewById<TextView>(Resource.Id.copyright_symbol);
			InitGUI ();
			return v;
		}

		public override void OnDestroyView ()
		{
			base.OnDestroyView ();
		}

		public override void OnResume ()
		{
			base.OnResume ();
		}

		public override void OnPause ()
		{
			base.OnPause ();
		}

		#endregion
	}
}
