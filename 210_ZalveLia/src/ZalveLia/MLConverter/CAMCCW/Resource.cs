namespace ZalveLia.MLConverter.CAMCCW {
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Resource {
        
        #region Fields
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ExportedGroups;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string ImportedGroups;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Groups;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Properties",Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ResourceProperties[] Properties;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Pous",Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ResourcePous[] Pous;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("NetworkParameterValue", typeof(ResourceNetworkParameterValuesNetworkParameterValue), Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public ResourceNetworkParameterValuesNetworkParameterValue[] NetworkParameterValues;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Variable", typeof(Variable), Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public Variable[] GlobalVars;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("IODeviceCplx", typeof(ResourceDevicesIODeviceCplx), Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public ResourceDevicesIODeviceCplx[] Devices;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string FileVersion;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Name;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute(DataType="integer")]
        public string ResourceNb;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ElementGuid;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Address;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Comment;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SingleTextLine;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool GenDebugInfo;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GenDebugInfoSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Password;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string ReadOnly;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool UsePrjPassword;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UsePrjPasswordSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Code;
        #endregion
        
        #region Constructors
        public Resource() {
            this.FileVersion = ZalveLia.Acf.Core.Rights.Singleton<XOptions>.Instance.FileVersion;
            this.XPous = new System.Collections.Generic.List<Pou>();
        }
        #endregion

        #region Properties
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public System.Collections.Generic.IList<Pou> XPous { get; private set; }
        #endregion

        #region Methods
        public static Resource Load(string path) {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(path);
            System.Xml.XmlNode ndDevice = doc.GetElementsByTagName("Device")[0];
            if (ndDevice != null) {
                System.Xml.XmlElement elIODeviceCplx = CopyElementToName((System.Xml.XmlElement)ndDevice, "IODeviceCplx");
                System.Xml.XmlNode parent = ndDevice.ParentNode;
                if (parent != null) parent.ReplaceChild(elIODeviceCplx, ndDevice);
            }
            doc.Save(path);
            Resource result;
            using (System.IO.FileStream fileStream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read)) {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Resource));
                result = (Resource)serializer.Deserialize(fileStream);
            }
            foreach (ResourcePous oResourcePous in result.Pous ?? new ResourcePous[0]) {
                if (oResourcePous.Program != null) {
                    foreach (ResourcePousProgram oResourcePou in oResourcePous.Program) {
                        if (oResourcePou != null) {
                            string dir = System.IO.Path.GetDirectoryName(path);
                            if (dir != string.Empty)
                                result.XPous.Add(Pou.Load(System.IO.Path.Combine(dir, System.IO.Path.ChangeExtension(oResourcePou.Name, ZalveLia.Acf.Core.Rights.Singleton<XOptions>.Instance.FileDefaultExtension))));
                            else
                                throw new System.InvalidOperationException("Cannot obtain directory name of path: " + path);
                        }
                    }
                }
                if (oResourcePous.FunctionBlock != null) {
                    foreach (ResourcePousFunctionBlock oResourcePou in oResourcePous.FunctionBlock) {
                        if (oResourcePou != null) {
                            string dir = System.IO.Path.GetDirectoryName(path);
                            if (dir != string.Empty)
                                result.XPous.Add(Pou.Load(System.IO.Path.Combine(dir, System.IO.Path.ChangeExtension(oResourcePou.Name, ZalveLia.Acf.Core.Rights.Singleton<XOptions>.Instance.FileDefaultExtension))));
                            else
                                throw new System.InvalidOperationException("Cannot obtain directory name of path: " + path);
                        }
                    }
                }
            }
            return result;
        }

        public static void Save(Resource value, string path) {
            System.Xml.XmlElement elIODeviceCplx;
            using (System.IO.FileStream fileStream = new System.IO.FileStream(path, System.IO.FileMode.Create)) {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Resource));
                serializer.Serialize(fileStream, value);
            }
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(path);
            elIODeviceCplx = (System.Xml.XmlElement)doc.GetElementsByTagName("IODeviceCplx")[0];
            if (elIODeviceCplx != null) {
                System.Xml.XmlElement elDevice = CopyElementToName(elIODeviceCplx, "Device");
                System.Xml.XmlNode parent = elIODeviceCplx.ParentNode;
                if (parent != null) parent.ReplaceChild(elDevice, elIODeviceCplx);
            }
            doc.Save(path);
            foreach (Pou pou in value.XPous) {
                string dir = System.IO.Path.GetDirectoryName(path);
                if (dir != string.Empty) {
                    string filePath = System.IO.Path.Combine(dir, System.IO.Path.ChangeExtension(pou.Name, ZalveLia.Acf.Core.Rights.Singleton<XOptions>.Instance.FileDefaultExtension));
                    Pou.Save(pou, filePath);
                    string annexFilePath = System.IO.Path.Combine(dir, System.IO.Path.ChangeExtension(pou.Name, "annex"));
                    Pou.SaveAcfMlge(pou, annexFilePath);
                } else
                    throw new System.InvalidOperationException("Cannot obtain directory name of path: " + path);
            }
        }

        private static System.Xml.XmlElement CopyElementToName(System.Xml.XmlElement element, string tagName) {
            if (element.OwnerDocument == null)
                throw new System.InvalidOperationException("Missing OwnerDocument in XML element.");
            System.Xml.XmlElement ndElementNew = element.OwnerDocument.CreateElement(tagName);
            for (int i = 0; i < element.Attributes.Count; i++) {
                ndElementNew.SetAttributeNode((System.Xml.XmlAttribute)element.Attributes[i].CloneNode(true));
            }
            for (int i = 0; i < element.ChildNodes.Count; i++) {
                ndElementNew.AppendChild(element.ChildNodes[i].CloneNode(true));
            }
            return ndElementNew;
        }
        #endregion
    }
}
