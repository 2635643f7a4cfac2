using System;
using System.IO;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;

namespace Pelmeto.SL
{
	/// <summary>
	/// Base class for the HTTP calls. Each request builds its own HttpClient through getNewClient,
	/// and failures are returned as strings starting with "error" instead of being thrown.
	/// </summary>
	public class PelmetoBaseService
	{

		/// <summary>
		/// Name/value pair used for bodies and query strings. The formatters skip any pair whose
		/// name or value is null.
		/// </summary>
		public class ServiceVariable
		{
			public ServiceVariable(string tmpVariable = "", object tmpValue = null)
			{
				variable = tmpVariable;
				value = tmpValue;
			}

			public string variable { get; set; }

			public object value { get; set; }

            public override string ToString()
            {
                // Example: variable "id" with value 5 gives {"id":5}, and value "x" gives
                // {"id":"x"}. The value goes through JsonConvert, while the name is inserted as it
                // stands.
                return "{\"" + variable + "\":" + JsonConvert.SerializeObject(value) + "}";
            }
		}

		string baseURL;
		public PelmetoBaseService(string tmpBaseUrl = "")
		{
			this.baseURL = tmpBaseUrl;
		}

		public HttpClient getNewClient()
		{
			// NativeMessageHandler must be overridden with an object that derives from
			// HttpMessageHandler. The base getter is never assigned and yields null, which
			// HttpClient rejects, and any other type fails the cast. BaseAddress needs an absolute
			// URI, and new Uri throws UriFormatException for text it cannot parse, so the service
			// must be built with a real base URL.
			var client = new HttpClient((HttpMessageHandler)NativeMessageHandler) { BaseAddress = new Uri(baseURL) };
			client.Timeout = this.Timeout;
			return client;
		}

		/// <summary>
		/// Gets a value that indicates whether a server certificate is accepted for authentication.
		/// </summary>
		public virtual bool ServerCertificateValidationCallback
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// Gets a value that indicates whether to use Nagle's algorithm for a System.Net.Sockets.Socket.
		/// </summary>
		public virtual bool UseNagleAlgorithm
		{
			get
			{
				return false;
			}
		}

		/// <summary>
		/// Gets whether expect continue headers will be used
		/// </summary>
		public virtual bool Expect100Continue
		{
			get { return false; }
		}

		/// <summary>
		/// Gets the maximum number of TCP connections that can be used
		/// </summary>
		public virtual int DefaultConnectionLimit
		{
			get { return 4; }
		}

		public virtual IPelmetoMessageHandler NativeMessageHandler
		{
			get;
		}

		/// <summary>
		/// Gets the timeout for http web service requests
		/// </summary>
		public virtual TimeSpan Timeout
		{
			get { return new TimeSpan(0, 1, 0); } //Default 1 Minute
		}

		public TimeSpan DefaultTimeout
		{
			get { return new TimeSpan(0, 1, 40); } //Default 1 Minute 40 Seconds
		}

		protected virtual void SetServerSettings()
		{
		}


		/// <summary>
		/// Base function used to perform Put request - **BUGID1191
		/// </summary>
		/// <param name="serviceurl">the url of the web service methodused for making request</param>
		/// <param name="json">json containing data being sent</param>
		/// <param name="contentType">type of content format being used XFORM or JSON</param>
		/// <param name="proxy">proxy if required</param>
		/// <param name="headers">optional headers required for server such as authorisation token</param>
		/// <returns></returns>
		public virtual async Task<string> asyncPutRequest(string serviceurl, string json, ContentType contentType = ContentType.XFORM, System.Net.IWebProxy proxy = null, WebHeaderCollection headers = null, bool defaultTimeout = false)
		{
			try
			{
				// A null json throws here. The catch below turns that into an "error ..." string
				// like any other failure.
				json = json.Trim();
				return await asyncRawUrlPutRequest(serviceurl, json, contentType, defaultTimeout ? DefaultTimeout : Timeout, proxy, headers);
			}
			catch (Exception e)
			{
				// Wrappers never throw to the caller. Failures are logged and returned as text
				// beginning with "error", so callers test that prefix rather than catching.
				System.BzLogging.SendException(e);
				return "error " + e.Message;
			}
		}

		/**
		 * Function which is used to make a Put request to the api
		 * - requests a string from the url and uses callback function to hanlde the error or success of the request
		 * @String serviceurl is the Api service handler
		 * @IEnumerable<ServiceVariable> variables is the variables that need to be passed through to the Api service handler
		 * @ContentType contentType is an enum of the possible content types for example ContentType.XFORM needs a form url encoded request or ContentType.JSON wants json in a request body
		 * - asyncPutRequest(string serviceurl, IEnumerable<ServiceVariable> variables, ContentType contentType = ContentType.XFORM)
		 * @String return value of the function which needs to be avaialble to the code behind layer is a string
		* */
		public virtual async Task<string> asyncPutRequest(string serviceurl, IEnumerable<ServiceVariable> variables, ContentType contentType = ContentType.XFORM)
		{
			try
			{
				// The variables are serialized by formatPutVariables, giving a JSON array
				// whichever contentType is passed; contentType only sets the Content-Type label.
				return await asyncRawUrlPutRequest(serviceurl, variables, contentType); // Send in service url instead of full url.
			}
			catch (Exception e)
			{
				System.BzLogging.SendException(e);
				return "error " + e.Message;
			}
		}

		/// <summary>
		/// Function which is used to make a Put request to the api
		/// - requests a string from the url and uses callback function to hanlde the error or success
		/// - this allows you to send in a proxy if required.
		/// </summary>
		/// <param name="serviceurl">is the Api service handler</param>
		/// <param name="variables">variables that need to be passed through to the Api service handler</param>
		/// <param name="proxy">proxy if required</param>
		/// <param name="contentType">type of content format being used XFORM or JSON</param>
		/// <returns>string of returned content</returns>
		public virtual async Task<string> asyncPutRequest(string serviceurl, IEnumerable<ServiceVariable> variables, ContentType contentType, IWebProxy proxy)
		{

			try
			{
				return await asyncRawUrlPutRequest(serviceurl, variables, contentType, proxy); // Send in service url instead of full url.
			}
			catch (Exception e)
			{
				System.BzLogging.SendException(e);
				return "error " + e.Message;
			}
		}

