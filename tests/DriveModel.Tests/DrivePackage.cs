using System;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace DriveModel.Tests
{
    /// <summary>
    /// Writes offline drive files in the plainest form the drive models' loader reads: packages
    /// (zips with a content types part) of XML parts, each with its header, core section and data.
    /// </summary>
    internal static class DrivePackage
    {
        /// <summary>One part of a store of the drive with the given id.</summary>
        public static string Part(string id, string type, string assembly, string partName, string core, string data)
        {
            return "<?xml version=\"1.0\" encoding=\"utf-8\"?><Information><Header><ClassType Type=\"" + type + "\" Assembly=\"" + assembly + "\" />" +
                   "<ID>" + id + "</ID><Ver>1.0</Ver><PartName>" + partName + "</PartName></Header>" +
                   "<CoreData>" + core + "</CoreData><Data>" + data + "</Data></Information>";
        }

        public static byte[] Text(string text) => Encoding.UTF8.GetBytes(text);

        /// <summary>A package: a zip with the content types part; nested packages are stored uncompressed.</summary>
        public static byte[] Package(params (string Name, byte[] Content)[] parts)
        {
            using (var stream = new MemoryStream())
            {
                using (var zip = new ZipArchive(stream, ZipArchiveMode.Create))
                {
                    Add(zip, "[Content_Types].xml", Text("<?xml version=\"1.0\" encoding=\"utf-8\"?><Types xmlns=\"http://schemas.openxmlformats.org/package/2006/content-types\">" +
                        "<Default Extension=\"xml\" ContentType=\"text/xml\" /><Default Extension=\"iudx\" ContentType=\"application/zip\" />" +
                        "<Default Extension=\"iucx\" ContentType=\"application/zip\" /><Default Extension=\"dlf\" ContentType=\"application/zip\" /></Types>"));
                    foreach (var part in parts)
                        Add(zip, part.Name, part.Content);
                }
                return stream.ToArray();
            }
        }

        private static void Add(ZipArchive zip, string name, byte[] content)
        {
            bool nested = !name.EndsWith(".xml", StringComparison.Ordinal);
            ZipArchiveEntry entry = zip.CreateEntry(name, nested ? CompressionLevel.NoCompression : CompressionLevel.Optimal);
            using (Stream to = entry.Open())
                to.Write(content, 0, content.Length);
        }
    }
}
