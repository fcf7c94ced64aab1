using System;
using System.Xml.Linq;
using TORLELIX.DeviceConfiguration;
using TORLELIX.ModelInterface.Common;
using TORLELIX.Utility;

namespace TORLELIX.DeviceDataManager.CIPParser
{
    /// <summary>
    /// The Creator for CIPField according the datatype.
    /// </summary>
    public class CIPFieldCreator : CIPCreator
    {
        /// <summary>
        /// The Constructor.
        /// </summary>
        public CIPFieldCreator()
        {
            // Fields handle AccessRule, DataType and Offset, and DataType goes to the handler
            // inherited from the base class.
            DictConvertMethods.Add(CIPXMLConsts.AccessRule, ConvertAccessRule);
            DictConvertMethods.Add(CIPXMLConsts.DataType, ConvertDataType);
            DictConvertMethods.Add(CIPXMLConsts.Offset, ConvertOffset);
        }

        private void ConvertOffset(XElement element, String value, ICIPElement field)
        {
            // A non-field element is skipped without an error.
            ICIPField f = field as ICIPField;
            if (f != null)
            {
                Int32 offset;
                // The return value of StringToNumber is ignored, so the offset receives whatever
                // value this helper leaves in its out parameter.
                value.StringToNumber(out offset);
                f.Offset = offset;
            }
        }

        /// <summary>
        /// The method to create CIPField.
        /// </summary>
        /// <param name="element">The XElement for this field.</param>
        /// <param name="parent">The parent this field belongs to.</param>
        /// <returns>the CIPField.</returns>
        protected override ICIPElement CreateInstance(XElement element, object parent)
        {
            return new CIPField(parent);
        }
    }
}
