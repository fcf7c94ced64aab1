/*
 * Parses a node catalog XML node into NodeCatalogData and attaches it to a DpiNode. GetCatalogData
 * reads the brand first, then the localized strings, and only then the two range trees, because
 * building a tree looks up each group's display name in those strings. The peripheral identity set
 * fills PeripheralModules and the catalog organization set fills PrimaryModules. Each tree node
 * holds ID ranges built from ModuleIdentity elements, and every range is tagged with the catalog's
 * brand.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.Utilities;
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.Model.DPI.Node
{
    /// <summary>
    /// Catalog Adapter for DPI Nodes
    /// </summary>
    internal class NodeCatalogAdapter : ICatalogAdapter
    {
        /// <inheritdoc />
        public void SetCatalogData(object auxData, object target)
        {
            ((DpiNode)target).CatalogData = (NodeCatalogData)auxData ;
        }

        /// <inheritdoc />
        public object GetCatalogData(XmlNode sourceData)
        {
            NodeCatalogData data = new NodeCatalogData() ;

            // Parse the brand under the root node, V1.0 specific
            data.Brand = ParseBrand(sourceData) ;

            // Parse the localized strings
            NodeCatalogLocalizedStrings strings = new NodeCatalogLocalizedStrings() ;
            this.PopulateLocalizedStrings(sourceData, strings) ;

            // Now parse through each catalog range set
            XmlNode nodeSet = sourceData.SelectSingleNode(s_PeripheralIdentitySetString) ;
            PopulateRangeTree(nodeSet, strings, data.Brand, data.PeripheralModules) ; 
            
            nodeSet = sourceData.SelectSingleNode(s_CatalogOrganizationSetString) ;
            PopulateRangeTree(nodeSet, strings, data.Brand, data.PrimaryModules) ;
            
            return data ;
        }

        /// <summary>
        /// Fills one tree level from an element, then recurses into child elements that share its
        /// name, so nesting in the XML becomes nesting of Children.
        /// </summary>
        private void PopulateRangeTree(XmlNode rangeTreeNode, NodeCatalogLocalizedStrings textStrings, DraroVioBrandCode brand, NodeCatalogIdRangeTree toPopulate)
        {
            String outerName = rangeTreeNode.Name ;
            String branchGroupName = null ;
            String displayName = null ;
            
            // Build the group header first, which has an ID attribut in case its
            // not the root node
            XmlAttribute attb = rangeTreeNode.Attributes[s_IdString] ;
            if (attb.IsNotNull())
            {
                branchGroupName = attb.Value ;
                if (String.IsNullOrEmpty(branchGroupName))
                {
                    throw new ArgumentException("name doesn't valid value for attribute") ;
                }

                // Get the localized string name
                if (!textStrings.TryGetText(outerName, branchGroupName, out displayName))
                {
                    throw new Exception("No localized text for ID: " + branchGroupName) ;
                }

                toPopulate.GroupName = displayName ;
            }

            // Populate the currently defined entries
            PopulateRangeSet(rangeTreeNode, brand, toPopulate.RangeSet) ;

            // Now search for any children we need to add
            foreach (XmlNode node in rangeTreeNode)
            {
                // Children with other names, such as ModuleIdentity, are not subtrees;
                // PopulateRangeSet above handles those.
                if (node.Name == outerName)
                {
                    // Build the tree
                    NodeCatalogIdRangeTree tree = new NodeCatalogIdRangeTree() ;
                    this.PopulateRangeTree(node, textStrings, brand, tree) ;
                    toPopulate.Children.Add(tree) ;  
                }
            }
        }

        /// <summary>
        /// Only direct ModuleIdentity children become ranges; all other children are ignored.
        /// </summary>
        internal static void PopulateRangeSet(XmlNode identitySet, DraroVioBrandCode brand, NodeCatalogIdRangeSet rangeSet)
        {
            foreach (XmlNode node in identitySet.ChildNodes)
            {
                if (node.Name == s_ModuleIdentityString)
                {
                    rangeSet.Ranges.Add(GetIdRange(node, brand));
                }
            }
        }

        /// <summary>
        /// Each recognised child sets one part of the range. Parts whose element is missing keep
        /// the defaults of a new NodeCatalogIdRange, and unknown children are ignored.
        /// </summary>
        private static NodeCatalogIdRange GetIdRange(XmlNode xmlNode, DraroVioBrandCode brand)
        {
            NodeCatalogIdRange range = new NodeCatalogIdRange();
            range.Brand = brand;
            foreach (XmlNode node in xmlNode.ChildNodes)
            {
                switch (node.Name)
                {
                    case s_FamilyCodeString:
                        PopulateValueRange(node, Math2.ParseIntegerUInt, range.FamilyCode);
                        break;
                    case s_CustomCodeString:
                        PopulateValueRange(node, Math2.ParseIntegerUInt, range.CustomCode);
                        break;
                    case s_ConfigCodeString:
                        PopulateValueRange(node, Math2.ParseIntegerUInt, range.ConfigCode);
                        break;
                    case s_VersionString:
                        // Version uses System.Version.Parse, so it expects dotted numbers such as
                        // 1.2, while the three codes are parsed as unsigned integers.
                        PopulateValueRange(node, Version.Parse, range.Version);
                        break;
                }
            }
            return range;
        }

        private static void PopulateValueRange<T>(XmlNode node, Func<string, T> parse, NodeCatalogValueRange<T> toPopulate) where T : IComparable<T>, IEquatable<T>
        {
            XmlAttribute attb ;
            // Text as the first child means a single value, stored in Min only with RangeType
            // Value. Otherwise a MinMax child with Min and Max attributes is required; for
            // example, MinMax Min="1.0" Max="2.5" under Version gives a range from 1.0 to 2.5. An
            // empty element has no first child, so it takes the MinMax branch.
            if (node.ChildNodes[0] is XmlText)
            {
                T parsed = parse.Invoke(node.InnerText);
                toPopulate.RangeType = RangeType.Value;
                toPopulate.Min = parsed;
            }
            else
            {
                XmlNode minMax = node.SelectSingleNode(s_MinMaxString) ;
                attb = minMax.Attributes[s_MinString];
                toPopulate.Min = parse.Invoke(attb.Value);
                attb = minMax.Attributes[s_MaxString];
                toPopulate.Max = parse.Invoke(attb.Value);
                toPopulate.RangeType = RangeType.MinMax;
            }
        }

        internal static DraroVioBrandCode ParseBrand(XmlNode outerNode)
        {
            // The Brand element's text is parsed as an unsigned integer and narrowed to UInt16
            // before the enum cast.
            return (DraroVioBrandCode)((UInt16)Math2.ParseIntegerUInt(outerNode.SelectSingleNode(s_BrandString).InnerText));
        }

        private void PopulateLocalizedStrings(XmlNode outerNode, NodeCatalogLocalizedStrings strings)
        {
            // Each String element is keyed by its For and ID attributes and maps LCIDs to text. A
            // later element with the same key replaces the earlier one, and a missing For or ID
            // attribute fails when its value is read.
            foreach (XmlNode node in outerNode.SelectSingleNode(s_StringsString).ChildNodes)
            {
                // Ignore comments
                if (node is XmlComment)
                {
                    continue ;
                }

                if (node.Name != s_StringString)
                {
                    if (Logger.Instance.IsWarnEnabled)
                    {
                        Logger.Instance.Warn("Non-String in Strings XmlNode");
                    }

                    continue ;
                }

                // Build the ForLang object to ensure that each language exists
                NodeCatalogLocalizedStrings.ForAndId forAndId = new NodeCatalogLocalizedStrings.ForAndId(node.Attributes[s_ForString].Value, node.Attributes[s_IdString].Value) ;
                // Now populate the strings for this language
                SortedList<UInt32, String> localizedStrings = new SortedList<UInt32, String>() ;
                PopulateLanguageStrings(node, localizedStrings) ;

                // Add the set to the strings
                strings.Strings[forAndId] = localizedStrings ;
            }
        }

        private void PopulateLanguageStrings(XmlNode stringSet, IDictionary<UInt32, String> toPopulate)
        {
            foreach (XmlNode node in stringSet.ChildNodes)
            {
                // Ignore comments
                if (node is XmlComment)
                {
                    continue ;
                }

                if (node.Name != s_TextString)
                {
                    if (!(node is XmlComment) && Logger.Instance.IsWarnEnabled)
                    {
                        Logger.Instance.Warn("Non-Text in string set");
                    }

                    continue ;
                }

                // Parse the ID and populate the localized string ;
                UInt32 id = Math2.ParseIntegerUInt(node.Attributes[s_LcidString].Value) ;
                toPopulate[id] = node.InnerText;
            }
        }

        #region Constants

        /// <summary>
        /// Element and attribute names of the catalog XML; changing one stops existing catalog
        /// documents from matching.
        /// </summary>
        private const String s_IdString = "ID";
        private const String s_ModuleIdentityString = "ModuleIdentity";
        private const String s_MinMaxString = "MinMax";
        private const String s_MinString = "Min";
        private const String s_MaxString = "Max";
        private const String s_BrandString = "Brand";
        private const String s_FamilyCodeString = "FamilyCode";
        private const String s_CustomCodeString = "CustomCode";
        private const String s_ConfigCodeString = "ConfigCode";
        private const String s_VersionString = "Version";
        private const String s_StringsString = "Strings";
        private const String s_StringString = "String";
        private const String s_ForString = "For";
        private const String s_TextString = "Text";
        private const String s_LcidString = "LCID";
        private const string s_PeripheralIdentitySetString = "PeripheralIdentitySet" ;
        private const string s_CatalogOrganizationSetString = "CatalogOrganizationSet" ;

        #endregion
    }
}
