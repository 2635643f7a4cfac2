/*
 * Decides whether an OpenX page exists for the user's country and language and, if it does, loads
 * it into a web view and shows it in a popup. ZoneId maps country and language to a zone. OpenXUrl
 * and OpenXUrlEncodedUrl map that zone to the full page address and to the site identifier sent to
 * the service. PerformCall checks availability with that identifier and hands the page address to
 * the web view, whose load callback, wired in the constructor, calls OpenXLoaded to display the
 * popup.
 */
using System;
using static System.BzLogging;
using Pelmeto.Mitemex.BL.Enum;
using Pelmeto.Mitemex.BL.Interfaces;
using Pelmeto.Mitemex.SAL;
using Pelmeto.Mitemex.Utils.Constants;

namespace Pelmeto.Mitemex.BL.Controllers
{
	public class OpenXController
	{
		MitemexServiceAccess _mitemexServiceAccess;
		AppController _appController = AppController.Instance;
		IOpenXWebview _webView;

		public OpenXController(IOpenXWebview webView)
		{
			_webView = webView;
			// Hooks OpenXLoaded into the web view, so the popup can be shown once the page has
			// loaded.
			_webView.OpenXLoadedCallback = OpenXLoaded;
		}

		public OpenXZoneEnum? ZoneId
		{
			get
			{
				switch (_appController.Country)
				{
					// Belgium and Luxembourg split by language: Dutch gives BE_NL and any other
					// language BE_FR; French gives LU_FR and any other language LU_EN.
					case CountryEnum.BELGIUM:
						if (_appController.Language == LanguageEnum.DUTCH)
							return OpenXZoneEnum.BE_NL;
						else
							return OpenXZoneEnum.BE_FR;
					case CountryEnum.FRANCE:
						return OpenXZoneEnum.FR;
					case CountryEnum.NETHERLANDS:
						return OpenXZoneEnum.NL;
					case CountryEnum.SPAIN:
						return OpenXZoneEnum.ES;
					case CountryEnum.SWITZERLAND:
						return OpenXZoneEnum.CH;
					case CountryEnum.LUXEMBOURG:
						if (_appController.Language == LanguageEnum.FRENCH)
							return OpenXZoneEnum.LU_FR;
						else
							return OpenXZoneEnum.LU_EN;
					// Any other country has no zone, which makes both URL properties null and
					// makes PerformCall show the no-OpenX popup.
					default:
						return null;
				}
			}
		}

		public string OpenXUrl
		{
			get
			{
				var zoneId = ZoneId;
				if (!zoneId.HasValue)
				{
					return null;
				}
				switch (zoneId.Value)
				{
					case OpenXZoneEnum.BE_NL:
						return GeneralConstants.ServerUrl + "openx/page/app.cinema-be.example/nl";
					case OpenXZoneEnum.BE_FR:
						return GeneralConstants.ServerUrl + "openx/page/app.cinema-be.example/fr";
					case OpenXZoneEnum.FR:
						return GeneralConstants.ServerUrl + "openx/page/app.cinema-fr.example";
					case OpenXZoneEnum.ES:
						return GeneralConstants.ServerUrl + "openx/page/app.cinema-es.example";
					case OpenXZoneEnum.CH:
						return GeneralConstants.ServerUrl + "openx/page/app.cinema-ch.example";
					case OpenXZoneEnum.NL:
						return GeneralConstants.ServerUrl + "openx/page/app.cinema-nl.example";
					case OpenXZoneEnum.LU_FR:
						return GeneralConstants.ServerUrl + "openx/page/app.cinema-lu.example/fr";
					case OpenXZoneEnum.LU_EN:
						return GeneralConstants.ServerUrl + "openx/page/app.cinema-lu.example/en";
					default:
						return null;
				}
			}
		}

		/// <summary>
		/// Uses the same zone mapping as OpenXUrl but returns only the site part, with the slash
		/// percent-encoded as %2F.
		/// </summary>
		public string OpenXUrlEncodedUrl
		{
			get
			{
				var zoneId = ZoneId;
				if (!zoneId.HasValue)
				{
					return null;
				}
				switch (zoneId.Value)
				{
					case OpenXZoneEnum.BE_NL:
						return "app.cinema-be.example%2Fnl";
					case OpenXZoneEnum.BE_FR:
						return "app.cinema-be.example%2Ffr";
					case OpenXZoneEnum.FR:
						return "app.cinema-fr.example";
					case OpenXZoneEnum.ES:
						return "app.cinema-es.example";
					case OpenXZoneEnum.CH:
						return "app.cinema-ch.example";
					case OpenXZoneEnum.NL:
						return "app.cinema-nl.example";
					case OpenXZoneEnum.LU_FR:
						return "app.cinema-lu.example%2Ffr";
					case OpenXZoneEnum.LU_EN:
						return "app.cinema-lu.example%2Fen";
					default:
						return null;
				}
			}
		}

		/// <summary>
		/// Declared async void, so callers cannot await it or observe when it finishes; ZoneId is
		/// re-evaluated on each OpenXUrl read.
		/// </summary>
		public async void PerformCall()
		{
			if (OpenXUrl == null)
			{
				_appController.NoOpenXPopup();
				return;
			}

			string hasOpenX;
			bool hasOpenXBool;
			hasOpenX = await MitemexServiceAccess.Instance.GetOpenXAvailable(OpenXUrlEncodedUrl);
			
			// The reply must parse as a bool, and bool.TryParse accepts "true" or "false" in any
			// letter case; any other reply, like false, ends in the no-OpenX popup without loading
			// the page.
			if (!bool.TryParse(hasOpenX, out hasOpenXBool))
			{
				_appController.NoOpenXPopup();
				return;
			}
			Log(hasOpenXBool, "Has openX");

			if (!hasOpenXBool)
			{
				_appController.NoOpenXPopup();
				return;
			}
			_webView.LoadSelligent(OpenXUrl);
		}

		public async void OpenXLoaded(IOpenXWebview target)
		{
			// Passes empty strings for the popup's two text arguments.
			_appController.DisplayOpenXPopup(target, "", "");
		}
	}
}