		/// <summary>
		/// Function which is used to make a Put request to the api
		/// - requests a string from the url and uses callback function to hanlde the error or success
		/// - this allows you to send in a proxy if required.
		/// - this allows you to send in a header if required
		/// </summary>
		/// <param name="serviceurl">is the Api service handler</param>
		/// <param name="variables">variables that need to be passed through to the Api service handler</param>
		/// <param name="contentType">type of content format being used XFORM or JSON</param>
		/// <param name="proxy">proxy if required</param>
		/// <param name="headers">optional headers required for server such as authorisation token</param>
		/// <returns>string of returned content</returns>
		public virtual async Task<string> asyncPutRequest(string serviceurl, IEnumerable<ServiceVariable> variables, ContentType contentType, IWebProxy proxy, WebHeaderCollection headers)
		{
			try
			{
				return await asyncRawUrlPutRequest(serviceurl, variables, contentType, proxy, headers); // Send in service url instead of full url.
			}
			catch (Exception e)
			{
				System.BzLogging.SendException(e);
				return "error " + e.Message;
			}
		}

		/// <summary>
		/// Function which is used to make a Put request to the api
		/// - requests a string from the url and uses callback function to hanlde the error or success
		/// - this allows you to send in a proxy if required.
		/// - this allows you to send in a header if required
		/// - this allows you to pass in a cookie if required.
		/// </summary>
		/// <param name="serviceurl">is the Api service handler</param>
		/// <param name="variables">variables that need to be passed through to the Api service handler</param>
		/// <param name="contentType">type of content format being used XFORM or JSON</param>
		/// <param name="proxy">proxy if required</param>
		/// <param name="headers">optional headers required for server such as authorisation token</param>
		/// <param name="cookieContainer">cookie container if required</param>
		/// <returns>string of returned content</returns>
		public virtual async Task<string> asyncPutRequest(string serviceurl, IEnumerable<ServiceVariable> variables, ContentType contentType, IWebProxy proxy, WebHeaderCollection headers, CookieContainer cookieContainer)
		{
			try
			{
				return await asyncRawUrlPutRequest(serviceurl, variables, contentType, proxy, headers, cookieContainer); // Send in service url instead of full url.
			}
			catch (Exception e)
			{
				System.BzLogging.SendException(e);
				return "error " + e.Message;
			}
		}

		/// <summary>
		/// Function which is used to make a Put request to the api
		/// - requests a string from the url and uses callback function to hanlde the error or success
		/// </summary>
		/// <param name="url">full pathway to the api requested</param>
		/// <param name="variables">variables that need to be passed through to the Api service handler</param>
		/// <param name="contentType">type of content format being used XFORM or JSON</param>
		/// <param name="proxy">optional proxy</param>
		/// <param name="headers">optional headers</param>
		/// <param name="cookieContainer">optional cookie container</param>
		/// <param name="defaultTimeout">optionaly use a timout of 100 seconds</param>
		/// <returns></returns>
		public virtual async Task<string> asyncRawUrlPutRequest(string url, IEnumerable<ServiceVariable> variables, ContentType contentType, IWebProxy proxy = null, WebHeaderCollection headers = null, CookieContainer cookieContainer = null, bool defaultTimeout = false)
		{
			string jsonObj = formatPutVariables(variables);
			return await asyncRawUrlPutRequest(url, jsonObj, contentType, defaultTimeout ? DefaultTimeout : Timeout, proxy, headers, cookieContainer); // Send in service url instead of full url.
		}

		/// <summary>
		/// asyncRawUrlPutRequest
		/// Function which is used to make a raw Put request to the api
		/// - requests a response string from the url and uses callback function to hanlde the error or success
		/// </summary>
		/// <param name="url">the url of the web service methodused for making request</param>
		/// <param name="json">json containing data being sent</param>
		/// <param name="contentType">type of content format being used XFORM or JSON</param>
		/// <param name="proxy">proxy if required</param>
		/// <param name="headers">optional headers required for server such as authorisation token</param>
		/// <returns></returns>
		public virtual async Task<string> asyncRawUrlPutRequest(string url, string json, ContentType contentType, System.TimeSpan timeout, System.Net.IWebProxy proxy = null, WebHeaderCollection headers = null, CookieContainer cookieContainer = null)
		{
			HttpClient client = this.getNewClient();
			if (timeout != this.DefaultTimeout)
			{
				client.Timeout = timeout;
			}
			var message = new HttpRequestMessage(HttpMethod.Put, url);

			byte[] resultsBytes = Encoding.UTF8.GetBytes(json);
			var payload = new ByteArrayContent(resultsBytes);
			payload.Headers.ContentType = setContentType(contentType);
			message.Content = payload;

			// setHeaders runs after the client exists because the Authorization value goes onto
			// the client's default headers, not the message.
			message = setHeaders(ref client, headers, message);

			HttpResponseMessage response = null;
			HttpRequestException requestError = null;
			int errorState = 0;
			try
			{
				response = await client.SendAsync(message);
				return await GetResponse(response);
			}
			catch (HttpRequestException hr)
			{
				requestError = hr;
				errorState = 1;
				// Handle HttpRequestException (Ex: Invalid web server address, or cannot access Internet)
			}
			catch (Exception e)
			{
				System.BzLogging.SendException(e);
				return "error " + e.Message;
			}

			if (errorState == 1)
			{
				System.BzLogging.SendException(requestError);

				// response is set only when SendAsync returned, so this branch means reading the
				// body failed afterwards. A connection failure leaves it null and the exception
				// message is used instead.
				if (response != null)
				{
					//Check the content of the response and display error if returned by the server
					string strContent = await response.Content.ReadAsStringAsync();

					return "error " + strContent;
				}
				else
				{
					return "error " + requestError.Message;
				}
			}

			return "error";
		}


