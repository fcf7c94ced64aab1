/*
 * Converts peripheral-port language records, which are the display texts for the access-level and
 * user-set selections, to and from IUXML. SaveData writes each string list as Selection/ChoiceText
 * elements. LoadData reads those same elements back into a new PeripheralPortsLanguageData.
 */
using System.Collections.Generic;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;
using System.Xml;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    /// <summary>
    /// Holds no state, so one instance can serve any record.
    /// </summary>
    public class PeripheralPortsLanguageIuxmlAdapter : IDefinitionIuxmlAdapter
    {
        #region public members

        #region interface IDefinitionIuxmlAdapter

        public RecordInfo CreateEmptyData()
        {
            return new PeripheralPortsLanguageData();
        }

        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDpiPeripheralPortsClass)target).SetLanguageData((PeripheralPortsLanguageData)databaseData);
        }

        #endregion

        #region interface IBASEIuxmlAdapter

        /// <summary>
        /// Version 1.1 matches the level the language DPI adapter upgrades records to.
        /// </summary>
        public System.Version MaxSupportedVersion
        {
            get { return DpiModuleData.Version1_1; }
        }

        /// <summary>
        /// An empty list writes nothing, so a record with no selection texts produces no child
        /// elements at all.
        /// </summary>
        public void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            PeripheralPortsLanguageData data = (PeripheralPortsLanguageData)databaseData;

            //AccessLevelSelections
            if (data.AccessLevelSelections.Count > 0)
            {
                writer.WriteStartElement(s_XmlAccessLevelSelections);
                foreach (var item in data.AccessLevelSelections)
                    SaveSelection(writer, item);
                writer.WriteEndElement();
            }


            //UserSetSelections
            if (data.UserSetSelections.Count > 0)
            {
                writer.WriteStartElement(s_XmlUserSetSelections);
                foreach (var item in data.UserSetSelections)
                    SaveSelection(writer, item);
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Writes each text in its own Selection wrapper, in list order, and that order is kept on
        /// load.
        /// </summary>
        private void SaveSelection(XmlWriter writer, string item)
        {
            writer.WriteStartElement(s_XmlSelection);
            writer.WriteElementString(s_XmlChoiceText, item);
            writer.WriteEndElement();
        }

        /// <summary>
        /// Starts from a new record and appends what it reads, ignoring unknown element names. A
        /// missing list element leaves that list empty.
        /// </summary>
        public RecordInfo LoadData(XmlReaderEx reader)
        {
            PeripheralPortsLanguageData data = new PeripheralPortsLanguageData();

            foreach (var _ in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    case s_XmlAccessLevelSelections:
                        LoadSelections(reader, data.AccessLevelSelections);
                        break;
                    case s_XmlUserSetSelections:
                        LoadSelections(reader, data.UserSetSelections);
                        break;
                }
            }

            return data;
        }

        /// <summary>
        /// Every ChoiceText under each Selection adds one string, so a Selection holding two texts
        /// adds two entries.
        /// </summary>
        private void LoadSelections(XmlReaderEx reader, IList<string> selections)
        {
            foreach (var _ in reader.ChildNodes)
            {
                if (reader.Name == s_XmlSelection)
                    foreach (var __ in reader.ChildNodes)
                    {
                        switch (reader.Name)
                        {
                            case s_XmlChoiceText:
                                selections.Add(reader.ReadElementContentAsString());
                                break;
                        }
                    }
            }
        }

        #endregion

        #endregion

        #region private members
        #region iuxml element names

        /// <summary>
        /// The layout matches the definition adapter's Selection wrapper, but holds ChoiceText
        /// strings where that adapter holds hex ChoiceValue numbers.
        /// </summary>
        private const string s_XmlAccessLevelSelections = "AccessLevelSelections";
        private const string s_XmlSelection = "Selection";
        private const string s_XmlUserSetSelections = "UserSetSelections";
        private const string s_XmlChoiceText = "ChoiceText";
 
        #endregion

        #endregion
    }
}
