namespace Ccw.Simulator.Model {
    using Ccw.Simulator.Properties;

    using System.Xml;

    /// <summary>
    /// The controller structure loader.
    /// </summary>
    public class ControllerStructureLoader {
        /// <summary>
        /// The _logger.
        /// </summary>
        private readonly SimulatorLogger logger = SimulatorLogger.GetLogger(typeof(ControllerStructureLoader));

        /// <summary>
        /// The _xml contents.
        /// </summary>
        private string xmlContent = Resources.SimulatorConfiguration;

        /// <summary>
        /// Gets or sets the xml content.
        /// </summary>
        /// <value>The xml content.</value>
        public string XmlContent {
            // The getter is private, so outside code can only replace the XML.
            private get {
                return this.xmlContent;
            }
            set {
                this.xmlContent = value;
            }
        }

        /// <summary>
        /// The get controller structure node.
        /// </summary>
        /// <returns>
        /// The System.Xml.XmlNode.
        /// </returns>
        public XmlNode GetControllerStructureNode() {
            XmlNode result;
            try {
                var document = new XmlDocument();
                document.LoadXml(this.XmlContent);
                // Only the controller whose Catalog attribute is exactly 2080-LC50-48QWB is
                // picked; if none matches, SelectSingleNode returns null without an exception.
                result = document.SelectSingleNode("SimulatorConfig/Controller[@Catalog='" + "2080-LC50-48QWB" + "']");
            } catch {
                this.logger.Error("config is null");
                result = null;
            }

            return result;
        }

    }
}
