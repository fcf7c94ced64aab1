using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.CCWHelpContext
{
    /// <summary>
    /// Singleton class to get HelpTopicId for the given help key from Help HelpTopics XML file
    /// </summary>
    public sealed class HelpTopicProvider
    {
        /// <summary>
        /// This is the root element of the Help HelpTopics XML file
        /// </summary>
        private XElement xmlRoot_;

        /// <summary>
        /// This is collection of additional help topics
        /// When a plugin is loaded, we will add those help topics to this collection.
        /// </summary>
        private IDictionary<string, string> additionalHelpTopicDict;

        /// <summary>
        /// Static construtor to reduces the amount of checking required during construction.
        /// </summary>
        static HelpTopicProvider()
        {
            // A help list that fails to parse makes this constructor throw, and the type cannot be
            // used afterwards.
            Instance = new HelpTopicProvider();
        }

        /// <summary>
        /// Get the Instance of HelpTopicProvider.
        /// </summary>
        public static HelpTopicProvider Instance { get; private set; }

        /// <summary>
        /// This is get topic with a specific HelpTopicId
        /// </summary>
        /// <param name="itemName">Help HelpTopicId</param>
        /// <returns>Topic in Help HelpTopics XML file</returns>
        public string GetTopic(string itemName)
        {
            // Topics from the embedded list win over plugin topics, and AddHelpTopic never stores
            // a key the list already holds.
            XElement helpTopic = GetHelpTopicElement(itemName);
            if (helpTopic != null)
            {
                // A matching element without a topic attribute gives null here, not the plugin
                // entry.
                return (string)helpTopic.Attribute("topic");
            }
            else if (additionalHelpTopicDict.ContainsKey(itemName))
            {
                return additionalHelpTopicDict[itemName];
            }
            // Null is returned both for an unknown key and for a list entry without a topic
            // attribute.
            return null;
        }

        /// <summary>
        /// This is get topic with a specific HelpTopicId
        /// </summary>
        /// <param name="itemName">Help HelpTopicId</param>
        /// <param name="defaultTopic">Default topic with a specific HelpTopicId</param>
        /// <returns>Topic in Help HelpTopics XML file</returns>
        public string GetTopicOrDefault(string itemName, string defaultTopic)
        {
            XElement topicElement = GetHelpTopicElement(itemName);
            if (topicElement != null)
            {
                // A matching element without a topic attribute yields null rather than the
                // default.
                return (string)topicElement.Attribute("topic");
            }
            else if (additionalHelpTopicDict.ContainsKey(itemName))
            {
                return additionalHelpTopicDict[itemName];
            }
            // The default is used only when neither the embedded list nor the plugin topics know
            // the key.
            return defaultTopic;
        }

        /// <summary>
        /// Initialize the Instance as Singleton by providing a specific constructor .
        /// </summary>
        private HelpTopicProvider()
        {
            // The list is parsed before the dictionary exists, so a parse failure leaves no partly
            // built instance.
            LoadHelpTopicXML();
            additionalHelpTopicDict = new Dictionary<string, string>();
        }

        /// <summary>
        /// Loads the XML file which contains all the help topics
        /// </summary>
        private void LoadHelpTopicXML()
        {
            xmlRoot_ = XElement.Parse(HelpRes.HelpTopics);
        }

        /// <summary>
        /// This is all topics with a specific HelpTopicId
        /// </summary>
        /// <returns>Topic in Help HelpTopics XML file</returns>
        private IEnumerable<XElement> AllTopics()
        {
            // Descendants searches at any depth, so topics may sit in nested groups.
            return xmlRoot_.Descendants("HelpTopic");
        }

        /// <summary>
        /// This is Xelement with a specific helpKey
        /// </summary>
        /// <param name="itemName">Help HelpTopicId</param>
        /// <returns></returns>
        private XElement GetHelpTopicElement(string itemName)
        {
            // The first element in document order wins when a name repeats, and each call scans
            // the whole tree.
            return AllTopics().FirstOrDefault(e => (string)e.Attribute("name") == itemName);
        }

        /// <summary>
        /// This API add the <paramref name="value"/> with <paramref name="key"/>
        /// </summary>
        public bool AddHelpTopic(string key, string value)
        {
            // Returns false instead of overwriting when the key is already known, so the first
            // plugin to register a key keeps it.
            if (GetHelpTopicElement(key) == null && !additionalHelpTopicDict.ContainsKey(key))
            {
                // A null key makes the dictionary throw.
                additionalHelpTopicDict.Add(key, value);
                return true;
            }
            else
            {
                return false;
            }

        }
    }//End of HelpTopicProvider

    /// <summary>
    /// This class is for keeping the help collection names
    /// These values are used in the help viewer model.
    /// </summary>
    public static class HelpTopicConstants
    {
        /// <summary>
        /// Unique Name of zalvelia help collection
        /// </summary>
        public const string ZalveliaCollectionName = "ms-help://CCW.v10/CCW_Coll_ISa5_acf";

        /// <summary>
        /// Unique Name of RACD help collection
        /// </summary>
        public const string RACDCollectionName = "ms-help://CCW.v10/Coll_RACDACP_Help";
    }
}
