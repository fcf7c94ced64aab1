/*
 * Writes and reads an SDK_INFO.xml file that records an SDK version. CreatInfoFile stores the file
 * version of the assembly that defines the instance's runtime type. ParserSDKVersion reads the
 * value back as a System.Version, and returns null on any failure.
 */
using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Security;
using System.Xml.Linq;


namespace SELDALOR.MSP.PackageToolBase
{
    /// <summary>
    /// SDK_INFO.xml operator.
    /// </summary>
    public class SDKInfoEditor : ISDKInfoEditor
    {
        #region Const

        private const string FILE_NAME = "SDK_INFO.xml";


        private const string VERSION_ATTRIBUTE = "version";
        #endregion Const
        #region Public Methods

        [SecurityCritical]
        [SuppressMessage("Microsoft.Security", "CA2122:Do not indirectly expose methods with link demands", Justification = "Microsoft bug on conflict between CA2122 and CA2135")]
        public void CreatInfoFile(string folderPath)
        {
            // GetType() is the runtime type, so a subclass defined in another assembly records
            // that assembly's file version.
            FileVersionInfo fileVersionInfo
                = FileVersionInfo.GetVersionInfo(Assembly.GetAssembly(GetType()).Location);

            // The saved document is a single SDK element whose version attribute holds the file
            // version string.
            var doc = new XDocument(
                new XElement("SDK",
                 new XAttribute(VERSION_ATTRIBUTE, fileVersionInfo.FileVersion)));

            // Save replaces any existing SDK_INFO.xml in the folder.
            doc.Save(Path.Combine(folderPath, FILE_NAME));
        }

        public Version ParserSDKVersion(string folderPath)
        {
            try
            {
                XDocument doc = XDocument.Load(Path.Combine(folderPath, FILE_NAME));
                return new Version(doc.Root.Attribute(VERSION_ATTRIBUTE).Value);
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion Public Methods
    }
}
