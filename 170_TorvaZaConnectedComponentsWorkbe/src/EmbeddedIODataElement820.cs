/*
 * Serializes the Micro820 embedded I/O settings: input debounce entries, input calibration entries
 * and one output calibration entry, using the two-byte OutputCalibrationconfigurationElement for
 * the last. The input group counts come from the constructor and change through
 * DebounceGroupNumber and CalibrationGroupNumber, which store the value and then resize the
 * matching collection through ResetInputGroups. ToPacket packs the output and input calibration
 * counts into one byte, then writes debounce, input calibration and output calibration entries in
 * that order. FromPacket reads the same layout back into the existing collections by index.
 */
using System;
using System.Collections.Generic;
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using SELDALOR.AutomationInterface.Micro800.Types;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
      [Serializable]
    public class OutputCalibrationconfigurationElement
    {
        /// <summary>
        /// Number of bytes ToPacket writes: one for Multiplier and one for OffsetValue.
        /// </summary>
        public const int Size = 2;

        /// <summary>
        /// multiplier
        /// </summary>
        public byte Multiplier { get; set; }

        /// <summary>
        /// offset value
        /// </summary>
        public byte OffsetValue { get; set; }

        /// <summary>
        /// The defaults come from the PPICDConstants MICRO820 calibration constants, with the
        /// offset constant cast to a byte.
        /// </summary>
        public OutputCalibrationconfigurationElement()
        {
            this.Multiplier = PPICDConstants.MICRO820_ANALOG_INPUT_CALIBRATION_MULTIPLIER_DEFAULT;
            this.OffsetValue = (byte)PPICDConstants.MICRO820_ANALOG_INPUT_CALIBRATION_OFFSET_DEFAULT;
        }

        public OutputCalibrationconfigurationElement(byte multiplier, byte offset)
        {
            this.Multiplier = multiplier;
            this.OffsetValue = offset;
        }

        /// <summary>
        /// Reads in the same order ToPacket writes: multiplier, then offset.
        /// </summary>
        public void FromPacket(OptimusReader reader)
        {
            this.Multiplier = reader.ReadByte();
            this.OffsetValue = reader.ReadByte();
        }

        public void ToPacket(OptimusWriter writer)
        {
            writer.Add(Multiplier);
            writer.Add(OffsetValue);
        }
    }

      /// <summary>
      /// embedded IO configuration 820.
      /// </summary>
      [Serializable]
      public class EmbeddedIODataElement820 : EmbeddedIODataElementBase
    {
        /// <summary>
        /// calibration group. 
        /// </summary>
        public const int AnalogOutputNumber = 1;       
        /// <summary>
        /// Input calibration count. ToPacket stores it in the low nibble of the first byte and
        /// FromPacket reads only that nibble, so values 0 to 15 round-trip.
        /// </summary>
        private byte m_CalibrationGroupNumber;

        /// <summary>
        /// debounce group.
        /// </summary>
        private byte m_DebounceGroupNumber;

        /// <summary>
        /// output calibration group.
        /// </summary>
        private byte m_OutputCalibrationGroupNumber;

        /// <summary>
        /// collection of inputCalibration.
        /// </summary>
        private InputCalibrationCollection inputCalibrations;

        /// <summary>
        /// collection of inputdeboucne.
        /// </summary>
        private InputDebounceCollection inputDebounces;

        /// <summary>
        /// The full constructor sizes this to AnalogOutputNumber. FromPacket writes into it by
        /// index, so it must already hold that many entries.
        /// </summary>
        private List<OutputCalibrationconfigurationElement> outputCalibrations;

        /// <summary>
        /// Creates calibrationNum and debounceNum default input entries and one default output
        /// calibration entry, so the counts and collection sizes start equal.
        /// </summary>
        public EmbeddedIODataElement820(IOObjectEmbedded embedded, byte calibrationNum, byte debounceNum, IMicro800Data controllerData)
            : base(embedded, controllerData)            
        {
            m_OutputCalibrationGroupNumber = AnalogOutputNumber;

            m_CalibrationGroupNumber = calibrationNum;
            m_DebounceGroupNumber = debounceNum;

            inputCalibrations = new InputCalibrationCollection();
            inputDebounces = new InputDebounceCollection();
            outputCalibrations = new List<OutputCalibrationconfigurationElement>();
            // create default instances for debounce and calibration.
            for (int i = 0; i < m_DebounceGroupNumber; i++)
            {
                inputDebounces.Add(new InputDebounceConfigurationElement());
            }
            for (int i = 0; i < m_CalibrationGroupNumber; i++)
            {
                inputCalibrations.Add(new InputCalibrationConfigurationElement());
            }
            for (int i = 0; i < m_OutputCalibrationGroupNumber; i++)
            {
                outputCalibrations.Add(new OutputCalibrationconfigurationElement());
            }
        }

        /// <summary>
        /// Parameterless constructor: only the output count is set, all three collections stay null
        /// until assigned, and PostXmlDeserialization must attach the embedded object.
        /// </summary>
        public EmbeddedIODataElement820()
        {           
            m_OutputCalibrationGroupNumber = AnalogOutputNumber;
        }

        public EmbeddedIODataElement820(IOObjectEmbedded embedded, byte calibrationNum, byte debounceNum) : this(embedded, calibrationNum, debounceNum, null)
        {}

        /// <summary>
        /// get and set the Calibration. 
        /// </summary>
        public InputCalibrationCollection InputCalibrations
        {
            get
            {
                return inputCalibrations;
            }
            set
            {
                inputCalibrations = value;
            }
        }

        /// <summary>
        /// get and set the debounce.
        /// </summary>
        public InputDebounceCollection InputDebounces
        {
            get
            {
                return inputDebounces;
            }
            set
            {
                inputDebounces = value;
            }
        }

        /// <summary>
        /// set and get output calibration collection.
        /// </summary>
        public List<OutputCalibrationconfigurationElement> OutputCalibrations
        {
            get
            {
                return this.outputCalibrations;
            }
            set
            {
                this.outputCalibrations = value;
            }
        }

        /// <summary>
        /// set and gete debounce group number.
        /// </summary>
        public byte DebounceGroupNumber
        {
            get
            {
                return this.m_DebounceGroupNumber;
            }
            set
            {
                if (m_DebounceGroupNumber != value)
                {
                    // The new count is stored before ResetInputGroups, so the size check there
                    // passes for this value. For example, raising the count from 2 to 3 keeps two
                    // entries and adds one default.
                    m_DebounceGroupNumber = value;                    
                    ResetInputGroups(CONFIG_GROUPS_ID_DEBOUNCE, value);              
                }
            }
        }

        /// <summary>
        /// set and get calibration group number
        /// </summary>
        public byte CalibrationGroupNumber
        {
            get
            {
                return this.m_CalibrationGroupNumber;
            }
            set
            {
                if (m_CalibrationGroupNumber != value)
                {
                    m_CalibrationGroupNumber = value;                    
                    ResetInputGroups(CONFIG_GROUPS_ID_CALIBRATION, value);
                    
                }
            }
        }

        public override void Initialize()
        {
           
        }

        /// <summary>
        /// Rebuilds a collection to newSize by copying existing values and padding with defaults.
        /// newSize may not exceed the stored count, so a direct call with a larger size returns
        /// false. The count setters store the size first and therefore always pass the check.
        /// </summary>
        public override bool ResetInputGroups(int configGroudID, int newSize)
        {
            if (configGroudID == CONFIG_GROUPS_ID_DEBOUNCE)
            {
                if (newSize >= 0 &&
                    newSize <= m_DebounceGroupNumber)
                {
                    InputDebounceCollection ideCollection = new InputDebounceCollection();
                    // A null collection is treated as empty, so every slot gets a default.
                    int max = inputDebounces == null ? 0 : inputDebounces.Count;
                    for (int i = 0; i < newSize; i++)
                        if (i < max)
                            ideCollection.Add(new InputDebounceConfigurationElement(inputDebounces[i].InputDebounce));
                        else
                            ideCollection.Add(new InputDebounceConfigurationElement(InputDebounceConfigurationElement.eInputFilter.def));
                    inputDebounces = ideCollection;
                    return true;
                }
            }
            else if (configGroudID == CONFIG_GROUPS_ID_CALIBRATION)
            {
                if (newSize >= 0 && newSize <= m_CalibrationGroupNumber)
                {
                    InputCalibrationCollection ideCollection = new InputCalibrationCollection();
                    int max = inputCalibrations == null ? 0 : inputCalibrations.Count;
                    for (int i = 0; i < newSize; i++)
                        if (i < max)
                            ideCollection.Add(new InputCalibrationConfigurationElement(inputCalibrations[i].Multiplier, inputCalibrations[i].OffsetValue));
                        else
                            ideCollection.Add(new InputCalibrationConfigurationElement());
                    inputCalibrations = ideCollection;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reports the stored input counts, and 0 for any other ID.
        /// </summary>
        public override ushort GetInputGroupsCount(int configGroupsID)
        {
            switch (configGroupsID)
                {
                    case CONFIG_GROUPS_ID_DEBOUNCE:
                        return m_DebounceGroupNumber;
                    case CONFIG_GROUPS_ID_CALIBRATION:
                        return m_CalibrationGroupNumber;
                }
            return 0;
        }

        public override void ToPacket(OptimusWriter writer)
        {
            // Refuses to write unless the shared controller, when known, is a Micro820, and unless
            // ControllerData, when given, has the family name Micro820 in any case.
            if (DeviceInfo.Instance.Controller != null &&
                !DeviceInfo.Instance.Controller.IsMicro820())
            {
                throw new ApplicationException("Not Micro820!");
            }
            if (ControllerData != null &&
                !ControllerData.ProductFamilyName.Equals("Micro820", StringComparison.CurrentCultureIgnoreCase))
            {
                throw new ApplicationException("Not Micro820!");
            }
            // The output calibration count plays no part in this test. With both input counts at
            // 0, nothing is written, not even the output entry, and ConfigObj is picked up as 0.
            bool hasData = (m_CalibrationGroupNumber + m_DebounceGroupNumber) > 0;
            this.fixup_.PickupBreadcrumb(FixupTable.eSubElement.ConfigObj, hasData ? (UInt16)writer.Count : (UInt16)0);
            if (hasData)
            {
                // The output count goes in the high nibble and the input calibration count in the
                // low nibble, so 1 output and 3 input groups give 0x13.
                byte cal = (byte)(m_OutputCalibrationGroupNumber << 4);
                cal |= m_CalibrationGroupNumber;
                writer.Add(cal);
                writer.Add(m_DebounceGroupNumber);
                // These loops run over the collections, not the counts, so each collection size
                // must match its count for FromPacket to read the same record.
                foreach (InputDebounceConfigurationElement c in inputDebounces)
                {
                    c.ToPacket(writer);
                }
                foreach (InputCalibrationConfigurationElement c in inputCalibrations)
                {
                    c.ToPacket(writer);
                }
                foreach (OutputCalibrationconfigurationElement c in outputCalibrations)
                {
                    c.ToPacket(writer);
                }
            }
        }

        public override void FromPacket(OptimusReader reader)
        {
            reader.BaseStream.Seek(m_Embedded.GetConfigElement().AddressOffset * 2, System.IO.SeekOrigin.Begin);

            // Only the low nibble is used, so 0x13 gives 3 input calibration groups. The
            // high-nibble output count is not read back, and m_OutputCalibrationGroupNumber stays
            // at AnalogOutputNumber.
            byte cal = reader.ReadByte();
            this.m_CalibrationGroupNumber = (byte)(cal & 0x0F);
            this.m_DebounceGroupNumber = reader.ReadByte();
            // The counts are stored before the resize so that ResetInputGroups accepts them. The
            // collections must already exist, because their Count is read here.
            if (inputDebounces.Count != m_DebounceGroupNumber)
                ResetInputGroups(CONFIG_GROUPS_ID_DEBOUNCE, m_DebounceGroupNumber);
            if (inputCalibrations.Count != m_CalibrationGroupNumber)
                ResetInputGroups(CONFIG_GROUPS_ID_CALIBRATION, m_CalibrationGroupNumber);
            for (int i = 0; i < this.m_DebounceGroupNumber; i++)
            {
                var entry = new InputDebounceConfigurationElement();
                entry.FromPacket(reader);
                // Each slot is overwritten by index with a freshly read entry.
                this.inputDebounces[i] = entry;
            }
            for (int i = 0; i < this.m_CalibrationGroupNumber; i++)
            {
                var entry = new InputCalibrationConfigurationElement();
                entry.FromPacket(reader);
                this.inputCalibrations[i] = entry;
            }
            // This loop relies on outputCalibrations already holding one entry, as the full
            // constructor leaves it.
            for (int i = 0; i < this.m_OutputCalibrationGroupNumber; i++)
            {
                var entry = new OutputCalibrationconfigurationElement();
                entry.FromPacket(reader);
                this.outputCalibrations[i] = entry;
            }

        }

    }
}
