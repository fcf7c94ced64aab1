/*
 * Saves and loads the live process display record as XML. SaveData writes a ProcessDisplays
 * element holding one ProcDisp per item, with the parameter instance and scaling factor as hex
 * text followed by the custom text. LoadData looks for that element and rebuilds the items in
 * document order. The loader needs ParInst, SclFctr and CustomText to be the first three children
 * of each ProcDisp, in that order, and throws on any other layout.
 */
using System;
using System.Xml;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.ProcessDisplay
{
    public class ProcessDisplayLiveIuxmlAdapter : IBaseIuxmlAdapter
    {
        private const string s_XmlProcessDisplays = "ProcessDisplays";
        private const string s_XmlProcDisp = "ProcDisp";
        private const string s_XmlParInst = "ParInst";
        private const string s_XmlSclFctr = "SclFctr";
        private const string s_XmlCustomText = "CustomText";
        public Version MaxSupportedVersion { get { return DpiModuleData.Version1; } }
        public void SaveData(Core.RecordInfo databaseData, System.Xml.XmlWriter writer)
        {
            // The cast throws if the record is not live process display data.
            var tDB = (ProcessDisplayLiveData)databaseData;
            //ProcessDisplay
            if (tDB.ProcessDisplays.Count > 0)
            {
                // Nothing is written for an empty list; loading that back yields an empty record,
                // because no ProcessDisplays element is found.
                writer.WriteStartElement(s_XmlProcessDisplays);
                foreach (var process in tDB.ProcessDisplays)
                {
                    writer.WriteStartElement(s_XmlProcDisp);
                    // Hex text pairs with ParseHexUShort and ParseHexShort in the loader.
                    writer.WriteElementString(s_XmlParInst, process.ParameterInstanceNumber.ToHexString());
                    writer.WriteElementString(s_XmlSclFctr, process.ScalingFactorValue.ToHexString());
                    // Characters not allowed in XML are blanked out, so text loaded back can
                    // differ from the text that was saved.
                    writer.WriteElementString(s_XmlCustomText, process.CustomTextString.BlankOutInvalidXmlChars());
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        public Core.RecordInfo LoadData(XmlReaderEx reader)
        {
            var data = new ProcessDisplayLiveData();

            // The current child is read through reader, not through the loop variable.
            foreach (var item in reader.ChildNodes)
            {
                var name = reader.Name;
                if (name == s_XmlProcessDisplays)
                {
                    LoadProcDisplays(reader, data);
                    continue;
                }
            }

            return data;
        }        

        /// <summary>
        /// Adds one live item for each ProcDisp child, in the order they appear.
        /// </summary>
        private void LoadProcDisplays(XmlReaderEx reader, ProcessDisplayLiveData data)
        {
            ushort parNum;
            short scaleFactor;
            string text;
            foreach (var child in reader.ChildNodes)
            {
                // Children other than ProcDisp are skipped.
                if (reader.Name != s_XmlProcDisp) { continue; }
                // Moves into the ProcDisp and requires a ParInst element below it.
                if (!reader.ReadToDescendant(s_XmlParInst)) { throw new Exception("Parameter Instance not usable for Process Display from DB"); }
                parNum = (ushort)Math2.ParseHexUShort(reader.ReadElementContentAsString());
                // ReadElementContentAsString has already moved past ParInst, so the reader must
                // now be on SclFctr; any other order throws.
                if (reader.Name != s_XmlSclFctr) { throw new Exception("Scale Factor not usable for Process Display from DB"); }
                scaleFactor = Math2.ParseHexShort(reader.ReadElementContentAsString());
                if (reader.Name != s_XmlCustomText) { throw new Exception("Custom Text not usable for Process Display from DB"); }
                // The text is stored as read, with no trimming.
                text = reader.ReadElementContentAsString();
                data.ProcessDisplays.Add(new ProcessDisplayItemLiveData() { ParameterInstanceNumber = parNum, ScalingFactorValue = scaleFactor, CustomTextString = text });
            }
        }
    }
}
