namespace ZalveLia.Acf
{
    using System.Xml.Linq;
    using ZalveLia.Acf.Core.Authoring;

    public partial class AcfElement
    {
        /// <summary>
        /// Writes the element to its export file (GetExportXmlPath), the file that source control
        /// holds for it. An element with no export path writes nothing; a second call during an
        /// export is skipped.
        /// </summary>
        public virtual void ExportXml()
        {
            string exportXmlPath = GetExportXmlPath();
            if (string.IsNullOrEmpty(exportXmlPath) || _isExportingXml)
            {
                return;
            }
            _isExportingXml = true;
            try
            {
                ExportXmlCore(exportXmlPath);
            }
            finally
            {
                _isExportingXml = false;
            }
        }

        /// <summary>
        /// Saves the element's XML when it provides one, else creates the file empty.
        /// </summary>
        protected virtual void ExportXmlCore(string exportXmlPath)
        {
            IAcfXmlElementProvider provider = this as IAcfXmlElementProvider;
            XElement xml = provider == null ? null : provider.GetXmlElement();
            CreateFile(exportXmlPath);
            if (xml != null)
            {
                xml.Save(exportXmlPath);
            }
        }
    }
}
