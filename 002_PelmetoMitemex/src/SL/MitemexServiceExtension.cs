/*
 * Adapts the shared PelmetoBaseService for this app: it supplies a cookie-managing message handler
 * and formats PUT bodies as JSON wrapped in a request object. The handler is created on first
 * access and reused for the service's life, so cookie changes made through it persist across
 * calls. Cookie lookups check both the http and https forms of a domain, while additions and
 * removals act on the https form only.
 */
using System;
using System.Collections.Generic;
using Pelmeto.SL;
using ModernHttpClient;
using Newtonsoft.Json.Linq;
using System.Net.Http;
using System.IO;
using Pelmeto.BL;
using System.Net;
using System.Collections;
using System.Reflection;

namespace Pelmeto.Mitemex.SL
{
    public class MitemexServiceExtension : PelmetoBaseService
    {
        public MitemexServiceExtension(string tmpBaseUrl) : base(tmpBaseUrl)
        {
        }

        PelmetoMessageHandler _handler;
        public override IPelmetoMessageHandler NativeMessageHandler
        {
            get
            {
                if (_handler == null)
                {
                    _handler = new PelmetoMessageHandler();
                }

                return _handler;
            }
        }

        /// <summary>
        /// Each variable becomes a property holding value.ToString(), so numbers turn into strings:
        /// variables a = 5 and b = x yield {"request" : {"a": "5", "b": "x"}}, with JObject's
        /// indentation. A repeated variable name makes JObject.Add throw, and a null value throws
        /// on ToString.
        /// </summary>
        public override string formatPutVariables(IEnumerable<ServiceVariable> variables)
        {
            JObject reqvalscontainer = new JObject();
            foreach (ServiceVariable var in variables)
            {
                reqvalscontainer.Add(var.variable, var.value.ToString());
            }

            return "{\"request\" : " + reqvalscontainer.ToString() + "}";
        }
        
        internal class PelmetoMessageHandler : NativeMessageHandler, IPelmetoMessageHandler
        {
            public PelmetoMessageHandler()
            {
                // With UseCookies false, the handler neither sends nor stores container cookies
                // until the interface property turns it on. Gzip and deflate response bodies are
                // unpacked automatically.
                UseCookies = false;
                AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
            }

            #region IPelmetoMessageHandler implementation

            /// <summary>
            /// The container drops expired cookies, so marking every match under the https URI
            /// removes it. Nothing happens when neither scheme holds the name.
            /// </summary>
            public void RemoveCookie(string domain, string name)
            {
                if (ContainsCookie(domain, name))
                {
                    foreach (Cookie cookie in CookieContainer.GetCookies(new Uri(string.Format("https://{0}/", domain))))
                    {
                        if (cookie.Name == name)
                        {
                            cookie.Expired = true;
                        }
                    }
                }
            }

            public void AddCookie(string domain, string name, string value)
            {
                // A name already present under http or https is left unchanged, so this never
                // overwrites a value. Uri or cookie construction errors are logged, not thrown.
                if (!ContainsCookie(domain, name))
                {
                    try
                    {
                        CookieContainer.Add(new Uri(string.Format("https://{0}/", domain)), new Cookie(name, value));
                    }
                    catch (Exception e)
                    {
                        BzLogging.SendException(e, "");
                    }
                    
                }
            }

            /// <summary>
            /// Checks http first and https only if needed; a name found under either scheme counts
            /// as present.
            /// </summary>
            public bool ContainsCookie(string domain, string name)
            {
                bool exists = false;

                foreach (Cookie cookie in CookieContainer.GetCookies(new Uri(string.Format("http://{0}/", domain))))
                {
                    if (cookie.Name == name)
                    {
                        exists = true;
                        break;
                    }
                }

                if (!exists)
                {
                    foreach (Cookie cookie in CookieContainer.GetCookies(new Uri(string.Format("https://{0}/", domain))))
                    {
                        if (cookie.Name == name)
                        {
                            exists = true;
                            break;
                        }
                    }
                }

                return exists;
            }

            public void LoopThroughCookies()
            {
                // Reads the container's private m_domainTable field by reflection to get the
                // domain keys; on runtimes whose CookieContainer lacks that field, InvokeMember
                // throws.
                Hashtable table = (Hashtable)CookieContainer.GetType().InvokeMember("m_domainTable", BindingFlags.NonPublic | BindingFlags.GetField | BindingFlags.Instance, null, CookieContainer, new object[] { });


                foreach (var key in table.Keys)
                {
                    foreach (Cookie cookie in CookieContainer.GetCookies(new Uri(string.Format("http://{0}/", key))))
                    {
                        BzLogging.Log(string.Format("Name = {0} ; Domain = {1}; Path = {2}", cookie.Name, cookie.Domain, cookie.Path));
                    }

                    // An https query also returns non-secure cookies, so the same cookie can be
                    // logged by both loops.
                    foreach (Cookie cookie in CookieContainer.GetCookies(new Uri(string.Format("https://{0}/", key))))
                    {
                        BzLogging.Log(string.Format("Https Name = {0} ; Domain = {1}; Path = {2}; Datetime = {3}", cookie.Name, cookie.Domain, cookie.Path, cookie.Expires));
                    }
                }
            }

            bool IPelmetoMessageHandler.UseCookies
            {
                get { return UseCookies; }
                set { UseCookies = value; }
            }

            /// <summary>
            /// Replaces the container outright, so cookies added earlier through this handler are
            /// no longer seen.
            /// </summary>
            public void SetCookieContainer(CookieContainer container)
            {
                CookieContainer = container;
            }

            #endregion
        }
    }
}