		/// <summary>
		/// Function which is used to make a Post request to the api - **bid1191
		/// - requests a string from the url and uses callback function to hanlde the error or success
		/// </summary>
		/// <param name="serviceurl">the url of the web service methodused for making request</param>
		/// <param name="variables">variables being sent in the post</param>
		/// <param name="contentType">type of content format being used XFORM or JSON</param>
		/// <param name="proxy">proxy if required</param>
		/// <param name="headers">optional headers required for server such as authorisation token</param>
		/// <param name="defaultTimeout">optionaly use a timout of 100 seconds</param>
		/// <returns>passes back a json string</returns>
		public virtual async Task<string> asyncPostRequest(string serviceurl, IEnumerable<ServiceVariable> variables, ContentType contentType = ContentType.XFORM, IWebProxy proxy = null, WebHeaderCollection headers = null, bool defaultTimeout = false)
		{
			try
			{
				return await asyncRawUrlPostRequest(serviceurl, variables, contentType, defaultTimeout ? DefaultTimeout : Timeout, proxy, headers); // Send in service url instead of full url.
			}
			catch (Exception e)
			{
				System.BzLogging.SendException(e);
			}
			// POST and DELETE wrappers return a bare "error" and drop the exception message. PUT
			// wrappers append the message after "error ", and GET wrappers append it after "error:
			// ".
			return "error";
		}

		/// <summary>
		/// Function which is used to make a Post request to the api - **bid1191
		/// - requests a string from the url and uses callback function to hanlde the error or success
		/// </summary>
		/// <param name="serviceurl">the url of the web service methodused for making request</param>
		/// <param name="json">the variables in json format</param>
		/// <param name="contentType">type of content format being used XFORM or JSON</param>
		/// <param name="proxy">proxy if required</param>
		/// <param name="headers">optional headers required for server such as authorisation token</param>
		/// <param name="defaultTimeout">optionaly use a timout of 100 seconds</param>
		/// <returns>passes back a json string</returns>
		public virtual async Task<string> asyncPostRequest(string serviceurl, string json, ContentType contentType = ContentType.JSON, IWebProxy proxy = null, WebHeaderCollection headers = null, bool defaultTimeout = false)
		{
			try
			{
				return await asyncRawUrlPostRequest(serviceurl, json, contentType, defaultTimeout ? DefaultTimeout : Timeout, proxy, headers); // Send in service url instead of full url.
			}
			catch (Exception e)
			{
				System.BzLogging.SendException(e);
			}
			return "error";
		}

		/// <summary>
		/// Function which is used to make a Post request to the api
		/// - requests a string from the url and uses callback function to hanlde the error or success
		/// </summary>
		/// <param name="serviceurl">the url of the web service methodused for making request</param>                                                                
		/// <param name="variables">variables being sent in the post</param>
		/// <param name="contentType">type of content format being used XFORM or JSON</param>
		/// <param name="proxy">proxy if required</param>
		/// <param name="defaultTimeout">optionaly use a timout of 100 seconds</param>
		/// <returns>passes back a json string</returns>
		public virtual async Task<string> asyncPostRequest(string serviceurl, IEnumerable<ServiceVariable> variables, ContentType contentType, IWebProxy proxy, bool defaultTimeout = false)
		{
			try
			{
				return await asyncRawUrlPostRequest(serviceurl, variables, contentType, defaultTimeout ? DefaultTimeout : Timeout, proxy, null); // Send in service url instead of full url.
			}
			catch (Exception e)
			{
				System.BzLogging.SendException(e);
			}
			return "error";
		}

		/// <summary>
		/// Function which is used to make a Post request to the api
		/// - requests a string from the url and uses callback function to hanlde the error or success
		/// </summary>
		/// <param name="serviceurl">the url of the web service methodused for making request</param>
		/// <param name="variables">variables being sent in the post</param>
		/// <param name="contentType">type of content format being used XFORM or JSON</param>
		/// <param name="defaultTimeout">optionaly use a timout of 100 seconds</param>
		/// <returns>passes back a json string</returns>
		public virtual async Task<string> asyncPostRequest(string serviceurl, IEnumerable<ServiceVariable> variables, ContentType contentType, bool defaultTimeout = false)
		{
			try
			{
				return await asyncRawUrlPostRequest(serviceurl, variables, contentType, defaultTimeout ? DefaultTimeout : Timeout, null, null); // Send in service url instead of full url.
			}
			catch (Exception e)
			{
				System.BzLogging.SendException(e);
			}
			return "error";
		}

		/// <summary>
		/// Function which is used to make a Post request to the api
		/// - requests a string from the url and uses callback function to hanlde the error or success
		/// </summary>
		/// <param name="serviceurl">the url of the web service methodused for making request</param>
		/// <param name="variables">variables being sent in the post</param>
		/// <param name="contentType">type of content format being used XFORM or JSON</param>
		/// <param name="proxy">proxy if required</param>
		/// <param name="headers">optional headers required for server such as authorisation token</param>
		/// <param name="cookieContainer">required for session cookies.</param>
		/// <param name="defaultTimeout">optionaly use a timout of 100 seconds</param>
		/// <returns>passes back a json string</returns>
		public virtual async Task<string> asyncPostRequest(string serviceurl, IEnumerable<ServiceVariable> variables, ContentType contentType, IWebProxy proxy, WebHeaderCollection headers, CookieContainer cookieContainer, bool defaultTimeout = false)
		{
			try
			{
				return await asyncRawUrlPostRequest(serviceurl, variables, contentType, defaultTimeout ? DefaultTimeout : Timeout, proxy, headers, cookieContainer); // Send in service url instead of full url.
			}
			catch (Exception e)
			{
				System.BzLogging.SendException(e);
			}
			return "error";
		}

