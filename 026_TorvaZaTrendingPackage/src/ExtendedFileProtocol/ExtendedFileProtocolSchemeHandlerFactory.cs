/*
 * Hands CefSharp a new ExtendedFileProtocolSchemeHandler for every request, so requests share no
 * handler state.
 */
using CefSharp;

namespace TorvaZa.TrendingPackage.ExtendedFileProtocol
{
    public class ExtendedFileProtocolSchemeHandlerFactory : ISchemeHandlerFactory
    {
        public IResourceHandler Create(IBrowser browser, IFrame frame, string schemeName, IRequest request)
        {
            return new ExtendedFileProtocolSchemeHandler();
        }
    }
}
