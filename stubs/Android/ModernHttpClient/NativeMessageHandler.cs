// Stand-in for ModernHttpClient (NativeMessageHandler): the .NET HttpClientHandler does the real sending.
using System.Net.Http;

namespace ModernHttpClient
{
    /// <summary>
    /// On Android ModernHttpClient sends through OkHttp; here the requests go through the ordinary
    /// HttpClientHandler, so they really reach the server.
    /// </summary>
    public class NativeMessageHandler : HttpClientHandler
    {
        public NativeMessageHandler()
        {
        }
    }
}
