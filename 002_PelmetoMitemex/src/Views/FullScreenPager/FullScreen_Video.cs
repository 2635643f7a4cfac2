/*
 * Plays one video from a media object in a web view, or shows a text message when the object has
 * no video URL. SetData picks how the video is loaded and keeps the loaded HTML or URL in the data
 * field, so PlayVideo and StopVideo can replay the same content. The child views are looked up in
 * OnFinishInflate, which initialize calls right after inflating the layout, so SetData and
 * StopVideo depend on one of the context-taking constructors having run.
 */
using System;

using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using Android.Webkit;
using System.IO;
using Android.Graphics;
using Android.Graphics.Drawables;

using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.VO.BaseVO;
using Pelmeto.Mitemex.BL.VO.Media;
using Pelmeto.Mitemex.Views.MyMitemex;
using Pelmeto.Mitemex.Views.MyWebview;

namespace Pelmeto.Mitemex.Views.FullScreenPager
{
	public class FullScreen_Video : LinearLayout_Base
	{

		private MediaController mediaController;

		public VideoView Video_FullScreen { get; set; }

		public TextView EmptyView { get; set; }

		public BaseMediaVO MediaObject { get; private set; }

		/// <summary>
		/// True once SetData has been given a non-null media object.
		/// </summary>
		public bool IsStillAlive { get { return MediaObject != null; } }

		public View_Webview _wbView { get; set; }


		public FullScreen_Video(IntPtr javaReference, Android.Runtime.JniHandleOwnership transfer) : base(javaReference, transfer) { }

		public FullScreen_Video(Context context) : base(context)
		{
			initialize();
		}

		public FullScreen_Video(Context context, Android.Util.IAttributeSet attrs) : base(context, attrs)
		{
			initialize();
		}

		public FullScreen_Video(Context context, Android.Util.IAttributeSet attrs, int defStyleAttr) : base(context, attrs, defStyleAttr)
		{
			initialize();
		}

		public FullScreen_Video(Android.Content.Context context, Android.Util.IAttributeSet attrs, int defStyleAttr, int defStyleRes) : base(context, attrs, defStyleAttr, defStyleRes)
		{
			initialize();
		}

		public void SetData(BaseMediaVO media)
		{
			MediaObject = null;
			MediaObject = media;


				if (!string.IsNullOrEmpty((media as VideoMediaVO).VideoUrl))
				{
					EmptyView.Visibility = ViewStates.Invisible;



				// Below API 19 the URL is put into the bundled player page at its [url] marker and
				// loaded as HTML; from API 19 on the URL itself is loaded.
				if ((int)Build.VERSION.SdkInt < 19)
				{
					using (var reader = new StreamReader(Android.App.Application.Context.Assets.Open("VideoPlayer.html")))
					{


						data = reader.ReadToEnd();
					}

					data = data.Replace("[url]", (media as VideoMediaVO).VideoUrl);

					_wbView.LoadDataWithBaseURL("http://www.cinema.example/nl", data, "text/html", "UTF-8", null);
				}
				else
				{
					data = (media as VideoMediaVO).VideoUrl;

					_wbView.LoadUrl(data);
				}

			}
			else
				{
					// Clearing data makes a later StopVideo skip its reload step.
					data = "";
					EmptyView.Text = Pelmeto.Mitemex.BL.Controllers.AppController.Instance.GetCopy("COPY_MOVIEDETAIL_VIDEO_LOADFAIL");
					EmptyView.Visibility = ViewStates.Visible;
				}
		}
		string data = "";
		public void PlayVideo()
		{
		
			if (MediaObject is VideoMediaVO)
			{
				if ((int)Build.VERSION.SdkInt < 19)
				{
					_wbView.LoadDataWithBaseURL("http://www.cinema.example/nl", data, "text/html", "UTF-8", null);
				}
				else
				{
					_wbView.LoadUrl(data);
				}
			}
		}

		public void StopVideo(bool reload = true)
		{
			if (_wbView != null)
			{
				// Loading an empty document ends whatever the page was playing; when reload is
				// true and content is known, it is loaded again so the player is ready to start
				// over.
				_wbView.LoadDataWithBaseURL("http://www.cinema.example/nl", "", "text/html", "UTF-8", null);

				if (reload && string.IsNullOrEmpty(data) == false)
				{
					if ((int)Build.VERSION.SdkInt < 19)
					{
						_wbView.LoadDataWithBaseURL("http://www.cinema.example/nl", data, "text/html", "UTF-8", null);
					}
					else
					{
						_wbView.LoadUrl(data);
					}
				}


				mediaController.Visibility = ViewStates.Invisible;
			}


		}

		protected override void OnFinishInflate()
		{
			base.OnFinishInflate();

			EmptyView = FindViewById<TextView>(Resource.Id.fullscreenvideo_emptyview);

			mediaController = new MediaController(Context);
			mediaController.SetMediaPlayer(Video_FullScreen);

			_wbView = FindViewById<View_AutoPlayWebview>(Resource.Id.fullscreenvideo_webview);
	
			_wbView.SetBackgroundColor(Color.Black);
		}

		protected override void OnDetachedFromWindow()
		{
			// Passing false empties the web view without loading the video again once the view
			// leaves the window.
			StopVideo(false); 
			base.OnDetachedFromWindow();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		private void initialize()
		{
			Inflate(Context, Resource.Layout.Control_View_Fullscreen, this);

			// OnFinishInflate is called here directly, so EmptyView, the media controller and the
			// web view are set up as soon as the constructor returns.
			OnFinishInflate();
		}
	}

	public class MyMediaController : MediaController
	{
		public MyMediaController(Context context) : base(context)
		{
		}

		public override void Show(int timeout)
		{
			// A timeout of 0 keeps the controller shown until it is hidden, whatever timeout the
			// caller asked for.
			base.Show(0);
		}
	}
}
