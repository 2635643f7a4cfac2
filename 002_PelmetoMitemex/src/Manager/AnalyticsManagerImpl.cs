/*
 * Forwards page views, selected button clicks and poster scans to Firebase Analytics after letting
 * the base analytics manager handle each one. Every event is built as a bundle of string
 * parameters. The country code and login id held by the base class are attached only when they are
 * non-blank, so events logged before those are set simply lack them. The object context passed in
 * must be an Android Context, because each call casts it before fetching the Firebase instance.
 */
using Android.Content;
using Android.OS;
using Pelmeto.Mitemex.BL.Controllers;
using Pelmeto.Mitemex.BL.Managers;
using Pelmeto.Mitemex.BL.VO.Movie;
using Pelmeto.Mitemex.Utils.Constants;
using Firebase.Analytics;

namespace Pelmeto.Mitemex.Manager
{
    public class AnalyticsManagerImpl : AnalyticsManager
    {
        public AnalyticsManagerImpl()
        {
        }

        public override void Initialize()
        {

        }

        public override void RegisterPageView(object context, string screenName)
        {
            // The base call runs first, so its handling has already happened even if the Firebase
            // logging below throws.
            base.RegisterPageView(context, screenName);

            Bundle bundle = new Bundle();
            bundle.PutString(GeneralConstants.GOOGLE_TAGMANAGER_CONSTANT_KEY_SCREENNAME, screenName);
            if (!string.IsNullOrWhiteSpace(AnalyticsCode))
            {
                bundle.PutString(GeneralConstants.GOOGLE_TAGMANAGER_CONSTANT_KEY_COUNTRY, AnalyticsCode);
            }
            if (!string.IsNullOrWhiteSpace (_loginId))
            {
                bundle.PutString(GeneralConstants.GOOGLE_TAGMANAGER_CONSTANT_KEY_USERID, _loginId);
            }
            FirebaseAnalytics.GetInstance((Context)context).LogEvent(GeneralConstants.GOOGLE_TAGMANAGER_ACTION_KEY_SCREENVIEW, bundle);
            
        }

		public override void RegisterButtonClick(object context, string buttonName)
		{
			base.RegisterButtonClick(context, buttonName);

			// Only these three button names reach Firebase; any other click is handled by the base
			// class alone. The button name is stored under the click action key, which is also the
			// event name.
			if (buttonName == "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_BUYTICKET_ONWEBSITE"
				|| buttonName == "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_MOVIE_LIKE"
				|| buttonName == "/app/GOOGLE_TAGMANAGER_BUTTON_TAG_MOVIE_SEEN")
			{
				Bundle bundle = new Bundle();
				bundle.PutString(GeneralConstants.GOOGLE_TAGMANAGER_ACTION_KEY_BUTTONCLICK, buttonName);
                if (!string.IsNullOrWhiteSpace(AnalyticsCode))
                {
                    bundle.PutString(GeneralConstants.GOOGLE_TAGMANAGER_CONSTANT_KEY_COUNTRY, AnalyticsCode);
                }
                if (!string.IsNullOrWhiteSpace(_loginId))
                {
                    bundle.PutString(GeneralConstants.GOOGLE_TAGMANAGER_CONSTANT_KEY_USERID, _loginId);
                }

				FirebaseAnalytics.GetInstance((Context)context).LogEvent(GeneralConstants.GOOGLE_TAGMANAGER_ACTION_KEY_BUTTONCLICK, bundle);
			}
		}

		public override void RegisterPosterScan(object context, string movieName, string movieId)
		{
			base.RegisterPosterScan(context, movieName, movieId);

			// Movie name and id are added without the blank checks that country and user id get.
			Bundle bundle = new Bundle();
			bundle.PutString(GeneralConstants.GOOGLE_TAGMANAGER_CONSTANT_KEY_MOVIE_NAME, movieName);
			bundle.PutString(GeneralConstants.GOOGLE_TAGMANAGER_CONSTANT_KEY_MOVIE_ID, movieId);

            if (!string.IsNullOrWhiteSpace(AnalyticsCode))
            {
                bundle.PutString(GeneralConstants.GOOGLE_TAGMANAGER_CONSTANT_KEY_COUNTRY, AnalyticsCode);
            }
            if (!string.IsNullOrWhiteSpace(_loginId))
            {
                bundle.PutString(GeneralConstants.GOOGLE_TAGMANAGER_CONSTANT_KEY_USERID, _loginId);
            }

			FirebaseAnalytics.GetInstance((Context)context).LogEvent(GeneralConstants.GOOGLE_TAGMANAGER_ACTION_KEY_POSTER_SCAN, bundle);
		}
    }
}