		/// <summary>
		/// Function which is used to make a raw Post request to the api
		/// - requests a string from the url and uses callback function to hanlde the error or success 
		/// </summary>
		/// <param name="url">full pathway of the api requested</param>
		/// <param name="variables">variables being sent in the post</param>
		/// <param name="contentType">type of content format being used XFORM or JSON</param>
		/// <param name="timeout">create a new timespan of different duration to speed up the server response.</param>
		/// <param name="proxy">optional proxy</param>
		/// <param name="headers">optional headers</param>
		/// <param name="cookieContainer">optional cookies.</param>
		/// <returns>passes back a json string</returns>
		public virtual async Task<string> asyncRawUrlPostRequest(string url, IEnumerable<ServiceVariable> variables, ContentType contentType, System.TimeSpan timeout, System.Net.IWebProxy proxy = null, WebHeaderCollection headers = null, CookieContainer cookieContainer = null)
		{
			HttpClient client = this.getNewClient();
			if (timeout != DefaultTimeout)
			{
				client.Timeout = timeout;
			}
			var message = new HttpRequestMessage(HttpMethod.Post, url);

			byte[] resultsBytes;
			// ContentType.JSON picks the quoted-object encoding; any other value falls back to
			// form text, matching the label chosen by setContentType.
			if (contentType == ContentType.JSON)
				resultsBytes = formatPostJsonVariables(variables);
			else
				resultsBytes = formatPostVariables(variables);
			var payload = new ByteArrayContent(resultsBytes);
			payload.Headers.ContentType = setContentType(contentType);
			message.Content = payload;

			message = setHeaders(ref client, headers, message);
			System.BzLogging.Log(client.BaseAddress + message.RequestUri.OriginalString, "DEBUG");
			HttpResponseMessage response = null;
			HttpRequestException requestError = null;
			int errorState = 0;
			try
			{
				response = await client.SendAsync(message);
				string strResp = await GetResponse(response);
				System.BzLogging.Log(strResp, "Response from " + client.BaseAddress + message.RequestUri.OriginalString);
				return strResp;
			}
			catch (HttpRequestException hr)
			{
				requestError = hr;
				errorState = 1;
				// Handle HttpRequestException (Ex: Invalid web server address, or cannot access Internet)
			}
			catch (Exception e)
			{
				System.BzLogging.SendException(e);
				return "error " + e.Message;
			}

			if (errorState == 1)
			{
				System.BzLogging.SendException(requestError);
				// Same rule as the PUT path: a non-null response means the send succeeded and a
				// later read failed.
				if (response != null)
				{
					//Check the content of the response and display error if returned by the server
					string strContent = await response.Content.ReadAsStringAsync();

					return "error " + strContent;
				}
				else
				{
					return "error " + requestError.Message;
				}
			}
			return "error";
		}

		/// <summary>
		/// Function which is used to make a raw Post request to the api with a json body
		/// - requests a string from the url and uses callback function to hanlde the error or success 
		/// </summary>
		/// <param name="url">full pathway of the api requested</param>
		/// <param name="json">json containing data being sent</param>
		/// <param name="contentType">type of content format being used XFORM or JSON</param>
		/// <param name="timeout">create a new timespan of different duration to speed up the server response.</param>
		/// <param name="proxy">optional proxy</param>
		/// <param name="headers">optional headers</param>
		/// <param name="cookieContainer">optional cookies.</param>
		/// <returns>passes back a json string</returns>
		public virtual async Task<string> asyncRawUrlPostRequest(string url, string json, ContentType contentType, System.TimeSpan timeout, System.Net.IWebProxy proxy = null, WebHeaderCollection headers = null, CookieContainer cookieContainer = null)
		{
			HttpClient client = this.getNewClient();
			if (timeout != DefaultTimeout)
			{
				client.Timeout = timeout;
			}
			var message = new HttpRequestMessage(HttpMethod.Post, url);

			byte[] resultsBytes = Encoding.UTF8.GetBytes(json);
			var payload = new ByteArrayContent(resultsBytes);
			payload.Headers.ContentType = setContentType(contentType);
			message.Content = payload;

			message = setHeaders(ref client, headers, message);
			HttpResponseMessage response = null;
			HttpRequestException requestError = null;
			int errorState = 0;
			try
			{
				response = await client.SendAsync(message);
				return await GetResponse(response);
			}
			catch (HttpRequestException hr)
			{
				requestError = hr;
				errorState = 1;
				// Handle HttpRequestException (Ex: Invalid web server address, or cannot access Internet)
			}
			catch (Exception e)
			{
				System.BzLogging.SendException(e);
				return "error " + e.Message;
			}

			if (errorState == 1)
			{
				System.BzLogging.SendException(requestError);
				if (response != null)
				{
					//Check the content of the response and display error if returned by the server
					string strContent = await response.Content.ReadAsStringAsync();

					return "error " + strContent;
				}
				else
				{
					return "error " + requestError.Message;
				}
			}
			return "error";
		}

		/// <summary>
		/// Function which is used to make a Get request to the api
		/// - requests a string from the url and uses callback function to hanlde the error or success
		/// </summary>
		/// <param name="serviceurl">the url of the web service methodused for making request</param>
		/// <param name="variables">variables being sent as get variables</param>
		/// <param name="contentType">type of content format being used XFORM or JSON</param>
		/// <param name="defaultTimeout">optionaly use a timout of 100 seconds</param>
		/// <returns>passes back a json string</returns>
		public virtual async Task<string> asyncGetRequest(string serviceurl, IEnumerable<ServiceVariable> variables, ContentType contentType = ContentType.XFORM, bool defaultTimeout = false)
		{
			try
			{
				return await asyncRawGetRequest(serviceurl, variables, contentType, defaultTimeout ? DefaultTimeout : Timeout, null, null); // Send in service url instead of full url.
			}
			catch (Exception e)
			{
				System.BzLogging.SendException(e);
				return "error: " + e.Message;
			}
		}

