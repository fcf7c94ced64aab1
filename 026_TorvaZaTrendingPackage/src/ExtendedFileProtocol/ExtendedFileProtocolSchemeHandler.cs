/*
 * Serves frontend files from the PackagesToLoad\Trend folder under the app's base directory to
 * CefSharp for a custom scheme. Each request maps the URL path onto that folder and loads the
 * whole file into memory. The MIME type is then set from the file extension.
 */
using System;
using System.IO;
using CefSharp;
using TorvaZa.TrendingPackage.Extensions;

namespace TorvaZa.TrendingPackage.ExtendedFileProtocol
{
    public class ExtendedFileProtocolSchemeHandler : ResourceHandler
    {
        private readonly string frontendFolderPath;

        public ExtendedFileProtocolSchemeHandler() : base(mimeType: "text/html", null, false)
        {
            var basePath = AppDomain.CurrentDomain.BaseDirectory;
            frontendFolderPath = Path.Combine(basePath, "PackagesToLoad\\Trend");
        }

        public override bool ProcessRequestAsync(IRequest request, ICallback callback)
        {
            var uri = new Uri(request.Url);
            var path = uri.AbsolutePath;
            // AbsolutePath keeps its leading slash and percent-encoding, so the URL path
            // /app/main.js becomes ...\Trend/app/main.js.
            var localPath = frontendFolderPath + path;
            // This extra check is to fix vulnerabilities related to Path Traversal by checking the 'local file path' happens to be under the frontend folder
            if (new DirectoryInfo(localPath).IsPathInsideFolder(new DirectoryInfo(frontendFolderPath)) &&
                File.Exists(localPath))
            {

                var fileBytes = File.ReadAllBytes(localPath);

                Stream = new MemoryStream(fileBytes);

                var extension = Path.GetExtension(path);
                MimeType = GetMimeType(extension);

                // Continue is called only after Stream and MimeType are set, so CefSharp reads the
                // finished response.
                callback.Continue();

                return true;
            }

            // The callback is disposed, and returning false tells CefSharp this handler does not
            // serve the request.
            callback.Dispose();
            return false;
        }
    }
}
