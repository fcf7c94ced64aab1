/*
 * Reads host I/O catalog data from an XML node and attaches it to or fetches it from a host I/O
 * manager. Datalinks elements fill either the drive lists or the option lists, as their IsOpt
 * attribute selects. ByteSizeofDatalinks sets the byte size, and other element names are ignored.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.CommIo
{
    class HsDsiHostIoCatalogAdapter : ICatalogAdapter
    {
        #region ICatalogAdapter Members

        const string s_ByteSizeofDatalinks = "ByteSizeofDatalinks";
        const string s_Datalinks = "Datalinks";
        const string s_IsOptAttribute = "IsOpt";
        const string s_ToDrive1Attribute = "ToDrive1";
        const string s_ToNetwork1Attribute = "ToNetwork1";

        public void SetCatalogData(object auxData, object target)
        {
            ((IHsDsiHostIoClass)target).CatalogData = (HsDsiHostIoCatalogData)auxData;
        }

        /// <summary>
        /// Lists are appended to, so several Datalinks elements accumulate in document order.
        /// </summary>
        public object GetCatalogData(XmlNode sourceData)
        {
            var returnValue = new HsDsiHostIoCatalogData();
            foreach (XmlNode node in sourceData.ChildNodes)
            {
                switch (node.Name)
                {
                    case s_Datalinks:
                        // IsOpt must be present and parse as "true" or "false" in any case, or
                        // this line throws.
                        var isOpt = Boolean.Parse(node.Attributes[s_IsOptAttribute].Value);
                        if (!isOpt)
                        {
                            ParseDatalinks(node, returnValue.ToDriveDrvDatalinks, returnValue.ToNetworkDrvDatalinks);
                        }
                        else
                        {
                            ParseDatalinks(node, returnValue.ToDriveOptDatalinks, returnValue.ToNetworkOptDatalinks);
                        }
                        break;
                    case s_ByteSizeofDatalinks:
                        returnValue.ByteSizeofDatalinks = node.InnerText.ParseIntegerUShort();
                        break;
                }
            }
            return returnValue;
        }

        public object GetCatalogData(object target)
        {
            return ((IHsDsiHostIoClass)target).CatalogData;
        }

        /// <summary>
        /// Each element contributes four consecutive parameter numbers starting at ToDrive1 and
        /// ToNetwork1; ToDrive1 = 300 adds 300, 301, 302 and 303 to the drive list.
        /// </summary>
        private void ParseDatalinks(XmlNode node, IList<UInt16> toDrive, IList<UInt16> toNetwork)
        {
            var driveParam = (UInt16)Math2.ParseIntegerUShort(node.Attributes[s_ToDrive1Attribute].Value);
            var networkParam = (UInt16)Math2.ParseIntegerUShort(node.Attributes[s_ToNetwork1Attribute].Value);
            for (UInt16 i = 0; i < 4; i++)
            {
                toDrive.Add((UInt16)(driveParam + i));
                toNetwork.Add((UInt16)(networkParam + i));
            }
        }

        #endregion
    }
}
