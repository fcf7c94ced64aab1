using System;
using System.IO;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;

#pragma warning disable 1591

/// <summary>
/// This file is simply a copy of existing ccw schema; it can never change.
/// This file implements the serialization targeted classes, not the domain ones.
/// plus some tweaks for handling content (wrapped into CDATA nodes as expected by CCW, otherwise content is completely messed up...) and other things (file version (unrelated to file version), is1499).
/// ! This file has been added manually !
/// </summary>

namespace ZalveLia.MLConverter.CAMCCW {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Configuration {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Connection", typeof(ConfigurationConnectionsConnection), Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public ConfigurationConnectionsConnection[] Connections;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Resource", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ConfigurationResource[] Resource;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FileVersion;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ElementGuid;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string onlineBehavior;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string TargetName;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Comment;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SingleTextLine;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Password;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsEnhanced;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsEnhancedSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsEnhancedTarget;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsEnhancedTargetSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool IsGaltabex;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool IsGaltabexSpecified;

        public Configuration()
        {
            this.FileVersion = Singleton<XOptions>.Instance.FileVersion;
            this.XResources = new System.Collections.Generic.List<Resource>();
        }

        /// <summary>
        /// Additionnal resources that are not in connection with the configuration file (*.XConfig)
        /// These Resource are the one found in child directory of configuration file, named after the resources themselves (*.XResource)
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public System.Collections.Generic.IList<Resource> XResources { get; private set; }

        /// <summary>
        /// Deserializes an instance from the specified XML file.
        /// </summary>
        /// <param name="path">The file to load the serialized object from.</param>
        /// <returns>A Configuration instance.</returns>
        /// <remarks>Can throw IOException.</remarks>
        public static Configuration Load(string path)
        {
            Configuration configuration;
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Configuration));
            using (System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                configuration = (Configuration)serializer.Deserialize(fs);
            }

            foreach (ConfigurationResource res in configuration.Resource ?? new ConfigurationResource[0])
            {
                string pathOfOtherXmlFile = System.IO.Path.GetDirectoryName(path);
                if (pathOfOtherXmlFile is null)
                {
                    throw new InvalidOperationException("Cannot obtain directory name of path: " + path);
                }
                Resource resource = CAMCCW.Resource.Load(System.IO.Path.Combine(pathOfOtherXmlFile, res.Name, System.IO.Path.ChangeExtension(res.Name, Singleton<XOptions>.Instance.FileDefaultExtension)));
                configuration.XResources.Add(resource);
            }

            return configuration;
        }
        
        /// <summary>
        /// Serializes current instance to the specified XML file.
        /// </summary>
        /// <param name="value">The Configuration instance to serialize.</param>
        /// <param name="path">The file to write the serialized object to.</param>
        /// <remarks>Can throw IOException.</remarks>
        public static void Save(Configuration value, string path)
        {
            using (System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Create))
            {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Configuration));
                serializer.Serialize(fs, value);
            }

            // Save each additional resource
            foreach (Resource resource in value.XResources)
            {
                string pathOfDirectoryCommonToAllXmlFiles = System.IO.Path.GetDirectoryName(path);
                if (pathOfDirectoryCommonToAllXmlFiles is null)
                {
                    throw new InvalidOperationException("Cannot obtain directory name of path: " + path);
                }
                string resourceSubDirectory = System.IO.Path.Combine(pathOfDirectoryCommonToAllXmlFiles, resource.Name);
                if (!Directory.Exists(resourceSubDirectory))
                {
                    Directory.CreateDirectory(resourceSubDirectory);
                }
                string resourceFilename = System.IO.Path.Combine(resourceSubDirectory, System.IO.Path.ChangeExtension(resource.Name, Singleton<XOptions>.Instance.FileDefaultExtension));
                CAMCCW.Resource.Save(resource, resourceFilename);
            }
        }
    }
}
