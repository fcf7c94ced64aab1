using System;
using System.Xml.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.Utilities
{
    /// <summary>
    /// This is a wrapper class for XElement class with useful extension methods
    /// </summary>
    public static class XElementWrapperExtension
    {
        #region Methods
        /// <summary>
        /// This is method to retrieve the value for the given XAttribute of an XElement
        /// in case if the Attribte object is null or empty it returns the default value
        /// </summary>
        /// <param name="el">XElement object of type XElement goes as an input</param>
        /// <param name="attrName">name of the attribute that is being supplied</param>
        /// <param name="defaultValue">Default value for the requested attribute</param>
        /// <returns>String vlaue corresponding with the attribute for the element</returns>
        public static string AttributeOrDefault(this XElement el, string attrName, string defaultValue)
        {
            string value = defaultValue;
            if (el != null)
            {
                XAttribute attr = el.Attribute(attrName);
                // An empty attribute counts as missing and gives the default.
                if (attr != null && attr.Value != string.Empty)
                {
                    value = attr.Value;
                }
            }

            return value;
        }

        /// <summary>
        /// This is method to retrieve the value for the given XAttribute of an XElement.
        /// in case if the Attribte object is null or empty it returns the default value
        /// </summary>
        /// <param name="el">XElement object of type XElement will be shipped as an input</param>
        /// <param name="attrName">name of the attribute that is being supplied</param>
        /// <param name="defaultValue">Default value for the requested attribute</param>
        public static Int32 GetAttributeValue(this XElement el, string attrName, string defaultValue)
        {
            // The default string goes through the same parse, and text that is not an integer
            // gives 0.
            return Utility.ParseAsInt32(AttributeOrDefault(el, attrName, defaultValue), 0, false);
        }

        /// <summary>
        /// This is method to check if the given XAttribute containing the passed value
        /// as per the passed XElement object 
        /// </summary>
        /// <param name="el">XElement object of type XElement goes as an input</param>
        /// <param name="attrName">name of the attribute that is being supplied</param>
        /// <param name="testValue">value that needs to be checked against the requested attribute</param>
        public static bool AttributeEquals(this XElement el, string attrName, string testValue)
        {
            bool ret = false;
            if (el != null)
            {
                XAttribute attr = el.Attribute(attrName);
                if (attr != null)
                {
                    // Ordinal, case-sensitive comparison; a missing attribute is never equal, even
                    // to null.
                    ret = Object.Equals(attr.Value, testValue);
                }
            }

            return ret;
        }

        /// <summary>
        /// This is method to check if the given XAttribute containing the passed value
        /// as per the passed XElement object 
        /// </summary>
        /// <param name="el">XElement object of type XElement goes as an input</param>
        /// <param name="attrName">name of the attribute that is being supplied</param>
        /// <param name="testValue">value that needs to be checked against the requested attribute</param>
        public static bool AttributeEquals(this XElement el, string attrName, int testValue)
        {
            bool ret = false;
            if (el != null)
            {
                XAttribute attr = el.Attribute(attrName);
                if (attr != null)
                {
                    // The fallback is chosen so that it can never equal testValue; unparsable text
                    // is not equal, and 0 would otherwise match a failed parse.
                    int defaultValue = (testValue != 0 ? 0 : -1);
                    ret = (Utility.ParseAsInt32(attr.Value, defaultValue, false) == testValue);
                }
            }
            return ret;
        }
        #endregion
    }
}
