/*
 * Hosts a custom web view with an address label and back/forward arrows, and forwards its events
 * to listeners passed in by the creator. WebsiteURL keeps the address and mirrors it into the
 * label. SetData also loads the address when the view exists; otherwise OnCreateView loads it
 * after inflating the layout. As the view's IWebViewListener, the fragment receives URLChanged,
 * LoginFlowEvent and LogoutFlowEvent. UrlProcesser, ChangerListener, FinishListener and the
 * address are saved and restored as MainApplication state strings.
 */
using System;
using Android.Views;
using Android.Widget;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.Fragments.SplashScreen;
using Pelmeto.Mitemex.Views.MyMitemex;
using Pelmeto.Utils;
using Com.Lilarcor.Cheeseknife;
using Mitemex.Droid.Pelmeto;

namespace Pelmeto.Mitemex.Fragments {
	public class Fragment_WebView : Fragment_Base_Support, IWebViewListener {
		

		public override string ScreenName {
			get {
				return "/app/TAG_SUBSCREEN_WEBVIEW";
			}
		}

		public View_Webview MyWebView { get; set; }

		public TextView URL { get; set; }

		public TextView Previous { get; set; }

		public TextView Next { get; set; }

		/// <summary>
		/// Setting this also updates the address label when it exists.
		/// </summary>
		public string WebsiteURL {
			get {
				return url;
			}
			set {
				url = value;
				updateTitle ();
			}
		}

		/// <summary>
		/// Starts empty; OnCreate may set it to null if the restored value is not a string.
		/// </summary>
		private string url = "";

		public IProcessUrl UrlProcesser { get; set; }
		public IFragmentChanger ChangerListener { get; set; }
		public IActivityFinishListener FinishListener { get; set; }
		public IProcessIDServerLogin ProcessIDServerLoginListener { get; set; }

		public Fragment_WebView () { }

		public Fragment_WebView (IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) { }

		/// <summary>
		/// The login listener is optional; the other constructor takes a finish listener instead.
		/// </summary>
		public Fragment_WebView (IProcessUrl urlProcesser, IFragmentChanger changerListener, IProcessIDServerLogin processIDServerLogin = null) {
			UrlProcesser = urlProcesser;
			ChangerListener = changerListener;
			if (processIDServerLogin != null) {
				ProcessIDServerLoginListener = processIDServerLogin;
			}
		}

		public Fragment_WebView (IProcessUrl urlProcesser, IFragmentChanger changerListener, IActivityFinishListener finishListener) {
			UrlProcesser = urlProcesser;
			ChangerListener = changerListener;
			FinishListener = finishListener;
		}

		/// <summary>
		/// Before the view exists this only stores the address; OnCreateView loads it later.
		/// </summary>
		public void SetData (string websiteUrl) {
			WebsiteURL = websiteUrl;
			if (MyWebView != null) {
				MyWebView.LoadUrl(websiteUrl);
			}
		}

		/// <summary>
		/// Requires the view to be created, since URL, Previous, Next and MyWebView are used
		/// without null checks. Each arrow is shown only when the web view reports history in that
		/// direction.
		/// </summary>
		public virtual void URLChanged (string url) {
			URL.Text = url;
			Previous.Visibility = MyWebView.HasPrevious ? ViewStates.Visible : ViewStates.Gone;
			Next.Visibility = MyWebView.HasNext ? ViewStates.Visible : ViewStates.Gone;
			if (UrlProcesser != null) {
				UrlProcesser.ProcessUrlChange (url);
			}
		}

		/// <summary>
		/// Does nothing when no login listener was supplied.
		/// </summary>
		public virtual void LoginFlowEvent (string url) {
			if (ProcessIDServerLoginListener != null) {
				ProcessIDServerLoginListener.ProcessIdServerLogin (url);
			}
		}

		public void LogoutFlowEvent () {
			BzLogging.Log ("Logged out", "DEBUG", false, false);
		}

		public override void OnSaveInstanceState (Android.OS.Bundle outState) {
			outState.PutString ("UrlProcesser", MainApplication.StoreInstanceState (UrlProcesser));
			outState.PutString ("ChangerListener", MainApplication.StoreInstanceState (ChangerListener));
			outState.PutString ("FinishListener", MainApplication.StoreInstanceState (FinishListener));
			outState.PutString ("url", MainApplication.StoreInstanceState (url));

			base.OnSaveInstanceState (outState);
		}

		public override void OnCreate (Android.OS.Bundle savedInstanceState) {
			if (savedInstanceState != null) {
				UrlProcesser = MainApplication.GetInstanceState (savedInstanceState.GetString ("UrlProcesser")) as IProcessUrl;
				ChangerListener = MainApplication.GetInstanceState (savedInstanceState.GetString ("ChangerListener")) as IFragmentChanger;
				FinishListener = MainApplication.GetInstanceState (savedInstanceState.GetString ("FinishListener")) as IActivityFinishListener;
				// Assigned to the field directly, bypassing the WebsiteURL setter; the label is
				// filled in OnCreateView instead.
				url = MainApplication.GetInstanceState (savedInstanceState.GetString ("url")) as string;
			}
			base.OnCreate (savedInstanceState);
		}

		public override View OnCreateView (LayoutInflater inflater, ViewGroup container, Android.OS.Bundle savedInstanceState) {
			View item = inflater.Inflate (Resource.Layout.Fragment_WebView, container, false);
			Cheeseknife.Inject (this, item);

			URL = item.FindViewById<TextView> (Resource.Id.URL);
			MyWebView = item.FindViewById<View_Webview> (Resource.Id.Webview);
            Next = item.FindViewById<TextView>(Resource.Id.Next);
            Previous = item.FindViewById<TextView>(Resource.Id.Previous);
            // The listener is set before any load, so the first address change already reaches
            // URLChanged.
            MyWebView.Listener = this;
            Next.Text = ">";
            Previous.Text = "<";

            // An empty address leaves the label blank and loads nothing.
            if (!string.IsNullOrEmpty (WebsiteURL)) {
				URL.Text = WebsiteURL;
				MyWebView.LoadUrl (WebsiteURL);
			} else {
				URL.Text = "";
			}
			Next.Click += nextClicked;
			Previous.Click += previousClicked;

			return item;
		}

		public override void OnDestroyView () {
			base.OnDestroyView ();
			Cheeseknife.Reset (this);
		}

		/// <summary>
		/// URL is null until OnCreateView, so the label is updated only once the view exists.
		/// </summary>
		private void updateTitle () {
			if (URL != null) {
				URL.Text = url;
			}
		}
        
        private void previousClicked (object sender, EventArgs e) {
			MyWebView.GoToPrevious ();
		}

		private void nextClicked (object sender, EventArgs e) {
            MyWebView.GoToNext();
		}
	}
}
