/*
 * Builds CIPStringI data-type objects from XML elements. CreateInstance makes a CIPStringI for any
 * DataType text, since it does not check it, sets String as the value type and the DataType text
 * as the type name, and adds the object to the root ConfigObject's data-type map under its
 * FullName when a root exists. The constructor registers converters for BufferSize, DefaultValue,
 * MinLength and MaxLength; the two length converters accept only a CIPStringI.
 */
using System;
using System.Xml.Linq;
using TORLELIX.DeviceConfiguration;
using TORLELIX.DeviceConfiguration.CIPDataType;
using TORLELIX.ModelInterface.Common;
using TORLELIX.Utility;

namespace TORLELIX.DeviceDataManager.CIPParser
{
    /// <summary>
    /// the creator for all supported STRING_I/STRING2_I data type.
    /// </summary>
    public class CIPStringICreator : CIPCreator
    {
        /// <summary>
        /// construction
        /// </summary>
        public CIPStringICreator()
        {
            DictConvertMethods.Add(CIPXMLConsts.BufferSize, ConvertBufferSize);
            DictConvertMethods.Add(CIPXMLConsts.DefaultValue, ConvertDefaultValue);
            DictConvertMethods.Add(CIPXMLConsts.MinLength, ConvertMin);
            DictConvertMethods.Add(CIPXMLConsts.MaxLength, ConvertMax);
        }

        /// <summary>
        /// create a new Instance of ICIPElement by CIP type string
        /// </summary>
        /// <param name="element">the element to store necessary info for creating</param>
        /// <param name="parent">the parent object for this instance</param>
        /// <returns>new instance of ICIPElement</returns>
        protected override ICIPElement CreateInstance(XElement element, object parent)
        {
            ICIPDataType rst = new CIPStringI(parent);

            rst.ValueType = typeof(String);
            // An element with no DataType attribute makes Attribute return null, so reading Value
            // throws NullReferenceException.
            rst.TypeName = element.Attribute(CIPXMLConsts.DataType).Value;
            ConfigObject root = GetRootParent(rst);
            if (root != null)
            {
                root.AddToCIPDataTypeMap(rst.FullName, rst);
            }

            return rst;
        }

        /// <summary>
        /// The value argument is unused; the minimum is read from the element's MinLength attribute
        /// and stays 0 when it is absent.
        /// </summary>
        protected void ConvertMin(XElement element, String value, ICIPElement cipElement)
        {
            CIPStringI cStrI = cipElement as CIPStringI;
            if (cStrI == null)
            {
                throw new NullReferenceException();
            }
            cStrI.MinLength = 0;

            XAttribute minLengthAttr = element.Attribute(CIPXMLConsts.MinLength);
            if (minLengthAttr != null)
            {
                cStrI.MinLength = minLengthAttr.Value.ParseAsUInt32();
            }
        }

        protected void ConvertMax(XElement element, String value, ICIPElement cipElement)
        {
            CIPStringI cStrI = cipElement as CIPStringI;
            if (cStrI == null)
            {
                throw new NullReferenceException();
            }
            // Reset to 0 so an absent MaxLength attribute gives a maximum of zero.
            cStrI.MaxLength = 0;

            XAttribute maxLengthAttr = element.Attribute(CIPXMLConsts.MaxLength);
            if (maxLengthAttr != null)
            {
                cStrI.MaxLength = maxLengthAttr.Value.ParseAsUInt32();
            }
        }
    }
}