		/// <summary>
		/// Function which is used to make a Get request to the api
		/// - requests a string from the url and uses callback function to hanlde the error or success
		/// </summary>
		/// <param name="serviceurl">The url of the web service methodused for making request</param>
		/// <param name="variables">variables being sent as get variables</param>
		/// <param name="contentType">type of content format being used XFORM or JSON</param>
		/// <param name="proxy">proxy if required</param>
		/// <param name="defaultTimeout">optionaly use a timout of 100 seconds</param>
		/// <returns></returns>
		public virtual async Task<string> asyncGetRequest(string serviceurl, IEnumerable<ServiceVariable> variables, ContentType contentType, IWebProxy proxy, bool defaultTimeout = false)
		{
			try
			{
				return await asyncRawGetRequest(serviceurl, variables, contentType, defaultTimeout ? DefaultTimeout : Timeout, proxy, null); // Send in service url instead of full url.
			}
			catch (Exception e)
			{
				System.BzLogging.SendException(e);
				return "error: " + e.Message;
			}
		}

		/// <summary>
		/// Function which is used to make a Get request to the api
		/// - requests a string from the url and uses callback function to hanlde the error or success
		/// </summary>
		/// <param name="serviceurl">The url of the web service methodused for making request</param>
		/// <param name="variables">variables being sent as get variables</param>
		/// <param name="contentType">type of content format being used XFORM or JSON</param>
		/// <param name="proxy">proxy if required</param>
		/// <param name="headers">optional headers required for server such as authorisation token</param>
		/// <param name="defaultTimeout">optionaly use a timout of 100 seconds</param>
		/// <returns></returns>
		public virtual async Task<string> asyncGetRequest(string serviceurl, IEnumerable<ServiceVariable> variables, ContentType contentType, IWebProxy proxy, WebHeaderCollection headers, bool defaultTimeout = false)
		{
			try
			{
				return await asyncRawGetRequest(serviceurl, variables, contentType, defaultTimeout ? DefaultTimeout : Timeout, proxy, headers); // Send in service url instead of full url.
			}
			catch (Exception e)
			{
				System.BzLogging.SendException(e);
				return "error: " + e.Message;
			}
		}

		/// <summary>
		/// Function which is used to make a Get request to the api
		/// - requests a string from the url and uses callback function to hanlde the error or success
		/// </summary>
		/// <param name="serviceurl">The url of the web service methodused for making request</param>
		/// <param name="variables">variables being sent as get variables</param>
		/// <param name="contentType">type of content format being used XFORM or JSON</param>
		/// <param name="proxy">proxy if required</param>
		/// <param name="headers">optional headers required for server such as authorisation token</param>
		/// <param name="cookieContainer">required for session cookies.</param>
		/// <param name="defaultTimeout">optionaly use a timout of 100 seconds</param>
		/// <returns></returns>
		public virtual async Task<string> asyncGetRequest(string serviceurl, IEnumerable<ServiceVariable> variables, ContentType contentType, IWebProxy proxy, WebHeaderCollection headers, CookieContainer cookieContainer, bool defaultTimeout = false)
		{
			try
			{
				return await asyncRawGetRequest(serviceurl, variables, contentType, defaultTimeout ? DefaultTimeout : Timeout, proxy, headers, cookieContainer); // Send in service url instead of full url.
			}
			catch (Exception e)
			{
				System.BzLogging.SendException(e);
				return "error: " + e.Message;
			}
		}

		/// <summary>
		/// Function which is used to make a raw Get request to the api
		/// - requests a string from the url and uses callback function to hanlde the error or success
		/// </summary>
		/// <param name="url">full pathway of the api requested</param>
		/// <param name="variables">variables being sent as get variables</param>
		/// <param name="contentType">type of content format being used XFORM or JSON</param>
		/// <param name="timeout">create a new timespan of different duration to speed up the server response.</param>
		/// <param name="proxy">optional proxy</param>
		/// <param name="headers">optional headers</param>
		/// <param name="cookieContainer">optional cookies.</param>
		/// <returns></returns>
		public virtual async Task<string> asyncRawGetRequest(string url, IEnumerable<ServiceVariable> variables, ContentType contentType, System.TimeSpan timeout, System.Net.IWebProxy proxy = null, WebHeaderCollection headers = null, CookieContainer cookieContainer = null)
		{
			HttpClient client = this.getNewClient();
			if (timeout != DefaultTimeout)
			{
				client.Timeout = timeout;
			}
			string jsonObj = formatGetVariables(variables);
			// The query string is appended as it stands, e.g. "items" + "?a=1" gives "items?a=1",
			// which the client resolves against BaseAddress.
			string urlToUse = url + jsonObj;
			var message = new HttpRequestMessage(HttpMethod.Get, urlToUse);

			message = setHeaders(ref client, headers, message);
			HttpResponseMessage response = null;
			System.BzLogging.Log(client.BaseAddress + message.RequestUri.OriginalString, "URL");
			// Only header names are logged. The Authorization value sits on the client's default
			// headers rather than in message.Headers, so it does not appear in this list.
			System.BzLogging.Log(string.Join(", ", message.Headers.Select(h => h.Key)), "Headers");
			System.BzLogging.Log(message.Method, "method");
			Exception requestError = null;
			int errorState = 0;
			try
			{
				response = await client.SendAsync(message);
				string strResp = await GetResponse(response);
				System.BzLogging.Log(strResp, "Response from " + client.BaseAddress + message.RequestUri.OriginalString);
				return strResp;
			}
			catch (Exception e)
			{
				// Unlike the POST and PUT paths this catches every exception type, a timeout
				// included, and the full URL is logged below.
				requestError = e;
				errorState = 1;
			}

			if (errorState == 1)
			{
				System.BzLogging.SendException(requestError);
				System.BzLogging.Log("With url " + client.BaseAddress + urlToUse, "DEBUG");

				if (response != null)
				{
					//Check the content of the response and display error if returned by the server
					string strContent = await response.Content.ReadAsStringAsync();

					return "error " + strContent;
				}
				else
				{
					return "error " + requestError.Message;
				}
			}
			return "error";
		}


