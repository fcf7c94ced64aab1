/*
 * Keeps a static table from Version keys to product version strings. InitializeVersionInfo fills
 * the table from an embedded XML resource, and GetVersion reads it. InitializeVersionInfo has to
 * run first: until it does, GetVersion returns an empty string for every non-null version. Before
 * the lookup, GetVersion rounds a version that falls between two known keys up to the higher key.
 */
using System.Xml;
using System.Collections;
using System.Linq;
using System;
using System.Collections.Generic;



namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata
{
    public class CCWVersionConfigParse
    {
        /// <summary>
        /// Keys are System.Version objects parsed from CAMProjectVersion text, and values are the
        /// matching Version element text. Because the field is static, every caller shares one
        /// table, and it is never cleared between initializations.
        /// </summary>
        public static Hashtable versionNumHashtable = new Hashtable();

        #region PUBLIC METHODS

        /// <summary>
        /// A null version gives "R6Before". Otherwise a version strictly between two sorted keys is
        /// replaced by the upper key. With keys 1.0, 2.0 and 3.0, version 2.5 returns the value for
        /// 3.0, 2.0 matches its own entry, and 0.5 or 4.0 find no entry and return an empty string.
        /// </summary>
        public static string GetVersion(Version version)
        {
            string productVersion = string.Empty;
            if (version == null)
            {
                productVersion = "R6Before";  // An empty project file that doesn't contain CCW version.
            }
            else
            {
                List<Version> allVersion = versionNumHashtable.Keys.Cast<Version>().ToList();
                if (allVersion.Count > 0)
                {
                    allVersion.Sort();
                    // The loop stops one short of the end so that allVersion[i + 1] stays in
                    // range. The strict comparisons leave exact matches to the ContainsKey lookup
                    // below.
                    for (int i = 0; i < allVersion.Count - 1; i++)
                    {
                        if (allVersion[i] < version && version < allVersion[i + 1])
                        {
                            version = allVersion[i + 1];
                            break;
                        }
                    }
                }

                if ((versionNumHashtable.Count > 0) && (versionNumHashtable.ContainsKey(version)))
                {
                    productVersion = versionNumHashtable[version].ToString();
                }
            }

            return productVersion;
        }

        // return true if successfully initialized, or else false
        public static bool InitializeVersionInfo()
        {
            // LoadXml is outside the try, so a malformed resource throws out of this method
            // instead of returning false.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml(Micro800DeviceDetailsMetadataRes.CCWVersionConfig);
            if (null == xmlDoc.DocumentElement)
            {
                return false;
            }

            // Only direct ProjectVersion children of the root element are read.
            XmlNodeList nodeList = xmlDoc.DocumentElement.SelectNodes(CCWVersionConstants.ProjectVersion);
            if (nodeList == null)
            {
                return false;
            }

            foreach (var nl in nodeList)
            {
                XmlNode node = nl as XmlNode;
                if (node != null && node.Attributes != null)
                {
                    try
                    {
                        // If a ProjectVersion lacks either child element, SelectSingleNode returns
                        // null and the InnerText access throws. That exception, or a key Version
                        // cannot parse, lands in the catch.
                        string key = node.SelectSingleNode(CCWVersionConstants.CAMProjectVersion).InnerText;
                        string value = node.SelectSingleNode(CCWVersionConstants.Version).InnerText;
                        // Blank keys are skipped and the first entry for a version wins, so a
                        // repeated call adds nothing that is already present.
                        if ((!string.IsNullOrWhiteSpace(key)) && (!versionNumHashtable.ContainsKey(new Version(key))))
                        {
                            // populate the hash table
                            versionNumHashtable.Add(new Version(key), value);
                        }
                    }
                    catch (Exception)
                    {
                        // Entries added before the failing node remain in the table.
                        return false;
                    }
                }
            }

            return true;
        }
        #endregion
    }
}
