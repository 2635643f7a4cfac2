/*
 * Web view contract that loads HTML with a base URL or loads a URL through LoadSelligent. It reads
 * its HTML back, synchronously or asynchronously, reports loading through OpenXLoadedCallback and
 * raises OpenExternalUrl with a URL string.
 */
using System;
using System.Threading.Tasks;

namespace Pelmeto.Mitemex.BL.Interfaces
{
    public interface IOpenXWebview
    {
        event Action<string> OpenExternalUrl;

        void LoadHTML(string html, string baseUrl);
        void LoadSelligent(string url);

        Action<IOpenXWebview> OpenXLoadedCallback { get; set; }
        
        string ReadHTMLContent();
   
        Task<string> ReadHTMLContentAsync();

        string OpenXLocalHtml { get; }
    }
}