		// **************
		// ** DELETE REQUESTS
		// **************

		/// <summary>
		/// Function which is used to make a Delete request to the api
		/// </summary>
		/// <param name="serviceurl"></param>
		/// <param name="variables"></param>
		/// <param name="contentType"></param>
		/// <returns></returns>
		public virtual async Task<string> asyncDeleteRequest(string serviceurl, IEnumerable<ServiceVariable> variables, ContentType contentType = ContentType.XFORM)
		{
			try
			{
				return await asyncRawUrlDeleteRequest(serviceurl, variables, contentType, Timeout, null, null, null); // Send in service url instead of full url.
			}
			catch (Exception e)
			{
				System.BzLogging.SendException(e);
			}
			return "error";
		}

		/// <summary>
		/// Function for making web a delete call
		/// - allows for passing in a json object
		/// - accepts a proxy
		/// - accepts an array of headers
		/// </summary>
		/// <param name="serviceurl">url of the webservice</param>
		/// <param name="json">json object containing variables</param>
		/// <param name="contentType">Type of content used XFORM or JSON</param>
		/// <param name="proxy">per call proxy</param>
		/// <param name="headers">per call header</param>
		/// <returns></returns>
		public virtual async Task<string> asyncDeleteRequest(string serviceurl, string json, ContentType contentType, IWebProxy proxy, WebHeaderCollection headers)
		{
			try
			{
				return await asyncRawUrlDeleteRequest(serviceurl, json, contentType, Timeout, proxy, headers); // Send in service url instead of full url.
			}
			catch (Exception e)
			{
				System.BzLogging.SendException(e);
			}
			return "error";
		}

		/// <summary>
		/// Function which is used to make a Delete request to the api
		/// </summary>
		/// <param name="serviceurl"></param>
		/// <param name="variables"></param>
		/// <param name="contentType"></param>
		/// <returns></returns>
		public virtual async Task<string> asyncDeleteRequest(string serviceurl, IEnumerable<ServiceVariable> variables, ContentType contentType, IWebProxy proxy)
		{
			try
			{
				return await asyncRawUrlDeleteRequest(serviceurl, variables, contentType, Timeout, proxy, null, null); // Send in service url instead of full url.
			}
			catch (Exception e)
			{
				System.BzLogging.SendException(e);
			}
			return "error";
		}

		/// <summary>
		/// Function which is used to make a Delete request to the api
		/// </summary>
		/// <param name="serviceurl"></param>
		/// <param name="variables"></param>
		/// <param name="contentType"></param>
		/// <returns></returns>
		public virtual async Task<string> asyncDeleteRequest(string serviceurl, IEnumerable<ServiceVariable> variables, ContentType contentType, IWebProxy proxy, WebHeaderCollection headers)
		{
			try
			{
				return await asyncRawUrlDeleteRequest(serviceurl, variables, contentType, Timeout, proxy, headers, null); // Send in service url instead of full url.
			}
			catch (Exception e)
			{
				System.BzLogging.SendException(e);
			}
			return "error";
		}

		/// <summary>
		/// Function which is used to make a Delete request to the api
		/// </summary>
		/// <param name="serviceurl"></param>
		/// <param name="variables"></param>
		/// <param name="contentType"></param>
		/// <returns></returns>
		public virtual async Task<string> asyncDeleteRequest(string serviceurl, IEnumerable<ServiceVariable> variables, ContentType contentType, IWebProxy proxy, WebHeaderCollection headers, CookieContainer cookieContainer)
		{
			try
			{
				return await asyncRawUrlDeleteRequest(serviceurl, variables, contentType, Timeout, proxy, headers, cookieContainer); // Send in service url instead of full url.
			}
			catch (Exception e)
			{
				System.BzLogging.SendException(e);
			}
			return "error";
		}

		public virtual async Task<string> asyncRawUrlDeleteRequest(string url, IEnumerable<ServiceVariable> variables, ContentType contentType, System.TimeSpan timeout, System.Net.IWebProxy proxy = null, WebHeaderCollection headers = null, CookieContainer cookieContainer = null)
		{
			HttpClient client = this.getNewClient();
			if (timeout != DefaultTimeout)
			{
				client.Timeout = timeout;
			}
			var message = new HttpRequestMessage(HttpMethod.Delete, url);
			// DELETE carries a body encoded the same way as POST: a JSON object for
			// ContentType.JSON, form text otherwise.
			byte[] resultsBytes;
			if (contentType == ContentType.JSON)
				resultsBytes = formatPostJsonVariables(variables);
			else
				resultsBytes = formatPostVariables(variables);
			var payload = new ByteArrayContent(resultsBytes);
			payload.Headers.ContentType = setContentType(contentType);
			message.Content = payload;

			message = setHeaders(ref client, headers, message);
			try
			{
				HttpResponseMessage response = await client.SendAsync(message);
				return await GetResponse(response);
			}
			catch (Exception e)
			{
				System.BzLogging.SendException(e);
				return "error " + e.Message;
			}
		}

