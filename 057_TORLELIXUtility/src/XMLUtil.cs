/*
 * Reads typed values from XML elements and attributes addressed by XPath paths below a root
 * element. The public getters locate a node, return the type's default when the root, node or
 * attribute is missing, and pass the text to one private converter. That converter handles enums,
 * bool and their nullable forms directly. Every other type is looked up in a static table of
 * string-to-value delegates filled once by the static constructor, so types outside that table
 * come back as their default.
 */
using TORLELIX.Logger;
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Xml.XPath;

namespace TORLELIX.Utility
{
    public static class XMLUtil
    {
        #region Dictionary

        private delegate object ConvertAttrToValue(string attr);

        /// <summary>
        /// Keyed by target type; the static constructor registers only string, UInt16, Int32 and
        /// Byte.
        /// </summary>
        private static Dictionary<Type, ConvertAttrToValue> DictConvertTypeAction = new Dictionary<Type, ConvertAttrToValue>();

        #endregion

        static XMLUtil()
        {
            DictConvertTypeAction.Add(typeof(string), delegate(string str) { return str; });

            // Numeric entries rely on ConvertUtil.StringToNumber and return whatever it leaves in
            // the out variable.
            DictConvertTypeAction.Add(typeof(UInt16), delegate(string str)
            {
                UInt16 value;
                ConvertUtil.StringToNumber(str, out value);
                return value;
            });

            DictConvertTypeAction.Add(typeof(Int32), delegate(string str)
            {
                Int32 value;
                ConvertUtil.StringToNumber(str, out value);
                return value;
            });

            DictConvertTypeAction.Add(typeof(Byte), delegate(string str)
            {
                Byte value;
                ConvertUtil.StringToNumber(str, out value);
                return value;
            });
        }

        /// <summary>
        /// Get Xml Attribute Value
        /// </summary>
        public static T GetAttrValue<T>(XElement x, string attrName)
        {
            if (x == null) return default(T);

            XAttribute xatt = x.Attribute(attrName);

            if (xatt == null) return default(T);

            return ConvertStringToValue<T>(xatt.Value);
        }

        /// <summary>
        /// (overload Method) Get Xml Attribute Value
        /// </summary>
        public static T GetAttrValue<T>(XElement xRootElem, string xElementPath, string xAttrName)
        {
            XElement xTargetElem = GetXElement(xRootElem, xElementPath);

            return GetAttrValue<T>(xTargetElem, xAttrName);
        }

        /// <summary>
        /// Get Xml Element which is under root Xml Element
        /// </summary>
        public static T GetElemValue<T>(XElement xRootElem, string xElementPath)
        {
            XElement xTargetElem = GetXElement(xRootElem, xElementPath);

            if (xTargetElem == null) return default(T);

            return ConvertStringToValue<T>(xTargetElem.Value);
        }

        /// <summary>
        /// Get Xml Element which is under root Xml Element
        /// </summary>
        public static XElement GetXElement(XElement xRootElem, string xElementPath)
        {
            if (xRootElem == null) return null;

            // Selects the first element that matches the XPath relative to the root, or null when
            // none matches.
            return xRootElem.XPathSelectElement(xElementPath);
        }

        /// <summary>
        /// Get Xml Attribute which is under root
        /// </summary>
        public static XAttribute GetXAttribute(XElement xRootElem, string xElementPath, string xAttributeName)
        {
            XElement xTargetEle = GetXElement(xRootElem, xElementPath);

            if (xTargetEle == null) return null;

            return xTargetEle.Attribute(xAttributeName);
        }

        private static T ConvertStringToValue<T>(string strValue)
        {
            Type type = typeof(T);

            // Blank or whitespace text yields default, so an empty attribute read as a nullable
            // type comes back as null.
            if (string.IsNullOrWhiteSpace(strValue))
            {
                return default(T);
            }

            // Errors from the enum and bool branches are rethrown as a plain Exception that names
            // the bad text; the table converters run after this block, so their errors are not
            // rewrapped.
            try
            {
                if (type.IsEnum)
                {
                    // Enum.Parse is case-sensitive and also accepts numeric text.
                    return (T)Enum.Parse(type, strValue);
                }
                else if (type == typeof(bool))
                {
                    return (T)Convert.ChangeType(strValue, type);
                }
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    // A nullable enum or bool returns here. Other nullable types fall through with
                    // type unwrapped, so int? uses the Int32 converter and its boxed int is
                    // unboxed into int?.
                    type = Nullable.GetUnderlyingType(type);
                    if (type.IsEnum) return (T)Enum.Parse(type, strValue);
                    if (type == typeof(bool)) return (T)Convert.ChangeType(strValue, type);
                }
            }
            catch
            {
                string str = string.Format("{0} can't be parsed.", strValue);
                throw new Exception(str);
            }

            // Types with no registered converter, such as long or double, come back as default
            // instead of throwing.
            if (!DictConvertTypeAction.ContainsKey(type))
            {
                return default(T);
            }

            return (T)DictConvertTypeAction[type](strValue);
        }
    }
}
