/*
 * Converts parameter definition records to and from XML. SaveData writes a Parameters element with
 * one ParamX child per entry, storing numbers as hex and writing optional attributes only when
 * they differ from their defaults. LoadData finds Parameters elements, ReadParameters finds their
 * ParamX children, and ReadParameter rebuilds each item, throwing when a required attribute is
 * missing or malformed. An optional attribute that is absent on load leaves whatever value a new
 * item starts with. MaxSupportedVersion reports Version2_PF520.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.Parameters
{
    /// <summary>
    /// Interface to read the version 4.00 format iuxml file, which is a database file.
    /// </summary>
    public class ParametersDefinitionIuxmlAdapter : IDefinitionIuxmlAdapter, IDefinitionCacheAdapter, IBaseIuxmlAdapter
    {
        #region Constants

        /// <summary>
        /// Names of the outer element and of the element written for each parameter.
        /// </summary>
        private const string XmlParameters = "Parameters";
        private const string XmlParamX = "ParamX";

        /// <summary>
        /// Attribute names on each ParamX element; Num, MinMaxDflt and ParType are required on
        /// load, and the rest are optional.
        /// </summary>
        private const string XmlNum = "Num";
        private const string XmlMinMaxDflt = "MinMaxDflt";
        private const string XmlUnits = "Units";
        private const string XmlScale = "Scale";
        private const string XmlReadOnly = "ReadOnly";
        private const string XmlReadOnlyIfRunning = "ReadOnlyIfRun";
        private const string XmlHidden = "Hidden";
        private const string XmlParameterType = "ParType";
        private const string XmlRamOnly = "RamOnly";
        private const string XmlNotDatalinkIn = "NotDatalinkIn";

        /// <summary>
        /// Units equal to this four-space value are not written, keeping the file smaller for
        /// parameters without units.
        /// </summary>
        private const string DefaultUnits = "    ";

        #endregion
        #region Create

        /// <summary>
        /// Creates the empty data.
        /// </summary>
        /// <returns/>
        public RecordInfo CreateEmptyData()
        {
            return new ParametersDefinitionData();
        }

        /// <summary>
        /// Sets the database data.
        /// </summary>
        /// <param name="databaseData">The database data.</param>
        /// <param name="target"></param>
        public void SetData(RecordInfo databaseData, IDataManager target)
        {
            ((IDsiParametersClass)target).DefinitionData = (ParametersDefinitionData) databaseData;
        }

        /// <summary>
        /// Gets the database data.
        /// </summary>
        /// <param name="target"></param>
        /// <returns/>
        public RecordInfo GetData(IDataManager target)
        {
            return ((IDsiParametersClass)target).DefinitionData;
        }

        /// <summary>
        /// Gets the max supported version.
        /// </summary>
        /// <value>The max supported version.</value>
        public Version MaxSupportedVersion
        {
            // Version2_PF520 is also the newest version the DPI adapter stamps on a rebuilt
            // record.
            [System.Diagnostics.DebuggerStepThrough]
            get { return DsiModuleData.Version2_PF520; }
        }

        #endregion
        #region Database Updates

        /// <summary>
        /// Saves the data.
        /// </summary>
        /// <param name="databaseData">The database data.</param>
        /// <param name="writer">The xml writer</param>
        public void SaveData(RecordInfo databaseData, XmlWriter writer)
        {
            ParametersDefinitionData data = (ParametersDefinitionData)databaseData;

            // An empty dictionary writes nothing, not even an empty Parameters element; LoadData
            // then returns an empty record, which gives the same result.
            if (data.Parameters.Count > 0)
            {
                writer.WriteStartElement(XmlParameters);
                foreach (var kvp in data.Parameters)
                {
                    writer.WriteStartElement(XmlParamX);
                    // The dictionary key is written as hex, and ReadParameter parses it back with
                    // ParseHexUShort.
                    writer.WriteAttributeString(XmlNum, kvp.Key.ToHexString());
                    // Minimum, maximum and default go into one hex list in that order;
                    // ReadParameter rejects any list that does not have exactly three values.
                    writer.WriteAttributeString(XmlMinMaxDflt, Math2.ToHexList(new uint[] { kvp.Value.Minimum, kvp.Value.Maximum, kvp.Value.Default }));
                    writer.WriteAttributeString(XmlParameterType, ((uint)kvp.Value.Descriptor.ParameterType).ToHexString());

                    if (kvp.Value.Units != DefaultUnits)
                    {
                        writer.WriteAttributeString(XmlUnits, kvp.Value.Units);
                    }

                    // Each flag is written only when true, as the exact text "TRUE"; the load side
                    // compares case-sensitively, so any other text reads as false.
                    if (kvp.Value.Descriptor.ReadOnly)
                    {
                        writer.WriteAttributeString(XmlReadOnly, "TRUE");
                    }

                    if (kvp.Value.Descriptor.ReadOnlyIfRunning)
                    {
                        writer.WriteAttributeString(XmlReadOnlyIfRunning, "TRUE");
                    }

                    if (kvp.Value.Descriptor.Hidden)
                    {
                        writer.WriteAttributeString(XmlHidden, "TRUE");
                    }

                    if (kvp.Value.Descriptor.RamOnly)
                    {
                        writer.WriteAttributeString(XmlRamOnly, "TRUE");
                    }

                    // Scale is written only when it differs from the identity of base 1,
                    // multiplier 1, divisor 1 and offset 0.
                    if (kvp.Value.Descriptor.ScaleBase != 1
                        || kvp.Value.Descriptor.ScaleMultiplier != 1
                        || kvp.Value.Descriptor.ScaleDivisor != 1
                        || kvp.Value.Descriptor.ScaleOffset != 0)
                    {
                        // The order base, multiplier, divisor, offset must match the indexes that
                        // ReadParameter reads back.
                        var scale = new List<int>
                                        {
                                            kvp.Value.Descriptor.ScaleBase,
                                            kvp.Value.Descriptor.ScaleMultiplier,
                                            kvp.Value.Descriptor.ScaleDivisor,
                                            kvp.Value.Descriptor.ScaleOffset
                                        };
                        writer.WriteAttributeString(XmlScale, Math2.ToHexList(scale));
                    }

                    if (kvp.Value.Descriptor.NotDatalinkIn)
                    {
                        writer.WriteAttributeString(XmlNotDatalinkIn, "TRUE");
                    }

                    // Closes this ParamX element; the next WriteEndElement closes the Parameters
                    // element.
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Loads the data.
        /// </summary>
        /// <param name="reader">The reader.</param>
        public RecordInfo LoadData(XmlReaderEx reader)
        {
            ParametersDefinitionData data = new ParametersDefinitionData();

            // The loop value is unused; reader.Name is checked at each step, so other elements are
            // skipped, and several Parameters elements all add to one record.
            foreach (string value in reader.ChildNodes)
            {
                if (reader.Name == XmlParameters)
                {
                    ReadParameters(reader, data);
                }
            }

            return data;
        }

        private void ReadParameters(XmlReaderEx reader, ParametersDefinitionData data)
        {
            foreach (string value in reader.ChildNodes)
            {
                if (reader.Name == XmlParamX)
                {
                    ReadParameter(reader, data);
                }
            }
        }

        /// <summary>
        /// Required attributes are checked in the order Num, ParType, MinMaxDflt, and the first one
        /// missing throws a plain Exception.
        /// </summary>
        private void ReadParameter(XmlReaderEx reader, ParametersDefinitionData data)
        {
            ParametersDefinitionItemData parameter = new ParametersDefinitionItemData();
            ushort id = 0;

            if (!reader.MoveToAttribute(XmlNum))
            {
                throw new Exception("No Number defined for parameter in DB file");
            }

            id = reader.Value.ParseHexUShort();

            if (!reader.MoveToAttribute(XmlParameterType))
            {
                throw new Exception("No Parameter Type defined for parameter in DB file");
            }

            parameter.Descriptor.ParameterType = (DsiParameterType)reader.Value.ParseHexUInt();

            if (!reader.MoveToAttribute(XmlMinMaxDflt))
            {
                throw new Exception("No Min/Max/Dflt defined for parameter in DB file");
            }

            List<int> minMaxDefault = reader.Value.ParseHexListInt();

            // The count must be exactly three; for example, a list of two values throws and names
            // the count in the message.
            if (minMaxDefault.Count != 3)
            {
                throw new Exception("Incorrect # of Parameter Min/Max/Default in DB: " + minMaxDefault.Count);
            }

            // The values are parsed as int and cast to ushort, so a value of -1 becomes 65535.
            parameter.Minimum = (ushort) minMaxDefault[0];
            parameter.Maximum = (ushort) minMaxDefault[1];
            parameter.Default = (ushort) minMaxDefault[2];

            if (reader.MoveToAttribute(XmlUnits))
            {
                parameter.Units = reader.Value.TrimEnd('\u2588');
            }

            if (reader.MoveToAttribute(XmlReadOnly) && reader.Value == "TRUE")
            {
                parameter.Descriptor.ReadOnly = true;
            }

            if (reader.MoveToAttribute(XmlReadOnlyIfRunning) && reader.Value == "TRUE")
            {
                parameter.Descriptor.ReadOnlyIfRunning = true;
            }

            if (reader.MoveToAttribute(XmlHidden) && reader.Value == "TRUE")
            {
                parameter.Descriptor.Hidden = true;
            }

            if (reader.MoveToAttribute(XmlRamOnly) && reader.Value == "TRUE")
            {
                parameter.Descriptor.RamOnly = true;
            }

            if (reader.MoveToAttribute(XmlScale))
            {
                // The minMaxDefault list is reused to hold the four scale values; unlike
                // MinMaxDflt, parse failure is checked here and the raw text is reported.
                if (!Math2.TryParseHexList(reader.Value, out minMaxDefault))
                {
                    throw new Exception("Unable to parse Parameter Scale from DB: " + reader.Value);
                }

                if (minMaxDefault.Count != 4)
                {
                    throw new Exception("Incorrect # of Parameter Scale in DB: " + minMaxDefault.Count);
                }

                parameter.Descriptor.ScaleBase = (ushort)minMaxDefault[0];
                parameter.Descriptor.ScaleMultiplier = (ushort)minMaxDefault[1];
                parameter.Descriptor.ScaleDivisor = (ushort)minMaxDefault[2];
                // Only the offset is cast to short; the other three scale values are cast to
                // ushort.
                parameter.Descriptor.ScaleOffset = (short)minMaxDefault[3];
            }

            if (reader.MoveToAttribute(XmlNotDatalinkIn) && reader.Value == "TRUE")
            {
                parameter.Descriptor.NotDatalinkIn = true;
            }

            // The indexer is used instead of Add, so a duplicate Num replaces the earlier entry
            // instead of throwing.
            data.Parameters[id] = parameter;
        }

        #endregion
    }
}