		public virtual async Task<string> asyncRawUrlDeleteRequest(string url, string json, ContentType contentType, System.TimeSpan timeout, System.Net.IWebProxy proxy = null, WebHeaderCollection headers = null, CookieContainer cookieContainer = null)
		{
			HttpClient client = this.getNewClient();
			if (timeout != DefaultTimeout)
			{
				client.Timeout = timeout;
			}
			var message = new HttpRequestMessage(HttpMethod.Delete, url);

			byte[] resultsBytes = Encoding.UTF8.GetBytes(json);
			var payload = new ByteArrayContent(resultsBytes);
			payload.Headers.ContentType = setContentType(contentType);
			message.Content = payload;
			message = setHeaders(ref client, headers, message);
			try
			{
				HttpResponseMessage response = await client.SendAsync(message);
				return await GetResponse(response);
			}
			catch (Exception e)
			{
				System.BzLogging.SendException(e);
				return "error " + e.Message;
			}
		}

		/// <summary>
		/// Uploads the file to server.
		/// </summary>
		/// <returns>The file to server.</returns>
		/// <param name="actionUrl">Post method to action url</param>
		/// <param name="fileName">File name - should represent the file extension</param>
		/// <param name="paramFileStream">Param file stream. - Send in a valid stream</param>
		/// <param name="headers">Headers.</param>
		public virtual async Task<string> UploadFile(string actionUrl, string fileName, System.IO.Stream paramFileStream, WebHeaderCollection headers = null)
		{
			System.Net.Http.HttpClient client = this.getNewClient();
			// StreamContent reads paramFileStream from its current position, so the caller
			// positions the stream before the call.
			HttpContent fileStreamContent = new StreamContent(paramFileStream);
			var formData = new MultipartContent();
			fileStreamContent = setHeaders(ref client, headers, fileStreamContent);
			formData.Add(fileStreamContent);

			HttpResponseMessage response = null;
			Exception uploadError = null;
			int errorState = 0;
			try
			{
				response = client.PostAsync(actionUrl, fileStreamContent).Result;
				// A non-success response is logged here and is then still turned into an "error -
				// ..." string by GetResponse.
				if (!response.IsSuccessStatusCode)
					System.BzLogging.Log(response, "DEBUG");

				return await GetResponse(response);
			}
			catch (Exception e)
			{
				uploadError = e;
				errorState = 1;
			}

			if (errorState == 1)
			{
				System.BzLogging.SendException(uploadError);

				if (response != null)
				{
					//Check the content of the response and display error if returned by the server
					string strContent = await response.Content.ReadAsStringAsync();

					return "error " + strContent;
				}
				else
				{
					return "error " + uploadError.Message;
				}
			}

			return "error";
		}


		/// <summary>
		/// Format a list of ServiceVariable's into a string used for Put Requests
		/// </summary>
		/// <param name="variables"><see cref="IEnumerable<ServiceVariable>">A list of ServiceVariable containing the query string parameters and their values.</see></param>
		/// <returns>A formatted string</returns>
		public virtual string formatPutVariables(IEnumerable<ServiceVariable> variables)
		{
			// Newtonsoft serializes each ServiceVariable by its public properties, so the body is
			// an array such as [{"variable":"id","value":5}]. ServiceVariable.ToString is not used
			// here.
			string jsonString = JsonConvert.SerializeObject(variables);

			return jsonString;
		}

		/// <summary>
		/// Format a list of ServiceVariable's into a byte array used for Json Posting
		/// </summary>
		/// <param name="variables"><see cref="IEnumerable<ServiceVariable>">A list of ServiceVariable containing the query string parameters and their values.</see></param>
		/// <returns>A formatted byte array</returns>
		protected virtual byte[] formatPostJsonVariables(IEnumerable<ServiceVariable> variables)
		{
			string jsonString = "{";
			foreach (ServiceVariable variable in variables)
			{
				// Every value is written through ToString() inside quotes, so 5 becomes "5" and
				// true becomes "True". Entries with a null name or value are left out. Example:
				// a=1, b=x gives {"a":"1","b":"x"}.
				if (variable.value != null && variable.variable != null)
					jsonString += "\"" + variable.variable + "\":\"" + variable.value.ToString() + "\",";
			}

			// Count() walks variables a second time, so a lazily produced sequence runs twice.
			// When every entry was skipped there is no trailing comma and the result is "{}".
			if (variables.Count() > 0 && jsonString.EndsWith(","))
				jsonString = jsonString.Remove(jsonString.Length - 1, 1);

			jsonString += "}";
			return Encoding.UTF8.GetBytes(jsonString);
		}

		/// <summary>
		/// Format a list of ServiceVariable's into a byte array used for Post or Put Requests
		/// </summary>
		/// <param name="variables"><see cref="IEnumerable<ServiceVariable>">A list of ServiceVariable containing the query string parameters and their values.</see></param>
		/// <returns>A formatted byte array</returns>
		protected virtual byte[] formatPostVariables(IEnumerable<ServiceVariable> variables)
		{
			string formData = "";
			foreach (ServiceVariable variable in variables)
			{
				// Example: a=1, b=x gives "a=1&b=x". An empty list gives an empty body.
				if (variable.value != null && variable.variable != null)
					formData += variable.variable + "=" + variable.value.ToString() + "&";
			}

			if (variables.Count() > 0 && formData.EndsWith("&"))
				formData = formData.Remove(formData.Length - 1, 1);

			return Encoding.UTF8.GetBytes(formData);
		}


		/// <summary>
		/// Format a list of ServiceVariable's into a string used for HttpGet requests
		/// </summary>
		/// <param name="variables"><see cref="IEnumerable<ServiceVariable>">A list of ServiceVariable containing the query string parameters and their values.</see></param>
		/// <returns>A formatted string</returns>
		protected virtual string formatGetVariables(IEnumerable<ServiceVariable> variables)
		{
			// Example: a=1, b=2 gives "?a=1&b=2". An empty list leaves a lone "?", which is still
			// appended to the URL.
			string formData = "?";
			foreach (ServiceVariable variable in variables)
			{
				if (variable.value != null && variable.variable != null)
					formData += variable.variable + "=" + variable.value.ToString() + "&";
			}

			// This drops the last character whenever the list has items. If every entry was
			// skipped, the character removed is the "?" itself.
			if (variables.Count() > 0)
			{
				formData = formData.Remove(formData.Length - 1, 1);
			}

			return formData;

		}

