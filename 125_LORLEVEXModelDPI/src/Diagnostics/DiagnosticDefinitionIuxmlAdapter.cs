/*
 * Converts diagnostic definition records to and from XML. SaveData writes one "Diagnostics"
 * element with a "DiagX" child per diagnostic, keyed by its number in hex. LoadData reads that
 * shape back into a new DiagnosticDefinitionData. For each diagnostic, the descriptor, optional
 * extended descriptor and min/max/default travel as attributes, and a non-identity scale travels
 * as a child "Scale" element of four hex values. Reading walks child nodes and attributes by name,
 * and anything not matched in a switch is ignored. CreateEmptyData and SetData let a caller obtain
 * a blank record and attach a filled one to a DpiDiagnosticsClass target.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using LORLEVEX.Model.Core;
using System.Xml.Schema;
using LORLEVEX.Model.DPI.Parameters;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.Diagnostics
{
    public class DiagnosticDefinitionIuxmlAdapter : IDefinitionIuxmlAdapter
    {
        /// <summary>
        /// Element and attribute names used by both the write and read paths. Renaming one makes
        /// files written with the old name unreadable by LoadData.
        /// </summary>
        private const string s_XmlDescriptor = "Desc";
        private const string s_XmlExtendedDescriptor = "ExtDesc";
        private const string s_XmlMinMaxDflt = "MinMaxDflt";
        private const string s_XmlScale = "Scale";
        private const string s_XmlDiagnostics = "Diagnostics";
        private const string s_XmlDiagX = "DiagX";
        private const string s_XmlNum = "Num";
        private const string s_XmlDiagType = "DiagType";
        private const string s_XmlNormalType = "Normal";
        private const string s_XmlBitType = "Bit";

        #region IDefinitionCacheAdapter Members

        public RecordInfo CreateEmptyData()
        {
            return new DiagnosticDefinitionData();
        }

        /// <summary>
        /// Both casts are direct, so a target that is not a DpiDiagnosticsClass, or a record of
        /// another type, throws InvalidCastException.
        /// </summary>
        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((DpiDiagnosticsClass)target).DefinitionData = (DiagnosticDefinitionData)databaseData;
        }

        #endregion
        #region IBaseIuxmlAdapter Members

        public Version MaxSupportedVersion
        {
            get { return DpiModuleData.Version1; }
        }

        public void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            // Because of "as", a record of another type becomes null here. The guard below then
            // writes nothing at all, not even an empty Diagnostics element.
            var diagnosticDefinitionData = databaseData as DiagnosticDefinitionData;
            if (diagnosticDefinitionData.IsNull()
                || diagnosticDefinitionData.Diagnostics.Count == 0)
            {
                return;
            }
            writer.WriteStartElement(s_XmlDiagnostics);
            foreach (KeyValuePair<ushort, DiagnosticDefinitionItemData> diagnostic in diagnosticDefinitionData.Diagnostics)
            {
                writer.WriteStartElement(s_XmlDiagX);
                // The key is written in hex, and ReadDiagnostic parses it back with
                // ParseHexUShort.
                writer.WriteAttributeString(s_XmlNum, diagnostic.Key.ToHexString());
                WriteDiagnosticInstance(diagnostic.Value, writer);
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }
        private void WriteDiagnosticInstance(DiagnosticDefinitionItemData diagnosticInstanceDefinitionData, XmlWriter writer)
        {
            // When DiagType is absent, the load side assumes Normal, and only the value Bit is
            // stored back into ItemType.
            if (!diagnosticInstanceDefinitionData.ItemType.IsNullOrEmpty())
            {
                writer.WriteAttributeString(s_XmlDiagType, diagnosticInstanceDefinitionData.ItemType);
            }
            // Attributes must be written before WriteDiagnosticInstanceScale starts child content,
            // because XmlWriter throws InvalidOperationException on attributes written after
            // element content.
            WriteDiagnosticInstanceAttributes(diagnosticInstanceDefinitionData, writer);
            WriteDiagnosticInstanceScale(diagnosticInstanceDefinitionData, writer);
        }
        private void WriteDiagnosticInstanceScale(DiagnosticDefinitionItemData diagnosticInstanceDefinitionData, XmlWriter writer)
        {
            // Scale is written only when it differs from the identity 1,1,1,0. For example,
            // Multiplier 10 with the rest at identity still writes all four values, in the order
            // Base, Multiplier, Divisor, Offset that ParseDiagnosticInstanceScale reads as indices
            // 0 to 3.
            if (diagnosticInstanceDefinitionData.Base != 1
                || diagnosticInstanceDefinitionData.Multiplier != 1
                || diagnosticInstanceDefinitionData.Divisor != 1
                || diagnosticInstanceDefinitionData.Offset != 0)
            {
                writer.WriteElementString(s_XmlScale,
                                          new List<int>()
                                              {
                                                  diagnosticInstanceDefinitionData.Base,
                                                  diagnosticInstanceDefinitionData.Multiplier,
                                                  diagnosticInstanceDefinitionData.Divisor,
                                                  diagnosticInstanceDefinitionData.Offset
                                              }.ToHexList());
            }
        }
        private void WriteDiagnosticInstanceAttributes(DiagnosticDefinitionItemData diagnosticInstanceDefinitionData, XmlWriter writer)
        {
            // Desc is written even when it is zero, while ExtDesc below is omitted when zero.
            writer.WriteAttributeString(s_XmlDescriptor, ((uint)(diagnosticInstanceDefinitionData.DpiDiagnosticDescriptor)).ToHexString());
            uint extDesc = (uint)diagnosticInstanceDefinitionData.DpiDiagnosticExtendedDescriptor;
            if (extDesc != 0)
            {
                writer.WriteAttributeString(s_XmlExtendedDescriptor, extDesc.ToHexString());
            }
            // The three values go in the order Minimum, Maximum, Default, and the reader rejects
            // any count other than three.
            writer.WriteAttributeString(s_XmlMinMaxDflt,
                                          new uint[]
                                              {
                                                  diagnosticInstanceDefinitionData.Minimum, 
                                                  diagnosticInstanceDefinitionData.Maximum, 
                                                  diagnosticInstanceDefinitionData.Default
                                              }.ToHexList());
        }

        /// <summary>
        /// Reads the contents of an XML element with a DiagnosticDefinitionData format
        /// </summary>
        /// <param name="reader">The XML reader instance whose current element is the element to read.</param>
        public RecordInfo LoadData(XmlReaderEx reader)
        {
            var data = new DiagnosticDefinitionData();

            // Only a child named Diagnostics is decoded, and other children fall through the
            // switch unread.
            foreach (string elName in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    case s_XmlDiagnostics: data.Diagnostics.AddRange(ReadDiagnostics(reader)); break;
                }
            }
            return data;
        }

        private IDictionary<ushort, DiagnosticDefinitionItemData> ReadDiagnostics(XmlReaderEx reader)
        {
            IDictionary<ushort, DiagnosticDefinitionItemData> decodedData = new Dictionary<ushort, DiagnosticDefinitionItemData>();
            foreach (string elName in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    // ICollection.Add on a Dictionary throws ArgumentException on a duplicate key,
                    // so two DiagX elements with the same Num fail the whole load.
                    case s_XmlDiagX : decodedData.Add(ReadDiagnostic(reader)); break;
                }
            }
            return decodedData;
        }

        private KeyValuePair<ushort, DiagnosticDefinitionItemData> ReadDiagnostic(XmlReaderEx reader)
        {
            // A DiagX without Num aborts the load with an exception instead of skipping the entry.
            if (!reader.MoveToAttribute(s_XmlNum))
            {
                throw new Exception("No Number defined for parameter in DB file");
            }
            ushort paramNum = reader.Value.ParseHexUShort();
            string type = s_XmlNormalType;
            if (reader.MoveToAttribute(s_XmlDiagType))
            {
                type = reader.Value;
            }
            // MoveToElement returns the reader from the attribute to the element, because
            // ReadSubtree throws unless the reader is positioned on an element.
            reader.MoveToElement();
            // The subtree reader is scoped to this DiagX element, so parsing its attributes and
            // Scale child cannot run past its end tag.
            var subReader = new XmlReaderEx(reader.ReadSubtree());
            var scale = ReadDiagnosticInstance(subReader);
            if (type == s_XmlBitType)
            {
                scale.ItemType = type;
            }
            return new KeyValuePair<ushort, DiagnosticDefinitionItemData>(paramNum, scale);
        }

        private DiagnosticDefinitionItemData ReadDiagnosticInstance(XmlReaderEx subReader)
        {
            var diagnosticInstance = new DiagnosticDefinitionItemData();
            ParseDiagnosticInstanceAttributes(diagnosticInstance, subReader);
            ParseDiagnosticInstanceChildren(diagnosticInstance, subReader);
            return diagnosticInstance;
        }
        private void ParseDiagnosticInstanceChildren(DiagnosticDefinitionItemData diagnosticInstance, XmlReaderEx subReader)
        {
            foreach (string attrName in subReader.ChildNodes)
            {
                switch (subReader.Name)
                {
                    case s_XmlScale: ParseDiagnosticInstanceScale(diagnosticInstance, subReader); break;
                }
            }
        }
        private void ParseDiagnosticInstanceScale(DiagnosticDefinitionItemData diagnosticInstance, XmlReaderEx subReader)
        {
            // Scale text must hold exactly four hex integers. They are then narrowed to ushort for
            // Base, Multiplier and Divisor, and to short for Offset.
            var parts = subReader.ReadElementContentAsString().ParseHexListInt();
            if (parts.Count != 4)
            {
                throw new Exception("Incorrect # of scale numbers in DB: " + parts.Count);
            }
            diagnosticInstance.Base = (ushort)parts[0];
            diagnosticInstance.Multiplier = (ushort)parts[1];
            diagnosticInstance.Divisor = (ushort)parts[2];
            diagnosticInstance.Offset = (short)parts[3];
        }
        private void ParseDiagnosticInstanceAttributes(DiagnosticDefinitionItemData diagnosticInstance, XmlReaderEx subReader)
        {
            // The subtree root still carries Num and DiagType; those attributes fall through the
            // switch here because ReadDiagnostic already consumed them.
            foreach (string attrName in subReader.Attributes)
            {
                switch (subReader.Name)
                {
                    case s_XmlDescriptor: diagnosticInstance.DpiDiagnosticDescriptor = (DpiDiagnosticDescriptor)subReader.Value.ParseHexUInt(); break;
                    case s_XmlExtendedDescriptor: diagnosticInstance.DpiDiagnosticExtendedDescriptor = (DpiDiagnosticExtendedDescriptor)subReader.Value.ParseHexUInt(); break;
                    case s_XmlMinMaxDflt: ParseDiagnosticInstanceMinMaxDefault(diagnosticInstance, subReader); break;
                }
            }
        }
        private void ParseDiagnosticInstanceMinMaxDefault(DiagnosticDefinitionItemData diagnosticInstance, XmlReaderEx subReader)
        {
            // Exactly three values are required, matching the three written by
            // WriteDiagnosticInstanceAttributes.
            var parts = subReader.Value.ParseHexListUInt();
            if (parts.Count != 3)
            {
                throw new Exception("Incorrect # of Diagnostic Min/Max/Default in DB: " + parts.Count);
            }
            diagnosticInstance.Minimum = parts[0];
            diagnosticInstance.Maximum = parts[1];
            diagnosticInstance.Default = parts[2];
        }

        #endregion
    }
}
