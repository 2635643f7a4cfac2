using System.Net;

namespace Pelmeto.SL
{
	/// <summary>
	/// How a request body is sent: JSON as application/json, anything else form url encoded.
	/// </summary>
	public enum ContentType
	{
		XFORM,
		JSON,
		plaintext = XFORM,
		json = JSON
	}

	/// <summary>
	/// The HTTP message handler the services send through, with its cookie handling.
	/// </summary>
	public interface IPelmetoMessageHandler
	{
		bool UseCookies { get; set; }
		void SetCookieContainer(CookieContainer container);
		void AddCookie(string domain, string name, string value);
		void RemoveCookie(string domain, string name);
		bool ContainsCookie(string domain, string name);
		void LoopThroughCookies();
	}
}
