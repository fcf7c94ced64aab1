/*
 * Decides whether a controller type and series count as a 1k sign, using an XML mapping parsed
 * once from an embedded resource and cached in a static document.
 */
using System;
using System.Xml;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    public class SignMapping
    {
        private static XmlDocument mappingXmlDoc;
        private static XmlDocument MappingXmlDoc
        {
            get
            {
                if (mappingXmlDoc != null)
                {
                    return mappingXmlDoc;
                }
                // Reached only on first access; later calls reuse the parsed document.
                var xmlString = Properties.Resource.SignType;
                mappingXmlDoc = new XmlDocument();
                mappingXmlDoc.LoadXml(xmlString);
                return mappingXmlDoc;
            }
        }
        /// <summary>
        /// To judge whether different controllers are 1k or 2k versions by series value 
        /// </summary>
        public static bool Is1KSign(string controllerType, string seriesValue)
        {
            XmlNode controllerNode = MappingXmlDoc.SelectSingleNode(string.Format("Controllers/Controller[@TypeName='{0}']", controllerType));
            // An unlisted controller type defaults to 1k.
            if (controllerNode == null) return true;
            // Spaces are removed first, so "Series B" matches SeriesValue='SeriesB'.
            XmlNode signNode = controllerNode.SelectSingleNode(string.Format("Sign[@SeriesValue='{0}']", seriesValue.Replace(" ", "")));
            // A missing Sign entry also means 1k; otherwise the text must equal "1k" exactly, case
            // included.
            return signNode == null || signNode.InnerText.Equals("1k");
        }
    }
}
