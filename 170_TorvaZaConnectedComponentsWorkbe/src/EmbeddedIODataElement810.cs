/*
 * Holds the embedded input settings for Micro810 and Micro820 controllers: up to four debounce
 * entries and up to four calibration entries, each with its own count. The count properties store
 * the new number and then call ResetInputGroups, which rebuilds the matching collection by copying
 * existing entries and padding with defaults. ToPacket and FromPacket share one layout:
 * calibration count, debounce count, debounce entries, then calibration entries. FromPacket finds
 * the record through the config element's AddressOffset.
 */
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using System;
using System.ComponentModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    public class EmbeddedIODataElement810 : EmbeddedIODataElementBase
    {
        protected InputCalibrationCollection inputCalibrations_;
        protected InputDebounceCollection inputDebounces_;


        /// <summary>
        /// Both counts start at 4, matching the four default entries the full constructor creates.
        /// The parameterless constructor keeps these counts but leaves both collections null.
        /// </summary>
        private Byte m_NumberOfCalibrationConfigurationGroups = 4;
        private Byte m_NumberOfDebounceConfigurationGroups = 4;

        /// <summary>
        /// Fills each collection with four default entries, whatever controllerData holds.
        /// </summary>
        public EmbeddedIODataElement810(IOObjectEmbedded embedded, IMicro800Data controllerData)
            : base(embedded, controllerData)
        {
            inputCalibrations_ = new InputCalibrationCollection();
            inputDebounces_ = new InputDebounceCollection();
            for (int i = 0; i < 4; i++)
            {
                inputDebounces_.Add(new InputDebounceConfigurationElement());
                inputCalibrations_.Add(new InputCalibrationConfigurationElement());
            }
        }

        public EmbeddedIODataElement810(IOObjectEmbedded embedded)
            : this(embedded, null)
        {

        }

        /// <summary>
        /// Parameterless constructor: the collections stay null until they are assigned or
        /// FromPacket builds them, and PostXmlDeserialization must attach the embedded object.
        /// </summary>
        public EmbeddedIODataElement810()
        {
        }

        [TypeConverter(typeof(InputCollectionConvert<InputCalibrationCollection, InputCalibrationConfigurationElement>))]
        public InputCalibrationCollection InputCalibrations
        {
            get
            {
                return this.inputCalibrations_;
            }
            set
            {
                inputCalibrations_ = value;
            }
        }

        [TypeConverter(typeof(InputCollectionConvert<InputDebounceCollection, InputDebounceConfigurationElement>))]
        public InputDebounceCollection InputDebounces
        {
            get
            {
                return this.inputDebounces_;
            }
            set
            {
                inputDebounces_ = value;
            }
        }

        public byte NumberOfInputDebounceConfigurationGroups
        {
            get
            {
                return this.m_NumberOfDebounceConfigurationGroups;
            }
            set
            {
                // Only a changed value triggers a rebuild; setting the same count keeps the
                // current entries.
                if (m_NumberOfDebounceConfigurationGroups != value)
                {
                    this.m_NumberOfDebounceConfigurationGroups = value;                    
                    ResetInputGroups(CONFIG_GROUPS_ID_DEBOUNCE, value);
                }
            }
        }

        public byte NumberOfInputCalibrationConfigurationGroups
        {
            get
            {
                return this.m_NumberOfCalibrationConfigurationGroups;
            }
            set
            {
                if (m_NumberOfCalibrationConfigurationGroups != value)
                {
                    this.m_NumberOfCalibrationConfigurationGroups = value;                    
                    ResetInputGroups(CONFIG_GROUPS_ID_CALIBRATION, value);                                        
                }
            }
        }

        public override void Initialize()
        {
            
        }

        /// <summary>
        /// Rebuilds the chosen collection to newSize. For example, four entries resized to 2 keep
        /// the first two, and two entries resized to 4 gain two defaults. It returns true on
        /// success and false for an unknown ID or a size outside 0 to 4, in which case the
        /// collection is left as it was.
        /// </summary>
        public override bool ResetInputGroups(int configGroudID, int newSize)
        {
            if (configGroudID == CONFIG_GROUPS_ID_DEBOUNCE)
            {
                if (newSize >= 0 && newSize <= 4)
                {
                    InputDebounceCollection ideCollection = new InputDebounceCollection();
                    // A null collection counts as empty, so every slot gets a default.
                    int max = inputDebounces_ == null ? 0 : inputDebounces_.Count;
                    // New elements are built from the old values, so references to the old entries
                    // no longer affect the collection.
                    for (int i = 0; i < newSize; i++)
                        if (i < max)
                            ideCollection.Add(new InputDebounceConfigurationElement(inputDebounces_[i].InputDebounce));
                        else
                            ideCollection.Add(new InputDebounceConfigurationElement(InputDebounceConfigurationElement.eInputFilter.def));
                    inputDebounces_ = ideCollection;
                    return true;
                }
            }
            else if (configGroudID == CONFIG_GROUPS_ID_CALIBRATION)
            {
                if (newSize >= 0 && newSize <= 4)
                {
                    InputCalibrationCollection ideCollection = new InputCalibrationCollection();
                    int max = inputCalibrations_ == null ? 0 : inputCalibrations_.Count;
                    for (int i = 0; i < newSize; i++)
                        if (i < max)
                            ideCollection.Add(new InputCalibrationConfigurationElement(inputCalibrations_[i].Multiplier, inputCalibrations_[i].OffsetValue));
                        else
                            ideCollection.Add(new InputCalibrationConfigurationElement());
                    inputCalibrations_ = ideCollection;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Reports the stored counts rather than the collection sizes, and 0 for any other ID.
        /// </summary>
        public override ushort GetInputGroupsCount(int configGroupsID)
        {
            switch (configGroupsID)
            {
                case CONFIG_GROUPS_ID_DEBOUNCE:
                    return m_NumberOfDebounceConfigurationGroups;
                case CONFIG_GROUPS_ID_CALIBRATION:
                    return m_NumberOfCalibrationConfigurationGroups;
            }
            return 0;
        }

        public override void ToPacket(OptimusWriter writer)
        {
            // When the shared controller is known, only a Micro810 or Micro820 may use this
            // layout. The ControllerData check then rejects a Micro830 family name, compared
            // without regard to case.
            if (DeviceInfo.Instance.Controller != null &&
                !DeviceInfo.Instance.Controller.IsMicro810() &&
                !DeviceInfo.Instance.Controller.IsMicro820())
            {
                throw new ApplicationException("EmbeddedIODataElement810 is expected, but EmbeddedIODataElement830 used");
            }
            if (ControllerData != null &&
                ControllerData.ProductFamilyName.Equals("Micro830", StringComparison.CurrentCultureIgnoreCase))
            {
                throw new ApplicationException("EmbeddedIODataElement830 is expected, but EmbeddedIODataElement810 used");
            }

            // With both counts at 0, nothing is written and ConfigObj is picked up as 0 instead of
            // the writer position.
            bool hasData = (m_NumberOfCalibrationConfigurationGroups + m_NumberOfDebounceConfigurationGroups) > 0;
            this.fixup_.PickupBreadcrumb(FixupTable.eSubElement.ConfigObj, hasData ? (UInt16)writer.Count : (UInt16)0);
            if (hasData)
            {
                // The counts go calibration first, but the entries go debounce first, and
                // FromPacket reads them in the same order.
                writer.Add(m_NumberOfCalibrationConfigurationGroups);
                writer.Add(m_NumberOfDebounceConfigurationGroups);
                // These loops run over the collections, not the counts, so the collection sizes
                // must equal the counts for FromPacket to read the record back.
                foreach (InputDebounceConfigurationElement c in inputDebounces_)
                {
                    c.ToPacket(writer);
                }
                foreach (InputCalibrationConfigurationElement c in inputCalibrations_)
                {
                    c.ToPacket(writer);
                }
            }
        }
        public override void FromPacket(OptimusReader reader)
        {
            // The config element's AddressOffset, doubled, gives the stream position of this
            // record.
            reader.BaseStream.Seek(m_Embedded.GetConfigElement().AddressOffset * 2, System.IO.SeekOrigin.Begin);

            this.m_NumberOfCalibrationConfigurationGroups = reader.ReadByte();
            this.m_NumberOfDebounceConfigurationGroups = reader.ReadByte();

            // The collections are rebuilt so they hold exactly as many entries as the counts read.
            this.inputDebounces_ = new InputDebounceCollection();
            for (int i = 0; i < this.m_NumberOfDebounceConfigurationGroups; i++)
            {
                var entry = new InputDebounceConfigurationElement();
                entry.FromPacket(reader);
                this.inputDebounces_.Add(entry);
      
            }
            this.inputCalibrations_ = new InputCalibrationCollection();
            for (int i = 0; i < this.m_NumberOfCalibrationConfigurationGroups; i++)
            {
                var entry = new InputCalibrationConfigurationElement();
                entry.FromPacket(reader);
                this.inputCalibrations_.Add(entry);
            }
        }
    }    
}
