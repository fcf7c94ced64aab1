/*
 * Converts high-speed trend definition records to and from an XML layout, and hands loaded records
 * to a trend class. LoadData walks the children of the current element and fills a fresh
 * HighSpeedTrendDefinitionData. It reads a list of configuration options from decimal attributes
 * and two flag sets from hex element text. SaveData writes the same layout back out. SetData
 * stores the record on a target that must implement IDpiHighSpeedTrendClass.
 */
using System;
using System.Xml;
using LORLEVEX.Utilities;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;

namespace LORLEVEX.Model.DPI.HighSpeedTrend
{
    public class HighSpeedTrendDefinitionIuxmlAdapter : IDefinitionIuxmlAdapter
    {
        /// <summary>
        /// Load and save share these element and attribute names, so renaming one stops LoadData
        /// from reading what SaveData wrote.
        /// </summary>
        const string XmlTrendConfigurationOptionsTag = "TrendConfigurationOptions";
        const string XmlTrendConfigurationOptionTag = "TrendConfigurationOption";
        const string XmlNumberOfBuffersAttribute = "NumberOfBuffers";
        const string XmlBufferSizeAttribute = "BufferSize";
        const string XmlSampleRateAttribute = "SampleRate";
        const string XmlTriggerOptionsTag = "TriggerOptions";
        const string XmlOptionSupportBitsTag = "OptionSupportBits";


        public Version MaxSupportedVersion
        {
            get { return DpiModuleData.Version1; }
        }

        public RecordInfo CreateEmptyData()
        {
            return new HighSpeedTrendDefinitionData();
        }

        public RecordInfo LoadData(XmlReaderEx reader)
        {
            HighSpeedTrendDefinitionData hstDefinitionData = new HighSpeedTrendDefinitionData();

            // The loop variable is unused, because each pass only advances the reader onto the
            // next child and reader.Name picks the handling. Unknown children are ignored.
            // Elements absent from the XML leave the fields as the new record's constructor set
            // them.
            foreach (string i in reader.ChildNodes)
            {
                switch (reader.Name)
                {
                    case XmlTrendConfigurationOptionsTag:

                        this.LoadTrendConfigurationOptions(reader, hstDefinitionData);
                        break;
                    case XmlTriggerOptionsTag:
                        // The text is parsed as a hex ulong and cast straight to the flags enum,
                        // so bits with no named member are kept unchanged.
                        hstDefinitionData.TriggerOptions = (TriggerOptions)Math2.ParseHexULong(reader.ReadElementContentAsString());
                        break;
                    case XmlOptionSupportBitsTag:
                        hstDefinitionData.OptionSupportBits = (OptionSupportBits)Math2.ParseHexULong(reader.ReadElementContentAsString());
                        break;
                }
            }
                        
            return hstDefinitionData;
        }

        private void LoadTrendConfigurationOptions(XmlReaderEx reader, HighSpeedTrendDefinitionData hstDefinitionData)
        {
            // Only TrendConfigurationOption children add entries, one per element in document
            // order, and any other child is skipped.
            foreach (string i in reader.ChildNodes)
            {
                if(reader.Name == XmlTrendConfigurationOptionTag)
                {
                    // An attribute missing from the element stays 0, so a bare
                    // TrendConfigurationOption element still adds an all-zero entry.
                    ushort numberOfBuffers = 0;
                    uint bufferSize = 0;
                    uint sampleRate = 0;
                    // Attribute names are matched exactly, and any unlisted attribute is ignored.
                    foreach (string k in reader.Attributes)
                    {
                        switch (k)
                        {
                            case XmlNumberOfBuffersAttribute:

                                numberOfBuffers = Math2.ParseIntegerUShort(reader.GetAttribute(k));
                                break;
                            case XmlBufferSizeAttribute:

                                bufferSize = Math2.ParseIntegerUInt(reader.GetAttribute(k));
                                break;
                            case XmlSampleRateAttribute:

                                sampleRate = Math2.ParseIntegerUInt(reader.GetAttribute(k));
                                break;
                        }
                    }

                    hstDefinitionData.TrendConfigurationOptions.Add(new TrendConfigurationOption { NumberOfBuffers = numberOfBuffers, BufferSize = bufferSize, SampleRate = sampleRate });
                }
            }
        }

        public void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            HighSpeedTrendDefinitionData hstDefinitionData = (HighSpeedTrendDefinitionData)databaseData;
            // The container element is written even when the list is empty, and loading an empty
            // container gives an empty list.
            writer.WriteStartElement(XmlTrendConfigurationOptionsTag);
            foreach (TrendConfigurationOption i in hstDefinitionData.TrendConfigurationOptions)
            {
                writer.WriteStartElement(XmlTrendConfigurationOptionTag);
                // Counts and rates are written in decimal to match the integer parsing in
                // LoadTrendConfigurationOptions. The two flag sets below are written as hex to
                // match LoadData.
                writer.WriteAttributeString(XmlNumberOfBuffersAttribute, Math2.ToDecString(i.NumberOfBuffers));
                writer.WriteAttributeString(XmlBufferSizeAttribute, Math2.ToDecString(i.BufferSize));
                writer.WriteAttributeString(XmlSampleRateAttribute, Math2.ToDecString(i.SampleRate));
                writer.WriteEndElement();
            }

            writer.WriteEndElement();
            // LoadData dispatches on element names, so it does not depend on the order in which
            // these elements are written.
            writer.WriteElementString(XmlTriggerOptionsTag, Math2.ToHexString((ulong)hstDefinitionData.TriggerOptions));
            writer.WriteElementString(XmlOptionSupportBitsTag, Math2.ToHexString((ulong)hstDefinitionData.OptionSupportBits));
        }

        /// <summary>
        /// Both casts throw InvalidCastException when given a record or a target of another type.
        /// </summary>
        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDpiHighSpeedTrendClass)target).DefinitionData = (HighSpeedTrendDefinitionData)databaseData;
        }
    }
}
