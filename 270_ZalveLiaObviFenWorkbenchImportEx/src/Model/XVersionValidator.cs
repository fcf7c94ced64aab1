using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DataImport.Xml;
using ZalveLia.ObviFen.DataImport.Xml.Model;

namespace ZalveLia.ObviFen.Workbench.ImportExport.GUI.Model
{
    using ImportExport = ZalveLia.ObviFen.Globalization.ImportExport;

    /// <summary>
    /// The root element of any exchange file with the attributes every one carries: its name and
    /// the version of the format that wrote it.
    /// </summary>
    public class XVersionBasicElement
    {
        public XElement Element { get; set; }

        public string Name
        {
            get { return (string)Element.Attribute("Name") ?? Element.Name.LocalName; }
        }

        public string FileVersion
        {
            get { return (string)Element.Attribute("FileVersion"); }
        }
    }

    /// <summary>
    /// Refuses a file written by a newer format than this one reads (XmlBase.FILE_VERSION_CURRENT).
    /// A file without a readable version is of the first format.
    /// </summary>
    public static class XVersionValidator
    {
        public static bool ValidateVersion(XVersionBasicElement element, string fileVersion, string name)
        {
            Version version;
            if (string.IsNullOrEmpty(fileVersion) || !Version.TryParse(fileVersion, out version))
            {
                version = XmlBase.FILE_VERSION_200_0;
            }
            if (version <= XmlBase.FILE_VERSION_CURRENT)
            {
                return true;
            }
            VsOutput.PrintToOutputWindow(string.Format(ImportExport.XMLImportFailsVersion, name, fileVersion), true, ImportExport.OutputWindowPaneName);
            return false;
        }
    }

    /// <summary>
    /// A configuration's check that an imported configuration's target fits it; offered by the
    /// configuration as a service. Results with IsValid false refuse the import. Its GUID is the
    /// service's key in a package's service container (no file gives it: this one is new).
    /// </summary>
    [System.Runtime.InteropServices.Guid("1353f31b-57be-41c4-a5b1-2cd776171f23")]
    public interface IIsa5XmlImportValidator
    {
        IEnumerable<IAcfValidationResult> Validate(XElement targetElement, Isa5Configuration destination);
    }

    public static class XFileExtension
    {
        /// <summary>The element of the file's (first) configuration, which names its target.</summary>
        public static XElement GetTargetXmlElement(XProjectFile source)
        {
            var configuration = source.Configurations.FirstOrDefault();
            return configuration != null ? configuration.Configuration.Element : null;
        }
    }
}
