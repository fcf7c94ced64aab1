using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Xml.Linq;
using TORLELIX.DeviceConfiguration;
using TORLELIX.DeviceConfiguration.CIPDataType;
using TORLELIX.Logger;
using TORLELIX.ModelInterface.Common;
using TORLELIX.Utility;

namespace TORLELIX.DeviceDataManager.CIPParser
{
    /// <summary>
    /// the creator for all supported digital data types.
    /// </summary>
    public class CIPDigitalCreator : CIPCreator
    {
        /// <summary>
        /// The logger is created lazily on first use and cached in this field for all instances.
        /// </summary>
        private static GSRLogger logger_;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        [SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Debugging")]
        private static GSRLogger Logger
        {
            get
            {
                if (logger_ == null)
                {
                    logger_ = GSRLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
                }

                return logger_;
            }
        }

        /// <summary>
        /// The constructor
        /// </summary>
        public CIPDigitalCreator()
        {
            DictConvertMethods.Add(CIPXMLConsts.DefaultValue, ConvertDefaultValue);
            DictConvertMethods.Add(CIPXMLConsts.Min, ConvertMin);
            DictConvertMethods.Add(CIPXMLConsts.Max, ConvertMax);
        }

        /// <summary>
        /// Min is converted to the element's own ValueType, so a value outside that type's range
        /// fails during conversion and never reaches the property.
        /// </summary>
        private void ConvertMin(XElement element, String value, ICIPElement cipElement)
        {
            ICIPDataType dataType = cipElement as ICIPDataType;
            if (dataType == null)
            {
                throw new NullReferenceException();
            }

            // for converting the value to specific data type.
            Object v = ConvertUtil.ToType(value, dataType.ValueType);

            // The property is set by reflection on the closed CipDigital type for ValueType,
            // because the element is only known through ICIPDataType.
            SetPropertyValue(dataType, typeof(CipDigital<>), dataType.ValueType, "Min", v);
        }

        private void ConvertMax(XElement element, String value, ICIPElement cipElement)
        {
            ICIPDataType dataType = cipElement as ICIPDataType;
            if (dataType == null)
            {
                throw new NullReferenceException();
            }

            // for converting the value to specific data type.
            Object v = ConvertUtil.ToType(value, dataType.ValueType);

            SetPropertyValue(dataType, typeof(CipDigital<>), dataType.ValueType, "Max", v);
        }

        /// <summary>
        /// GetProperty matches on both the name and the property type, so propName must name a
        /// property of exactly valueType on the closed generic type.
        /// </summary>
        private void SetPropertyValue(ICIPElement cipElement, Type genericType, Type valueType, String propName,
            Object value)
        {
            Type genType = ConvertUtil.CreateGenericType(genericType, new Type[] {valueType});

            PropertyInfo propInfo = genType.GetProperty(propName, valueType);
            // setting the property value for the specific cipDataType
            propInfo.SetValue(cipElement, value, null);
        }

        /// <summary>
        /// create a new Instance of ICIPElement by CIP type string.
        /// </summary>
        /// <param name="element">the element to store necessary info for creating</param>
        /// <param name="parent">the parent object for this instance</param>
        /// <returns>new instance of ICIPElement</returns>
        [SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope",
            Justification = "conf should not be disposed.")]
        protected override ICIPElement CreateInstance(XElement element, object parent)
        {
            String typeStr = element.Attribute(CIPXMLConsts.DataType).Value;

            // The XML type name maps to a CLR value type, which becomes the generic argument of
            // CipDigital.
            Type valueDataType = SupportedCIPDataTypes.GetDataType(typeStr);

            // The result of the as cast is used without a null check, so the created type must
            // implement ICIPDataType.
            ICIPDataType conf = ConvertUtil.CreateGenericTypeInstanse(
                typeof(CipDigital<>),
                new[] {valueDataType},
                new[] {parent}) as ICIPDataType;

            conf.ValueType = valueDataType;
            conf.TypeName = typeStr;

            ConfigObject root = GetRootParent(conf);
            if (root != null)
            {
                root.AddToCIPDataTypeMap(conf.FullName, conf);
            }

            return conf;
        }

        /// <summary>
        /// convert the value for deafult value for specific cip data type.
        /// </summary>
        /// <param name="element">the XElment with the values inside.</param>
        /// <param name="value">the default value text.</param>
        /// <param name="cipElement">the cipElement which store the info.</param>
        protected override void ConvertDefaultValue(XElement element, String value, ICIPElement cipElement)
        {
            // The text is parsed to ValueType and then written back through ToString, so
            // DefaultValue and Value hold the normalized form rather than the raw XML text.
            ICIPDataType conf = cipElement as ICIPDataType;
            if (conf == null)
            {
                throw new NullReferenceException();
            }

            // for converting the value to specific data type.
            try
            {
                Object v = ConvertUtil.ToType(value, conf.ValueType);

                value = v.ToString();
            }
            catch (Exception)
            {
                // Any conversion failure is logged and rethrown with the element's FullName, and
                // the original exception is discarded.
                String message = String.Format("Invalid default value defined in xml for data type: {0}", conf.FullName);
                Logger.DebugFormat(message);
                throw new Exception(message);
            }


            // The default value also becomes the initial current value.
            conf.DefaultValue = value;
            conf.Value = value;
        }
    }
}