			/// <summary>
			/// Generates the stream from string.
			/// </summary>
			/// <returns>The stream from string.</returns>
			/// <param name="s">The s.</param>
			public virtual Stream GenerateStreamFromString(string s)
		{
			var stream = new MemoryStream();
			// The writer is flushed but not disposed, because disposing a StreamWriter also closes
			// the MemoryStream it wraps. StreamWriter writes UTF-8 without a byte-order mark by
			// default.
			var writer = new StreamWriter(stream);
			writer.Write(s);
			writer.Flush();
			// Rewind so a reader starts at the first byte instead of at the end of what was
			// written.
			stream.Position = 0;

			return stream;
		}

		/// <summary>
		/// Gets the response.
		/// </summary>
		/// <returns>The response.</returns>
		/// <param name="response">Response.</param>
		private async Task<string> GetResponse(HttpResponseMessage response)
		{
			// A non-success status never throws. It comes back as an "error - ..." string, so the
			// HttpRequestException handlers in the callers only see transport failures or a failed
			// body read.
			if (response.IsSuccessStatusCode)
			{
				string strResult = await response.Content.ReadAsStringAsync();

				return strResult;
			}
			else
				return await GetDefaultErrorResponse(response);
		}

		/// <summary>
		/// Gets the default error response.
		/// </summary>
		/// <returns>The default error response.</returns>
		/// <param name="response">Response.</param>
		private async Task<string> GetDefaultErrorResponse(HttpResponseMessage response)
		{
			try
			{
				var statusCode = response.StatusCode;
				var reasonPhrase = await response.Content.ReadAsStringAsync();

				// Example: a 404 with body "missing" gives "error - Could not get the response:
				// NotFound > missing". The status prints as its HttpStatusCode name and the second
				// part is the response body.
				return String.Format("error - Could not get the response: {0} > {1}", statusCode, reasonPhrase);
			}
			catch (Exception er)
			{
				return "error - Could not get the response or check for errors: " + er.Message;
			}
		}


		/// <summary>
		/// Sets the type of the content.
		/// </summary>
		/// <returns>The content type.</returns>
		/// <param name="type">Type.</param>
		protected virtual MediaTypeHeaderValue setContentType (ContentType type)
		{
			// Any value other than JSON is labelled application/x-www-form-urlencoded.
			if (type == ContentType.JSON)
				return new MediaTypeHeaderValue("application/json");
			else
				return new MediaTypeHeaderValue("application/x-www-form-urlencoded");
		}

		protected virtual IPelmetoMessageHandler setCookies(IPelmetoMessageHandler messageHandler, CookieContainer cookies)
		{
			// A null container leaves the handler's cookie settings untouched. The same handler
			// instance is returned in both cases.
			if (cookies != null)
			{
				messageHandler.UseCookies = true;
				messageHandler.SetCookieContainer(cookies);
			}
			return messageHandler;
		}

		/// <summary>
		/// Adds the caller's headers to one request. client is passed by ref, but only its default
		/// headers are changed; the reference itself is not replaced.
		/// </summary>
		protected virtual HttpRequestMessage setHeaders(ref HttpClient client, WebHeaderCollection headers, HttpRequestMessage message)
		{
			try
			{
				if (headers != null)
				{
					// This lock only keeps the enumeration consistent against other code that
					// locks the same WebHeaderCollection instance.
					lock (headers)
					{
						foreach (string key in headers.AllKeys)
						{
							// Authorization is matched in any casing; every other key is copied
							// onto the message under the name given.
							if (key.ToLower() == "authorization")
							{
								lock (client)
								{
									// The header value is wrapped in the Bearer scheme, so it must
									// be the bare token. A value "abc" goes out as "Authorization:
									// Bearer abc", while "Bearer abc" would go out as "Bearer
									// Bearer abc". It is put on the client's default headers
									// rather than on the message, and a non-empty Authorization
									// already on the client is kept.
									var auth = new AuthenticationHeaderValue("Bearer", headers[key]);
									// Only an empty or missing Authorization on the client is
									// replaced, so the first authorization key met wins.
									if (client.DefaultRequestHeaders.Authorization == null || string.IsNullOrEmpty(client.DefaultRequestHeaders.Authorization.Parameter))
										client.DefaultRequestHeaders.Authorization = auth;
								} //else do nothing as we already have this
							}
							else
							{
								// HttpRequestHeaders.Add throws for content header names such as
								// Content-Type and for values it cannot parse. The catch below
								// then logs and leaves the loop, so keys after the failing one are
								// not added, but the message is still returned and sent.
								message.Headers.Add(key, headers[key]);
							}
						}
					}
				}
			}
			catch (Exception er)
			{
				System.BzLogging.SendException(er);
			}
			return message;
		}

		protected virtual HttpContent setHeaders(ref HttpClient client, WebHeaderCollection headers, HttpContent message)
		{
			try
			{
				if (headers != null)
				{
					lock (headers)
					{
						foreach (string key in headers.AllKeys)
						{
							if (key.ToLower() == "authorization")
							{
								lock (client)
								{
									var auth = new AuthenticationHeaderValue("Bearer", headers[key]);
									if (client.DefaultRequestHeaders.Authorization == null || string.IsNullOrEmpty(client.DefaultRequestHeaders.Authorization.Parameter))
										client.DefaultRequestHeaders.Authorization = auth;
								} //else do nothing as we already have this
							}
							else
							{
								// Here the headers land on the content, so request-only names such
								// as Accept throw and end the loop the same way.
								message.Headers.Add(key, headers[key]);
							}
						}
					}
				}
			}
			catch (Exception er)
			{
				System.BzLogging.SendException(er);
			}
			return message;
		}
	}
}
