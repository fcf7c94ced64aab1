/*
 * Reads typed values from LINQ to XML elements and deserializes XML text with XmlSerializer.
 * GetAttrValue looks up an attribute and sends its text to ConvertStringToValue. That method
 * unwraps Nullable types, parses enums and bool itself, and uses the converter table for string
 * and int. A null element, a missing attribute or a blank value yields default(T). Parse failures
 * are rethrown as LcException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;

using NORSAREX.Base;

namespace NORSAREX.Utilities
{
    public static class XMLUtil
    {
        delegate object ConvertAttrToValue(string attr);
        /// <summary>
        /// This table is filled once in the static constructor and only read afterwards.
        /// </summary>
        static readonly Dictionary<Type, ConvertAttrToValue> DictConvertTypeAction = 
            new Dictionary<Type, ConvertAttrToValue>();

        static XMLUtil()
        {
            DictConvertTypeAction.Add(typeof(string), (str) => { return str; });
            DictConvertTypeAction.Add(typeof(int), (str) => { int value; ConvertUtil.StringToNumber(str, out value); return value; });
        }

        public static T GetAttrValue<T>(XElement x, string attrName)
        {
            if(null == x)
            {
                return default(T);
            }
            var attr = x.Attribute(attrName);
            if(null == attr)
            {
                return default(T);
            }
            return ConvertStringToValue<T>(attr.Value);
        }

        /// <summary>
        /// The path is evaluated as XPath relative to the root, and the first matching element is
        /// returned, or null if none matches.
        /// </summary>
        public static XElement GetXElement(XElement xRootElem, string xElementPath)
        {
            if(null == xRootElem)
            {
                return null;
            }
            return xRootElem.XPathSelectElement(xElementPath);
        }

        //'ConvertStringToValue<bool>("false")' => false
        //'ConvertStringToValue<bool?>("")' => null
        //'ConvertStringToValue<bool>("abc")' => exception
        //'ConvertStringToValue<bool?>(null)' => null
        private static T ConvertStringToValue<T>(string strValue)
        {
            var t = typeof(T);
            // For non-nullable value types a blank value gives their default, so int with ""
            // returns 0.
            if(string.IsNullOrWhiteSpace(strValue))
            {
                return default(T);
            }
            try
            {
                if(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>))
                {
                    // Unwrapping lets int? use the int converter: "5" converts to a boxed int,
                    // which casts to int?.
                    t = Nullable.GetUnderlyingType(t);
                }
                if(t.IsEnum)
                {
                    // Enum.Parse is case-sensitive here, so an unknown name throws and becomes an
                    // LcException.
                    return (T)Enum.Parse(t, strValue);
                }
                if(t == typeof(bool))
                {
                    return (T)Convert.ChangeType(strValue, t);
                }
            }
            catch
            {
                // The original exception is dropped and only the offending text appears in the
                // message.
                throw new LcException(typeof(XMLUtil).ToString(), 
                                      string.Format("{0} can't be parsed.", strValue));
            }
            // Only string and int have converters; other types reaching this check return default(T).
            if(!DictConvertTypeAction.ContainsKey(t))
            {
                return default(T);
            }
            return (T)DictConvertTypeAction[t](strValue);
        }

        /// <summary>
        /// Deserialize to the object of specyfied type from xml contents.
        /// This method does not include XML tag.i.e "<?xml version=\"1.0\"?>"
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="str"></param>
        /// <returns></returns>
        public static T DeserializeXmlContent<T>(string str)
        {
            // A blank or null string returns default(T) without touching the serializer.
            var result = default(T);
            if(string.IsNullOrWhiteSpace(str))
            {
                return result;
            }
            try
            {
                // The string is read directly as text, so no byte encoding step is involved.
                using(var stream = new StringReader(str))
                {
                    using(var reader = XmlReader.Create(stream))
                    {
                        // A new XmlSerializer for T is created on every call.
                        var serializer = new XmlSerializer(typeof(T));
                         result = (T)serializer.Deserialize(reader);
                    }
                }
            }
            catch(Exception ex)
            {
                // The message embeds the full XML text, and the original exception is kept as the
                // inner exception.
                var reason = string.Format("Fail to deserialize follow xml content by '{0}' \r\n'{1}'.",
                                           typeof(T).FullName,
                                           str);
                throw new LcException(typeof(XMLUtil).ToString(), reason, ex);
            }
            return result;
        }
    }
}
