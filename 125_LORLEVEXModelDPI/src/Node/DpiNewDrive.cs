/*
 * Describes a DPI drive that can be offered in a device catalog and built on demand. The
 * constructor records whether the real ID has a single config code and loads localized description
 * dictionaries. Image and name are fetched lazily through the owning node's utility. CreateMe
 * searches the config-level or custom-level databases for that ID, keeps the best one by revision
 * rules, gets a node for it from the object catalog and loads that node's configuration.
 */
namespace LORLEVEX.Model.DPI.Node {
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.Core.AddIns;
    using LORLEVEX.Model.StdDrive;
    using LORLEVEX.Model.StdDrive.Node;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.Message;
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    internal class DpiNewDrive : INewDeviceData {
        private DpiNode m_node;
        private DpiId m_realId;
        private Image m_image;
        private string m_name;
        /// <summary>
        /// True when the real ID does not have multiple config codes. It is set once in the
        /// constructor and chooses between the config-level and custom-level database search in
        /// CreateMe.
        /// </summary>
        private bool m_isConfigLevelDrive;

        public Image Image {
            get {
                // The value is cached after the first lookup, but a null result leaves the field
                // null, so the lookup runs again on the next access.
                if (m_image.IsNull()) {
                    m_image = m_node.Utility.GetImage(m_realId);
                }

                return m_image;
            }
        }

        public string Name {
            get {
                if (m_name.IsNull()) {
                    m_name = m_node.Utility.GetCatalogDescription(m_realId, false);
                }

                return m_name;
            }
        }

        public string Classification {
            get {
                // Not cached; each access queries the node again and joins the parts with "/", so
                // {"A","B"} becomes "A/B".
                string[] classification = m_node.GetCatalogClassification(m_realId);
                return String.Join("/", classification);
            }
        }


        public IDictionary<String, String> AdditionalDescriptionDictionary { get; private set; }
        public IDictionary<String, String> DescriptionDictionary { get; private set; }
        public IDictionary<String, String> KeywordDictionary { get; private set; }

        public DpiNewDrive(DpiNode node, DpiId realId) {
            m_node = node;
            m_realId = realId;
            // Both fields must be assigned before the catalog data is loaded, because the fallback
            // path reads Name, which needs m_node and m_realId.
            m_isConfigLevelDrive = !node.Utility.IdHasMultipleConfigCodes(realId);
            LoadDeviceDescriptionCatalogData(realId);
        }
        private void LoadDeviceDescriptionCatalogData(DpiId id) {
            IDeviceDescriptionCatalogData data = (IDeviceDescriptionCatalogData)ObjectCatalog.Default.GetCatalogData(id, typeof(IDeviceDescriptionClass).GUID).Data;
            // Without catalog data, each dictionary gets only an "en" entry equal to Name, so
            // construction triggers the catalog description lookup.
            if (data.IsNotNull()) {
                AdditionalDescriptionDictionary = data.AdditionalDescriptionDictionary;
                DescriptionDictionary = data.DescriptionDictionary;
                KeywordDictionary = data.KeywordsDictionary;
                return;
            }

            AdditionalDescriptionDictionary = new Dictionary<String, String>();
            DescriptionDictionary = new Dictionary<String, String>();
            KeywordDictionary = new Dictionary<String, String>();

            DescriptionDictionary.Add("en", Name);
            AdditionalDescriptionDictionary.Add("en", Name);
            KeywordDictionary.Add("en", Name);
        }

        public Response<INode> CreateMe(Action<INode> nodeInitialized) {
            IEnumerable<DpiId> allDbIds;
            if (m_isConfigLevelDrive) {
                // Each search result is a tuple, and only its first item, the database ID, is
                // kept.
                allDbIds = DpiId.GetAllDatabasesInConfigForId(Model.Core.DatabasesV2.DefaultSearcher, null, m_realId, DpiIdType.Real).Select(a => a.Item1);
            }
            else {
                allDbIds = DpiId.GetAllDatabasesInCustomForId(Model.Core.DatabasesV2.DefaultSearcher, null, m_realId, DpiIdType.Real).Select(a => a.Item1);
            }
            if (allDbIds.IsNullOrEmpty()) {
                return new Response<INode>(new Result("no database for family level device"));
            }

            IList<int> customRevisions = DpiNodeRevisionValidator.GetCustomMajorRevisionsById(m_realId);
            bool selectCustomComparisonResult = DpiNodeRevisionValidator.ShouldSelectCustomDatabase(allDbIds, customRevisions);

            DpiId idToUse = null;
            // The first ID becomes the initial pick, and each later ID replaces it only when the
            // validator judges it better. For IDs X, Y, Z: X is picked, Y may replace it, then Z
            // is compared with the current pick.
            foreach (DpiId currentDbId in allDbIds) {
                if (idToUse.IsNull()) {
                    idToUse = currentDbId;
                }
                else if (DpiNodeRevisionValidator.IsTestValueBetterThanSource(selectCustomComparisonResult, idToUse, currentDbId, customRevisions)) {
                    idToUse = currentDbId;
                }
            }
            
            if (idToUse.IsNull()) {
                return new Response<INode>(new Result("no databases in custom level"));
            }

            Response<INode> response = ObjectCatalog.Default.GetNode(idToUse, nodeInitialized) as Response<INode>;
            if (!response.Result.IsSuccess()) {
                return response;
            }

            IDpiNode node = response.Data as IDpiNode;
            // If loading the config throws, the node is disposed and the exception is returned as
            // the failure.
            try {
                Result configResult = node.LoadConfigData(idToUse);
                if (!configResult.IsSuccess()) {
                    return new Response<INode>(configResult);
                }
            }
            catch (Exception exception) {
                node.Dispose();
                return new Response<INode>(exception);
            }

            // The response's result is the node's data-init result rather than a fixed success, so
            // callers must still check it.
            return new Response<INode>(null, node.DataInitResult.Result, node, DateTime.UtcNow);
        }
    }
}
