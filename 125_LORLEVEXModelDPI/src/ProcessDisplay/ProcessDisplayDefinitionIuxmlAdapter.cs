/*
 * Saves a process display definition record as XML elements and loads it back. Numbers are written
 * as hex text and the custom text is written as is. Loading goes by element name, and inside each
 * ProcDisp element it expects a fixed child order. MaxSupportedVersion reports Version1 as the
 * highest record version this adapter handles.
 */
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;
using static LORLEVEX.Utilities.Math2;

namespace LORLEVEX.Model.DPI.ProcessDisplay
{
    /// <summary>
    /// A simple Import and Export adapter for the Definition Data.
    /// <para>Version 002 (89.02b): Use Hex instead of Decimal</para>
    /// </summary>
    internal class ProcessDisplayDefinitionIuxmlAdapter : IDefinitionIuxmlAdapter
    {
        #region Private Constant Methods

        /// <summary>
        /// These element names must match on save and load. Renaming one stops existing XML from
        /// loading that value, because the load switch skips names it does not know.
        /// </summary>
        private const string s_XmlScaleFactorLimits = "ScaleFactorLimits";
        private const string s_XmlProcessDisplays = "ProcessDisplays";
        private const string s_XmlProcDisp = "ProcDisp";
        private const string s_XmlDfltParInst = "DfltParInst";
        private const string s_XmlDfltSclFctr = "DfltSclFctr";
        private const string s_XmlDfltCustomText = "DfltCustomText";
        #endregion

        #region IDefinitionIuxmlAdapter Members

        public RecordInfo CreateEmptyData()
        {
            return new ProcessDisplayDefinitionData();
        }

        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDpiProcessDisplayClass)target).DefinitionData = (ProcessDisplayDefinitionData)databaseData;
        }

        public System.Version MaxSupportedVersion
        {
            [System.Diagnostics.DebuggerStepThrough]
            get
            {
                return DpiModuleData.Version1;
            }
        }

        /// <summary>
        /// Writes ScaleFactorLimits every time. The ProcessDisplays wrapper is written only when
        /// the list has items, so an empty list produces no element and loads back as an empty
        /// list.
        /// </summary>
        public void SaveData(RecordInfo databaseData, System.Xml.XmlWriter writer)
        {
            var definitionData = (ProcessDisplayDefinitionData)databaseData;

            writer.WriteElementString(s_XmlScaleFactorLimits, Math2.ToHexString(definitionData.ScaleFactorLimits));

            if (definitionData.ProcessDisplays.Count > 0)
            {
                writer.WriteStartElement(s_XmlProcessDisplays);
                foreach (ProcessDisplayItemDefinitionData procDisp in definitionData.ProcessDisplays)
                {
                    writer.WriteStartElement(s_XmlProcDisp);
                    writer.WriteElementString(s_XmlDfltParInst, Math2.ToHexString(procDisp.DefaultParameterInstanceNumber));
                    writer.WriteElementString(s_XmlDfltSclFctr, Math2.ToHexString(procDisp.DefaultScalingFactorValue));
                    writer.WriteElementString(s_XmlDfltCustomText, procDisp.DefaultCustomTextString);
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Walks the child elements and dispatches on reader.Name, ignoring unknown names. The
        /// scale factor limits are parsed from hex into a ushort, and the nested list goes to
        /// LoadProcDisplays.
        /// </summary>
        public RecordInfo LoadData(XmlReaderEx reader)
        {
            var definitionData = new ProcessDisplayDefinitionData();

            foreach (string nodeName in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    case s_XmlScaleFactorLimits:
                        {
                            definitionData.ScaleFactorLimits = Math2.ParseHexUShort(reader.ReadElementContentAsString());
                            break;
                        }
                    case s_XmlProcessDisplays:
                        {
                            LoadProcDisplays(reader, definitionData);
                            break;
                        }
                }
            }

            return definitionData;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Only ProcDisp children are read; other names are skipped. Inside each one,
        /// ReadToDescendant finds DfltParInst first. After each ReadElementContentAsString the
        /// reader stands on the next node, so the next name is checked directly, and any other
        /// order or a missing element throws. The instance is parsed as unsigned and the scaling
        /// factor as signed, matching how SaveData wrote them.
        /// </summary>
        private void LoadProcDisplays(XmlReaderEx reader, ProcessDisplayDefinitionData definitionData)
        {
            ushort defaultParameterInstance;
            short defaultScalingFactor;
            string defaultCustomText;

            foreach (string outerNodeName in reader.ChildNodes)
            {
                if (reader.Name == s_XmlProcDisp)
                {
                    if (!reader.ReadToDescendant(s_XmlDfltParInst))
                        throw new Exception("Parameter Instance not usable for Process Display from DB");
                    
                    defaultParameterInstance = Math2.ParseHexUShort(reader.ReadElementContentAsString());

                    if (reader.Name != s_XmlDfltSclFctr)
                        throw new Exception("Scale Factor not usable for Process Display from DB");
                    
                    defaultScalingFactor = ParseHexShort(reader.ReadElementContentAsString());

                    if (reader.Name != s_XmlDfltCustomText) 
                        throw new Exception("Custom Text not usable for Process Display from DB");
                    
                    defaultCustomText = reader.ReadElementContentAsString();

                    definitionData.ProcessDisplays.Add(new ProcessDisplayItemDefinitionData
                    {
                        DefaultParameterInstanceNumber = defaultParameterInstance,
                        DefaultScalingFactorValue = defaultScalingFactor,
                        DefaultCustomTextString = defaultCustomText
                    });
                }
            }
        }
        #endregion
    }
}
