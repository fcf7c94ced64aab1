using System.Xml.Linq;
using ZalveLia.JALRITO.ClientBase.ControllerInfoProvider;
using ZalveLia.ObviFen.DataImport.Xml;

namespace ZalveLia.JALRITO.ControllerInfoProvider.Info
{
    /// <summary>
    /// The controller information read from an import file: the controller (target) that the
    /// file's configuration is made for. It is kept for the open project and dropped when the
    /// project closes (ResetControllerInfo).
    /// </summary>
    public class ImportControllerInfoProvider : SCcwImportControllerInfoProvider
    {
        private static string _controllerName;

        /// <summary>
        /// The controller of the configuration last read from an import file, or null.
        /// </summary>
        public string ControllerName
        {
            get { return _controllerName; }
        }

        /// <summary>
        /// Reads the controller that an imported configuration element names and keeps it as the
        /// imported one; null when there is no element or it names no controller.
        /// </summary>
        public string ReadControllerName(XElement configurationElement)
        {
            string name = null;
            if (configurationElement != null)
            {
                name = new XConfiguration { Element = configurationElement }.TargetName;
            }

            _controllerName = string.IsNullOrEmpty(name) ? null : name;
            return _controllerName;
        }

        public static void ResetControllerInfo()
        {
            _controllerName = null;
        }
    }
}
