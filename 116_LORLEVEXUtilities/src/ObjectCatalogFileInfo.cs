/*
 * Parses one .iux file into the catalog items it holds and hands them out on request. The
 * document's last node must be an Information element whose first child is a ParserRev element, or
 * the constructor throws. Items directly under Information form the root level, tagged with the
 * owning folder's sub-directory as instance id, and each SubPartLevel child forms an extra level
 * that applies only to id paths inside its SubPartRange.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace LORLEVEX.Utilities
{
    internal class ObjectCatalogFileInfo
    {
        public ObjectCatalogFolderInfo OwnerFolderInfo { get; private set; }

        public ObjectCatalogFileInfo(ObjectCatalogFolderInfo owner, string fullPath)
        {
            OwnerFolderInfo = owner;
            FileStream filestream = null;

            using (filestream = new FileStream(fullPath, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                var doc = new XmlDocument();
                // A null resolver keeps the loader from fetching external DTDs or entities the
                // file refers to.
                doc.XmlResolver = null;
                doc.Load(filestream);
                // A comment placed after the Information element would become LastChild and fail
                // this check.
                var information = doc.LastChild; // The file should contain a tag called Information at the end
                if (information.Name != m_StrXmlTag_Information)
                {
                    throw new Exception("No Information Tag defined in Node file: " + fullPath);
                }
                if (information.FirstChild.Name != m_StrXmlTag_ParserRev)
                {
                    throw new Exception("XML Revision is incompatible version");
                }

                // Root items come from Information's own children; the level info skips ParserRev
                // and SubPartLevel elements, so those never become items.
                m_rootParts = new ObjectCatalogLevelInfo(information, owner.SubDirectory);

                foreach (XmlNode subPart in information.ChildNodes)
                {
                    if (subPart.Name == m_StrXmlTag_SubPartLevel)
                    {
                        string strRange = subPart.Attributes[m_StrXmlTag_SubPartRange].Value;
                        // Sub-directory S and range text R give the instance id S[SubRange=R],
                        // which tells sub-range items apart from root items of the same file.
                        string catalogInstanceId = owner.SubDirectory + "[SubRange=" + strRange + "]";
                        IdPartRange range = new IdPartRange(strRange);
                        ObjectCatalogLevelInfo levelInfo = new ObjectCatalogLevelInfo(subPart, catalogInstanceId);
                        m_subParts.Add(new Tuple<IdPartRange, ObjectCatalogLevelInfo>(range, levelInfo));
                    }
                }
            }
        }

        /// <summary>
        /// Root items are added before sub-range items, so a sub-range item with the same ID
        /// replaces the root one in the dictionary. The range test gets LevelIndex - 1, the
        /// position in parts of the owning folder's own id part, since level 1 corresponds to
        /// parts[0].
        /// </summary>
        public void AddAllitems(IList<ObjectCatalogIdPart> parts, string nodeName, Dictionary<string, CatalogItem> foundItems)
        {
            m_rootParts.AddAllItems(parts, nodeName, foundItems);
            foreach (var subPart in m_subParts)
            {
                if (subPart.Item1.IsInRange(parts, this.OwnerFolderInfo.LevelIndex - 1))
                {
                    subPart.Item2.AddAllItems(parts, nodeName, foundItems);
                }
            }
        }

        /// <summary>
        /// Adds matching items from every level regardless of ranges, and keeps duplicates.
        /// </summary>
        public void AddAllitems(string nodeName, List<CatalogItem> foundItems)
        {
            m_rootParts.AddAllItems(nodeName, foundItems);
            foreach (var subPart in m_subParts)
            {
                subPart.Item2.AddAllItems(nodeName, foundItems);
            }
        }

        private List<Tuple<IdPartRange, ObjectCatalogLevelInfo>> m_subParts = new List<Tuple<IdPartRange, ObjectCatalogLevelInfo>>();
        private ObjectCatalogLevelInfo m_rootParts;

        internal const string m_StrXmlTag_Information = "Information";
        internal const string m_StrXmlTag_ParserRev = "ParserRev";
        internal const string m_StrXmlTag_SubPartLevel = "SubPartLevel";
        internal const string m_StrXmlTag_SubPartRange = "SubPartRange";
        private const int m_V1ParserRev = 1;
    }
}
