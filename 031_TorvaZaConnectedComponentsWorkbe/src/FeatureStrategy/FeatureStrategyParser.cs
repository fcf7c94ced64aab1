using System;
using System.Collections.Generic;
using System.Linq;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.FeatureStrategy.Model;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using System.Xml;
using System.Xml.Linq;
using SELDALOR.ControlInfoCollector;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.FeatureStrategy
{
    /// <summary>
    /// Implements interface IFeatureStrategyParser
    /// </summary>
    public class FeatureStrategyParser : IFeatureStrategyParser
    {
        /// <summary>
        /// Stores dictionary instance
        /// </summary>
        private Dictionary<string, IEnumerable<IFeatureCipObjectModel>> externalCipObjectDictionary;

        /// <summary>
        /// Stores Unsupported Feature Dictionary instance
        /// </summary>
        private Dictionary<string, IEnumerable<IFeatureExceptionModel>> unsupportedFeatureDictionary;

        /// <summary>
        /// Gets Supported CipObject Dictionary
        /// </summary>
        public Dictionary<string, IEnumerable<IFeatureCipObjectModel>> SupportedCipObjectDictionary
        {
            get
            {
                // Built on first access from MergeManager data and then kept for the parser's
                // lifetime.
                return externalCipObjectDictionary ?? (externalCipObjectDictionary = GetSupportedCipObjectInfoModelDictionary());
            }
        }

        /// <summary>
        /// Gets Unsupported Feature Dictionary
        /// </summary>
        public Dictionary<string, IEnumerable<IFeatureExceptionModel>> UnsupportedFeatureDictionary
        {
            get
            {
                return unsupportedFeatureDictionary ?? (unsupportedFeatureDictionary = GetUnsupportedFeatureModelDictionary());
            }
        }

        /// <summary>
        /// Gets SupportedCipObject Info Dictionary
        /// </summary>
        /// <returns>Dictionary of sting as key and list of IFeatureCipObjectModel as value</returns>
        private Dictionary<string, IEnumerable<IFeatureCipObjectModel>> GetSupportedCipObjectInfoModelDictionary()
        {            
            Dictionary<string, IEnumerable<XElement>> cipObjectInfo = MergeManager.GetSupportedCipObjectInfo();
            Dictionary<string, IEnumerable<IFeatureCipObjectModel>> dictionary = new Dictionary<string, IEnumerable<IFeatureCipObjectModel>>();

            foreach (string key in cipObjectInfo.Keys)
            {
                // The source keys are already unique dictionary keys, so Add cannot collide here.
                dictionary.Add(key, GetFeatureCipObjectModelList(cipObjectInfo[key]));
            }

            return dictionary;
        }

        /// <summary>
        /// Gets SupportedFeatureInfo Model Dictionary
        /// </summary>
        /// <returns>Dictionary of sting as key and list of IFeatureExceptionModel as value</returns>
        private Dictionary<string, IEnumerable<IFeatureExceptionModel>> GetUnsupportedFeatureModelDictionary()
        {
            Dictionary<string, IEnumerable<XElement>> unsupportedFeatureInfo = MergeManager.GetUnsupportedFeatureInfo();
            Dictionary<string, IEnumerable<IFeatureExceptionModel>> dictionary = new Dictionary<string, IEnumerable<IFeatureExceptionModel>>();

            foreach (string key in unsupportedFeatureInfo.Keys)
            {
                dictionary.Add(key, GetFeatureExceptionModelList(unsupportedFeatureInfo[key]));
            }

            return dictionary;
        }

        /// <summary>
        /// Gets feature model list with cip object node.
        /// </summary>
        /// <param name="elements">Enrolled elements</param>
        /// <returns>List of FeatureCipObjectModel.</returns>
        private IEnumerable<IFeatureCipObjectModel> GetFeatureCipObjectModelList(IEnumerable<XElement> elements)
        {
            // ToList runs the conversion once, so later lookups do not re-parse the elements or
            // build new model objects each time.
            return elements.Select(element => GetFeatureCipObjectModel(element))
                       .Where(cipObject => (cipObject != null))
                       .ToList();
        }

        /// <summary>
        /// Gets feature exception model list.
        /// </summary>
        /// <param name="elements">Enrolled elements</param>
        /// <returns>List of FeatureExceptionModel.</returns>
        private IEnumerable<IFeatureExceptionModel> GetFeatureExceptionModelList(IEnumerable<XElement> elements)
        {
            return elements.Select(element => GetFeatureExceptionModel(element))
                       .Where(cipObject => (cipObject != null))
                       .ToList();
        }

        /// <summary>
        /// Gets instance of FeatureCipObjectModel
        /// </summary>
        /// <param name="cipObjectNode">CipObject Xml Element</param>
        /// <returns>FeatureCipObjectModel instance instance</returns>
        private IFeatureCipObjectModel GetFeatureCipObjectModel(XElement cipObjectNode)
        {
            if (cipObjectNode == null)
            {
                return null;
            }

            // A CipObject element must carry a Guid attribute in valid form. A missing one comes
            // back as an empty string, which the Guid constructor rejects with an exception, and
            // the first access to SupportedCipObjectDictionary then fails.
            return new FeatureCipObjectModel()
            {
                CipObjectName = GetAttibuteValue(cipObjectNode, FeatureStrategyConstants.Name),
                CipObjectGuid = new Guid(GetAttibuteValue(cipObjectNode, FeatureStrategyConstants.Guid))
            };
        }        

        /// <summary>
        /// Gets instance of FeatureExceptionModel
        /// </summary>
        /// <param name="featureExceptionNode">Feature node</param>
        /// <returns>FeatureExceptionModel instance instance</returns>
        private IFeatureExceptionModel GetFeatureExceptionModel(XElement featureExceptionNode)
        {
            if (featureExceptionNode == null)
            {
                return null;
            }

            return new FeatureExceptionModel()
            {
                FeatureName = GetAttibuteValue(featureExceptionNode, FeatureStrategyConstants.Name)
            };
        }

        /// <summary>
        /// Gets attibute value.
        /// </summary>
        /// <param name="cipObjectNode">Feature Node</param>
        /// <param name="attributeName">Name of the Attribute</param>
        /// <returns>attribute value.</returns>
        private string GetAttibuteValue(XElement cipObjectNode, string attributeName)
        {
            foreach (XAttribute attribute in cipObjectNode.Attributes())
            {
                // The name comparison ignores case. A namespaced attribute's full name includes
                // its namespace in braces, so it will not match a plain name.
                if (attribute.Name.ToString().Equals(attributeName, StringComparison.OrdinalIgnoreCase))
                {
                    return attribute.Value;
                }
            }

            // A missing attribute yields an empty string, never null.
            return string.Empty;
        }
    }
}
