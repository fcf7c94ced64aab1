/*
 * Builds CIP string data-type objects from XML elements. CreateInstance chooses CIPString,
 * CIPString2 or CIPShortString from the element's DataType attribute, sets String as the value
 * type and the attribute text as the type name, then adds the object to the root ConfigObject's
 * data-type map under its FullName when a root exists. The constructor registers converters keyed
 * by the attribute names BufferSize, DefaultValue, MinLength and MaxLength, and the two length
 * converters set bounds on a CIPStringBase.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Linq;
using TORLELIX.DeviceConfiguration;
using TORLELIX.DeviceConfiguration.CIPDataType;
using TORLELIX.ModelInterface.Common;
using TORLELIX.Utility;

namespace TORLELIX.DeviceDataManager.CIPParser
{
    /// <summary>
    /// the creator for all supported String data type.
    /// </summary>
    public class CIPStringCreator : CIPCreator
    {
        /// <summary>
        /// constructor
        /// </summary>
        public CIPStringCreator()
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
            String type = element.Attribute(CIPXMLConsts.DataType).Value;
            ICIPDataType rst = null;
            // Comparison is ordinal, so case must match exactly; for example "string" matches none
            // of the three names and reaches the exception below.
            if (type.EqualsOrdinal(CIPXMLConsts.DataTypeString))
            {
                rst = new CIPString(parent);
            }
            if (type.EqualsOrdinal(CIPXMLConsts.DataTypeString2))
            {
                rst = new CIPString2(parent);
            }
            else if (type.EqualsOrdinal(CIPXMLConsts.DataTypeShortString))
            {
                rst = new CIPShortString(parent);
            }

            // Any DataType text other than STRING, STRING2 or SHORT_STRING leaves rst null and
            // stops the build here.
            if (rst == null)
            {
                throw new Exception(String.Format("Data Type {0} can't be created.", type));
            }

            rst.ValueType = typeof(String);
            rst.TypeName = type;
            // Without a root the object is still returned, but it is not in any data-type map.
            ConfigObject root = GetRootParent(rst);
            if (root != null)
            {
                root.AddToCIPDataTypeMap(rst.FullName, rst);
            }

            return rst;
        }

        /// <summary>
        /// Ignores value and rereads the MinLength attribute from element; resetting to 0 first
        /// means an absent attribute gives a minimum of zero.
        /// </summary>
        protected void ConvertMin(XElement element, String value, ICIPElement cipElement)
        {
            CIPStringBase cString = cipElement as CIPStringBase;
            if (cString == null)
            {
                throw new NullReferenceException();
            }
            cString.MinLength = 0;

            XAttribute minLengthAttr = element.Attribute(CIPXMLConsts.MinLength);
            if (minLengthAttr != null)
            {
                cString.MinLength = minLengthAttr.Value.ParseAsUInt32();
            }
        }

        protected void ConvertMax(XElement element, String value, ICIPElement cipElement)
        {
            CIPStringBase cString = cipElement as CIPStringBase;
            if (cString == null)
            {
                throw new NullReferenceException();
            }

            // Same pattern as ConvertMin: an absent MaxLength attribute leaves the maximum at 0.
            cString.MaxLength = 0;

            XAttribute maxLengthAttr = element.Attribute(CIPXMLConsts.MaxLength);
            if (maxLengthAttr != null)
            {
                cString.MaxLength = maxLengthAttr.Value.ParseAsUInt32();
            }
        }
    }
}
