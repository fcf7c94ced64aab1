using System;
using System.Xml.Linq;
using TORLELIX.DeviceConfiguration.CIPDataType;
using TORLELIX.ModelInterface.Common;

namespace TORLELIX.DeviceDataManager.CIPParser
{
    /// <summary>
    /// The Creator for CIP StructType.
    /// </summary>
    public class CIPStructCreator : CIPCreator
    {
        /// <summary>
        /// The constructor.
        /// </summary>
        public CIPStructCreator()
        {
            DictConvertMethods.Add(CIPXMLConsts.DataType, ConvertDataType);
        }

        /// <summary>
        /// The method to create instance of CIPStruct.
        /// </summary>
        /// <param name="element">the XElement to the configuration.</param>
        /// <param name="parent">the parent this struct belongs to.</param>
        /// <returns>the new CIPComposeDataType.</returns>
        protected override ICIPElement CreateInstance(XElement element, object parent)
        {
            return new CIPComposeDataType(parent);
        }

        protected override void ConvertDataType(XElement element, String value, ICIPElement cipElement)
        {
            // The cast comes before the null check; a non-null element that is not a
            // CIPComposeDataType is skipped silently.
            CIPComposeDataType v = cipElement as CIPComposeDataType;
            
            if (element == null || cipElement == null)
            {
                throw new ArgumentNullException();
            }

            if (v != null)
            {
                v.TypeName = value;

                // The struct definition must be a STRUCT child element of this element, and the
                // struct's items are read from inside it.
                XElement arrayElement = element.Element(CIPXMLConsts.DataTypeStruct);
                if (arrayElement == null)
                {
                    throw new Exception("Faild to find the STRUCT definition.");
                }

                UInt32 i = 0;
                // Items are numbered from 0 in document order; a STRUCT with no Item elements
                // yields an empty struct.
                foreach (XElement itemElement in arrayElement.Elements(CIPXMLConsts.Item))
                {
                    String itemType = itemElement.Attribute(CIPXMLConsts.DataType).Value;
                    // An item's DataType that is absent from DictDataType throws
                    // KeyNotFoundException, and an item without a DataType attribute throws on
                    // Value.
                    ICIPCreator itemCreator = ConfigObjectFactory.GetCreator(DictDataType[itemType]);
                    // add with zero based index.
                    v.AddItem(i++, itemCreator.Build(itemElement, v) as ICIPDataType);
                }
            }
        }
    }
}
