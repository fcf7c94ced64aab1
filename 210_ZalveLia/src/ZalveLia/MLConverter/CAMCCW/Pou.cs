using System; using System.Collections.Generic;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;
#pragma warning disable 1591

/// <summary>
/// This file is simply a copy of existing ccw schema; it can never change.
/// This file implements the serialization targeted classes, not the domain ones.
/// plus some tweaks for handling content (wrapped into CDATA nodes as expected by CCW, otherwise content is completely messed up...) and other things (file version (unrelated to file version), is1499).
///  ! This file has been added manually !
/// </summary>

namespace ZalveLia.MLConverter.CAMCCW {
    using System.Xml.Serialization;
    using ZalveLia.MLConverter.Mapping;
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace="", IsNullable=false)]
    public class Pou {
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("PouBody")]
        public NodeType PouBody;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string Program;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FunctionBlock", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PouFunctionBlock[] FunctionBlock;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Function", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PouFunction[] Function;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        [System.Xml.Serialization.XmlArrayItemAttribute("Variable", typeof(Variable), Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
        public Variable[] LocalVars;
        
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
        public string Comment;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string SingleTextLine;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Language;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string CustomFbd;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string Localization;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string GroupName;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool GenDebugInfo;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GenDebugInfoSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool UseResPassword;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool UseResPasswordSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool GenerateSymbMon;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool GenerateSymbMonSpecified;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool Is1499;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool Is1499Specified;

        public Pou()
        {
            this.FileVersion = Singleton<XOptions>.Instance.FileVersion;
        }

        /// <summary>
        /// Added manually to check it nested content may be ignored.
        /// </summary>
        public bool IsPouBodyEmpty()
        {
            return (this.PouBody == null
                || null == this.PouBody.Content
                || !(new CondensedPouBody(this.PouBody.Content).CompareTo(PouBodyEmpty.EmptyPouBody) > 0));
        }
        
        /// <summary>
        /// Deserializes an instance from the specified XML file.
        /// </summary>
        /// <param name="path">The file to read the serialized instance from.</param>
        /// <returns>A Pou instance.</returns>
        /// <remarks>Can throw IOException.</remarks>
        public static Pou Load(string path)
        {
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Pou));
            using (System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read))
            {
                return ((Pou)(serializer.Deserialize(fs)));
            }
        }
        
        /// <summary>
        /// Serializes current instance to the specified XML file.
        /// </summary>
        /// <param name="value">The POU instance to serialize.</param>
        /// <param name="path">The file to write the serialized instance to.</param>
        /// <remarks>Can throw IOException.</remarks>
        public static void Save(Pou value, string path)
        {
            using (System.IO.FileStream fs = new System.IO.FileStream(path, System.IO.FileMode.Create))
            {
                System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(Pou));
                serializer.Serialize(fs, value);
            }
        }

        /// <summary>
        /// In case a .AcfMlge file does not already exist, generate a valid one for the POU; it is empty, but that's enough for CCW not to fail to read the file.  
        /// </summary>
        /// <param name="value">POU to generate file for</param>
        /// <param name="path">Absolute path of POU file to be generated</param>
        public static void SaveAcfMlge(Pou value, string path)
        {
            const string acfMlge = ".AcfMlge";
            const string xmlContentAnnexServiceId = "bf5b1617-9a63-419f-92d5-bbb889f64d19";
            
            var mlgeFile = new System.Xml.XmlTextWriter(path, System.Text.Encoding.UTF8);
            mlgeFile.Formatting = System.Xml.Formatting.Indented; // mimic serialized MLGE file
            mlgeFile.WriteStartDocument();
            
            // Needed to edit and save an empty [tag/]; low-level implementation (as the file is generated beside the POU)
            mlgeFile.WriteStartElement("Root"); 
            mlgeFile.WriteStartElement("ElementDatas");
            mlgeFile.WriteEndElement();

            mlgeFile.WriteStartElement("AnnexedDatas");
            mlgeFile.WriteStartElement("AnnexedData");
            mlgeFile.WriteAttributeString("ServiceID", xmlContentAnnexServiceId);
            mlgeFile.WriteStartElement("FileContent");
            mlgeFile.WriteAttributeString("Name", value.Name + acfMlge);
            mlgeFile.WriteAttributeString("Extension", acfMlge);
            mlgeFile.WriteAttributeString("IsXml", "true");
            //Content (Here: Simply specified with directly desired subnodes without content extraction tool).
            mlgeFile.WriteStartElement("Root");
            mlgeFile.WriteAttributeString("Version", "6");
            mlgeFile.WriteEndElement();
            //End - Content.
            mlgeFile.WriteEndElement();
            mlgeFile.WriteEndElement();
            mlgeFile.WriteEndElement();
            mlgeFile.WriteEndElement();

            mlgeFile.WriteEndDocument();
            //Write XML file (flush and close).
            mlgeFile.Flush();
            mlgeFile.Close();
        }
    }
}
