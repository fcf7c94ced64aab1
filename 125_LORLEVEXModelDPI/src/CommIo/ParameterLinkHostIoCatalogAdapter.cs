using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using System;
using System.Xml;

namespace LORLEVEX.Model.DPI.CommIo
{
    /// <summary> This <see cref="ICatalogAdapter" /> is used to create a
    /// new instance of an <see cref="ParameterLinkHostIoClass"/>.</summary>
    /// <remarks>Creation Date: 25-May-2010</remarks>
    /// <seealso cref='ICatalogAdapter' />
    class ParameterLinkHostIoCatalogAdapter : ICatalogAdapter
    {
        private const string s_DatalinkToDrive_Tag = "DatalinkToDrive";
        private const string s_DatalinkToNet_Tag = "DatalinkToNet";
        private const string s_DataType_Tag = "DataType";
        private const string s_ByteSizeofDatalinks_Tag = "ByteSizeofDatalinks";
        private const string s_Int_Attribute = "Int";
        private const string s_Real_Attribute = "Real";
        private const string s_Input_Attribute = "Input";
        private const string s_Output_Attribute = "Output";

        /// <summary>
        /// Used to set the parameter list for a ParameterLinkHostIoClass class.
        /// </summary>
        /// <param name="catalogData">A ParameterLinkHostIoCatalogData created by  <see cref="ParameterLinkHostIoCatalogAdapter.GetCatalogData" />.</param>
        /// <param name="target">An <see cref="ParameterLinkHostIoClass" /> used to set the new parameter list.</param>
        public void SetCatalogData(Object catalogData, Object target)
        {
            ((ParameterLinkHostIoClass)target).CatalogData = (ParameterLinkHostIoCatalogData)catalogData;
        } // SetCatalogData

        /// <summary>
        /// Loads an Catalog Data.
        /// </summary>
        /// <param name="sourceData">The source data.</param>
        /// <returns>
        /// A <see cref="ParameterLinkHostIoCatalogData" /> that contains the protocol parameter list to install in the
        /// ParameterLinkHostIoCatalogData mananager.
        /// </returns>
        public object GetCatalogData(XmlNode sourceData)
        {
            ParameterLinkHostIoCatalogData cmdData = new ParameterLinkHostIoCatalogData();
            foreach (XmlNode node in sourceData.ChildNodes)
            {
                switch (node.Name)
                {
                    case s_ByteSizeofDatalinks_Tag:
                        // Child elements are matched by name in any order. Unknown elements are
                        // ignored, and a repeated element overwrites the earlier one.
                        cmdData.ByteSizeofDatalinks = Math2.ParseIntegerUShort(node.InnerText);
                        break;
                    case s_DataType_Tag:
                        ParseDataType(cmdData, node);
                        break;
                    case s_DatalinkToDrive_Tag:
                        ParseToDeviceDatalinks(cmdData, node);
                        break;
                    case s_DatalinkToNet_Tag:
                        ParseToNetworkDatalinks(cmdData, node);
                        break;
                } // switch
            } // foreach
            // Freeze is called once parsing is complete.
            cmdData.Freeze();
            return (cmdData);
        } // GetCatalogData

        #region Private Methods

        private void ParseToNetworkDatalinks(ParameterLinkHostIoCatalogData catalogData, XmlNode item)
        {
            // The Int and Real attributes are both required, and a missing one fails when its
            // Value is read.
            catalogData.FirstToNetworkDatalinkInt = Math2.ParseIntegerUShort(item.Attributes[s_Int_Attribute].Value);
            catalogData.FirstToNetworkDatalinkReal = Math2.ParseIntegerUShort(item.Attributes[s_Real_Attribute].Value);
        }

        private void ParseToDeviceDatalinks(ParameterLinkHostIoCatalogData catalogData, XmlNode item)
        {
            catalogData.FirstToDeviceDatalinkInt = Math2.ParseIntegerUShort(item.Attributes[s_Int_Attribute].Value);
            catalogData.FirstToDeviceDatalinkReal = Math2.ParseIntegerUShort(item.Attributes[s_Real_Attribute].Value);
        }

        private void ParseDataType(ParameterLinkHostIoCatalogData catalogData, XmlNode item)
        {
            // Input is optional and Output is required, so InDataType keeps its default when Input
            // is absent.
            if (item.Attributes[s_Input_Attribute].IsNotNull())
            {
                catalogData.InDataType = Math2.ParseIntegerUShort(item.Attributes[s_Input_Attribute].Value);
            }
            catalogData.OutDataType = Math2.ParseIntegerUShort(item.Attributes[s_Output_Attribute].Value);
        }

        #endregion

    }
}
