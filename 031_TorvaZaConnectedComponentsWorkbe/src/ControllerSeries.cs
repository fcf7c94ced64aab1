/*
 * Finds a controller's series string from its product name and boot revision. The product name is
 * reduced to an assigned name by looking for LC indicator substrings. The Controller element with
 * that AssignedName is then found in a mapping XML resource that is loaded on first use and cached
 * in a static field. Its child rules are tried in document order, and the first rule whose
 * condition matches supplies the series. A blank input, an unknown product, no match, or any
 * exception gives an empty string.
 */
using System;
using System.Xml;
using System.Globalization;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.Properties;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    public class ControllerSeries
    {
        #region Private Constant Values

        /// <summary>
        /// The attribute name is matched exactly, so the mapping XML must use this same spelling.
        /// </summary>
        private const string ConditonAttribute = "conditon";

        private const string SeriesAttribute = "series";

        private const string ValueAttribute = "value";

        // Key values of conditions
        private const string ConditionsLess = "less";

        private const string ConditionsLessequal = "lessequal";

        private const string ConditionsEqual = "equal";

        /// <summary>
        /// Both "*" and "rest" accept any revision, but only when the rule also has a value
        /// attribute. Without one, every rule returns its series.
        /// </summary>
        private const string ConditionsAll = "*";

        private const string ConditionsRest = "rest";

        // All kinds of controller AssignedName
        private const string Micro810AssignedName = "Micro810";

        private const string Micro820AssignedName = "Micro820";

        private const string Micro830AssignedName = "Micro830";

        private const string Micro850AssignedName = "Micro850";

        private const string Micro870AssignedName = "Micro870";

        // Indicator string of ProductName, which is used to decide the series number
        private const string Micro810ProductNameIndicator = "LC10";

        private const string Micro820ProductNameIndicator = "LC20";

        private const string Micro830ProductNameIndicator = "LC30";

        private const string Micro850ProductNameIndicator = "LC50";

        private const string Micro870ProductNameIndicator = "LC70";

        #endregion Private Constant Values

        #region Private Variables

        /// <summary>
        /// Contains a mapping file
        /// </summary>
        private static XmlDocument mappingXmlDoc;

        #endregion Private Variables

        #region Properties

        /// <summary>
        /// The resource is parsed on first access, and the same document is then reused for every
        /// later lookup.
        /// </summary>
        private static XmlDocument MappingXmlDoc
        {
            get
            {
                if (null != mappingXmlDoc)
                {
                    return mappingXmlDoc;
                }
                else
                {
                    string mappingXml = Micro800DeviceDetailsMetadata.Properties.Resource.SeriesMapping;
                    mappingXmlDoc = new XmlDocument();

                    mappingXmlDoc.LoadXml(mappingXml);

                    return mappingXmlDoc;
                }
            }
        }

        #endregion Properties

        #region Public Methods

        /// <summary>
        /// Get Series value
        /// </summary>
        /// <param name="productName">name of the controller</param>
        /// <param name="bootMajorVersion">Boot major version of the controller</param>
        /// <returns>string value of series</returns>
        public static string GetSeriesValue(string productName, int bootMajorVersion)
        {
            if (string.IsNullOrWhiteSpace(productName))
            {
                return string.Empty;
            }

            #region 1. Get assigned name from productName, because all series mapping should be mapping to a link unique assignedName

            // Assigned names are the keys of the Controller elements in the mapping document.
            string assignedName = GetAssignedNameFromProductName(productName);

            if (string.IsNullOrWhiteSpace(assignedName))
            {
                return string.Empty;
            }

            #endregion

            #region 2. Get Series Value from BootRevision

            return GetSeriesByAssignedNameBootRevision(assignedName, bootMajorVersion);

            #endregion
        }

        /// <summary>
        /// Get Series value
        /// </summary>
        /// <param name="assignedName">the assignedName of the controller</param>
        /// <param name="bootRevision">Boot major version of the controller</param>
        /// <returns>string value of series</returns>
        public static string GetSeriesByAssignedNameBootRevision(string assignedName, double bootRevision)
        {
            try
            {
                // assignedName is inserted into the XPath as is, so an apostrophe in it makes the
                // expression invalid. The exception is caught and the method returns an empty
                // string.
                XmlNode xmlNode = MappingXmlDoc.SelectSingleNode(string.Format(CultureInfo.InvariantCulture, "Controllers/Controller[@AssignedName='{0}']", assignedName));

                if (null == xmlNode || xmlNode.ChildNodes.Count == 0)
                {
                    return string.Empty;
                }

                foreach (XmlNode node in xmlNode.ChildNodes)
                {
                    // Nodes without attributes, such as comments or text, and elements lacking a
                    // conditon or series attribute are skipped, not treated as failures.
                    if (null == node.Attributes || null == node.Attributes[ControllerSeries.ConditonAttribute] || null == node.Attributes[ControllerSeries.SeriesAttribute])
                    {
                        continue;
                    }

                    if (null != node.Attributes)
                    {
                        // Get all the compare conditions from Attribute,
                        // all the comparing conditions are defined in string values while the compare number conditions are from Xml file
                        var ConditonAttributeNode = node.Attributes[ConditonAttribute];
                        if (ConditonAttributeNode != null)
                        {
                            string compareConditionOperation = ConditonAttributeNode.Value;
                            var SeriesAttributeNode = node.Attributes[SeriesAttribute];
                            if (SeriesAttributeNode != null)
                            {
                                string series = SeriesAttributeNode.Value;
                                // a condition without a value applies to every boot revision
                                if (node.Attributes[ValueAttribute] == null)
                                {
                                    return series;
                                }

                                // Any exception from parsing the value is caught below, and the
                                // method returns an empty string.
                                double conditionRevision = Utility.DoubleParse(node.Attributes[ValueAttribute].Value);

                                switch (compareConditionOperation)
                                {
                                    case ConditionsLess:
                                        if (bootRevision < conditionRevision)
                                        {
                                            return series;
                                        }

                                        break;

                                    case ConditionsLessequal:
                                        if (bootRevision <= conditionRevision)
                                        {
                                            return series;
                                        }

                                        break;

                                    case ConditionsEqual:
                                        // This is an exact double comparison, so a fractional boot
                                        // revision matches only an identical parsed value.
                                        if (bootRevision == conditionRevision)
                                        {
                                            return series;
                                        }

                                        break;

                                    case ConditionsAll:
                                    case ConditionsRest: return series;
                                }
                            }
                        }
                    }
                }
            }
            catch
            {
                return string.Empty;
            }

            // This is reached when no child rule matched the revision.
            return string.Empty;
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        ///  Get the assigned name from product name
        /// </summary>
        /// <param name="productName">name of the product</param>
        /// <returns>string value</returns>
        private static string GetAssignedNameFromProductName(string productName)
        {
            if (string.IsNullOrWhiteSpace(productName))
            {
                return string.Empty;
            }

            // Should first judag the product is micro870
            if (productName.Contains(Micro870ProductNameIndicator))
            {
                return Micro870AssignedName;
            }
            else if (productName.Contains(Micro850ProductNameIndicator))
            {
                return Micro850AssignedName;
            }
            else if (productName.Contains(Micro830ProductNameIndicator))
            {
                return Micro830AssignedName;
            }
            else if (productName.Contains(Micro820ProductNameIndicator))
            {
                return Micro820AssignedName;
            }
            else if (productName.Contains(Micro810ProductNameIndicator))
            {
                return Micro810AssignedName;
            }

            return string.Empty;
        }

        #endregion Private Methods
    }
}
