/*
 * Looks up a node in the device-tree XML layout held in a localized resource by CIP code, and
 * returns either the node's category GUID or its display text. Each public call parses the
 * resource again and passes the root to a private recursive search. Both searches walk the tree
 * depth-first in document order and test each Element child through one shared attribute matcher.
 * They descend into a child's children only when that child itself yields nothing, so the first
 * match found wins.
 */
using TORLELIX.Vsx.Globalization;
using System;
using System.Linq;
using System.Xml.Linq;

namespace TORLELIX.Utility
{
    public class DeviceTreeUtil
    {
        /// <summary>
        /// These are the node element and the attributes read from it; the objects attribute holds
        /// pipe-separated tokens that are compared against a CIP code.
        /// </summary>
        private const string NodeElement = "Element";
        private const string AttributeCategory = "categoryID";
        private const string AttributeText = "text";
        private const string AttributeObjects = "objects";

        public static Guid GetDeviceTreeNodeGuidByCipCode(string cipCode)
        {
            string devicInfo = ControllerStatusRes.deviceInfoLayout;
            XElement xroot = XElement.Parse(devicInfo);

            return GetDeviceTreeNodeGuidByCipCode(cipCode, xroot);
        }

        public static string GetDeviceTreeNodeTextByCipCode(string cipCode)
        {
            string devicInfo = ControllerStatusRes.deviceInfoLayout;
            XElement xroot = XElement.Parse(devicInfo);

            return GetDeviceTreeNodeTextByCipCode(cipCode, xroot);
        }

        /// <summary>
        /// Returns Guid.Empty when nothing in the subtree matches; the element passed in is never
        /// tested itself, only its Element descendants.
        /// </summary>
        private static Guid GetDeviceTreeNodeGuidByCipCode(string cipCode, XElement xelem)
        {
            Guid guid = Guid.Empty;
            string guidString = string.Empty;

            foreach (var element in xelem.Elements(NodeElement))
            {
                guidString = GetElementAttributeByCipCode(cipCode, AttributeCategory, element);

                if (!string.IsNullOrWhiteSpace(guidString))
                {
                    // A categoryID value that is not in GUID format makes this constructor throw a
                    // FormatException.
                    return new Guid(guidString);
                }
                else if(element.HasElements)
                {
                    // Reached when this node did not match or its attribute is blank; an empty
                    // result lets the loop go on to the next sibling.
                    guid = GetDeviceTreeNodeGuidByCipCode(cipCode, element);

                    if (guid != Guid.Empty)
                    {
                        return guid;
                    }
                }
            }

            return guid;
        }

        private static string GetDeviceTreeNodeTextByCipCode(string cipCode, XElement xelem)
        {
            string text = string.Empty;

            foreach (var element in xelem.Elements(NodeElement))
            {
                text = GetElementAttributeByCipCode(cipCode, AttributeText, element);

                if (!string.IsNullOrWhiteSpace(text))
                {
                    // A match is prefixed with its parent's non-blank text, so parent text
                    // "Safety" and node text "Input" give "Safety Input"; for a top-level node the
                    // parent is the parsed root.
                    if (element.Parent != null && 
                        element.Parent.Attribute(AttributeText) != null && 
                        !string.IsNullOrWhiteSpace(element.Parent.Attribute(AttributeText).Value))
                    {
                        text = element.Parent.Attribute(AttributeText).Value + " " + text;
                    }

                    return text;
                }
                else if (element.HasElements)
                {
                    text = GetDeviceTreeNodeTextByCipCode(cipCode, element);

                    if (!string.IsNullOrEmpty(text))
                    {
                        return text;
                    }
                }
            }

            return text;
        }

        /// <summary>
        /// Returns the named attribute's value when any pipe-separated token of objects occurs
        /// anywhere inside cipCode, otherwise an empty string. Matching is by substring, so tokens
        /// "0x01|0x0E" match the code "0x0E24" through the second token. If a token matches on a
        /// node that lacks the attribute, the scan goes on, but no later token can succeed either,
        /// so the result is empty.
        /// </summary>
        private static string GetElementAttributeByCipCode(string cipCode, string attributeName, XElement elem)
        {
            XAttribute attrObject = elem.Attribute(AttributeObjects);

            if (attrObject != null && !string.IsNullOrWhiteSpace(attrObject.Value))
            {
                string[] objects = attrObject.Value.ToString().Split('|');

                foreach (var obj in objects)
                {
                    if (cipCode.Contains(obj) && elem.Attribute(attributeName) != null)
                    {
                        return elem.Attribute(attributeName).Value;
                    }
                }
            }

            return string.Empty;
        }
    }
}
