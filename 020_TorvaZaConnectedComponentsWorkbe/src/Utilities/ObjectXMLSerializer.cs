using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.Linq;

namespace TorvaZa.ConnectedComponentsWorkbench.Utilities
{
    /// <summary>
    /// Serializes an object to and from XML. Generates correct serializers that
    /// can handle polymorphic objects.
    /// </summary>
    public static class ObjectXMLSerializer<T> where T:class
    {
        /// <summary>
        /// Serializers are cached per type and root name because XmlSerializer with a root
        /// attribute generates a new assembly every time; the dictionary has no locking.
        /// </summary>
        private static Dictionary<string, XmlSerializer> Serializers = new Dictionary<string, XmlSerializer>();

        /// <summary>
        /// Takes xml from the given element, and returns an object with all of its value properly propagated
        /// </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static T LoadFromXElement(XElement element)
        {
            T retObject = null;
            Type type = typeof(T);

            XmlRootAttribute attr = new XmlRootAttribute();
            // The root name comes from the element, so the same T can be read from differently
            // named elements.
            attr.ElementName = element.Name.LocalName;
            if (element.Name.Namespace != XNamespace.None)
            {
                attr.Namespace = element.Name.NamespaceName;
            }
            attr.IsNullable = true;
            string serializerKey = type.AssemblyQualifiedName + "|" + element.Name.ToString();
            XmlSerializer serializer = null;
            if (!Serializers.ContainsKey(serializerKey))
            {
                serializer = new XmlSerializer(type, attr);
                Serializers[serializerKey] = serializer;
            }
            else
            {
                serializer = Serializers[serializerKey];
            }
            
            using (XmlReader reader = element.CreateReader())
            {
                // The result is null if the deserialized object is not a T.
                retObject = serializer.Deserialize(reader) as T;
            }
            return retObject;
        }
    }
}
