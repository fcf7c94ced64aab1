/*
 * Serializes the Micro830-style embedded input settings: a collection of input filter entries and
 * at most one latch entry. The filter count is the filter collection's own size, while the latch
 * count is stored separately and moves together with the latch element through ResetInputGroups.
 * The constructors take both counts from the shared DeviceInfo controller or a passed
 * IMicro800Data, and fall back to one latch group and no filters. ToPacket writes the latch count,
 * filter count, filter entries and then the latch; FromPacket resizes through the count setters
 * and fills the entries in place.
 */
using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using System;
using System.Xml.Serialization;
using System.ComponentModel;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    [Serializable]
    public class EmbeddedIODataElement830 : EmbeddedIODataElementBase
    {
        Byte m_NumberOfInputFilterConfigurationGroups = 0;
        Byte m_NumberOfInputLatchConfigurationGroups = 0;

        /// <summary>
        /// Its Count is the filter group count, and NumberOfInputFilterConfigurationGroups both
        /// reads and resizes it.
        /// </summary>
        protected InputFilterCollection inputFilters_;
        /// <summary>
        /// Null when there are no latch groups. ResetInputGroups replaces it with a new (0, 0)
        /// element whenever a non-zero latch count is applied.
        /// </summary>
        public InputLatchConfigurationElement inputLatch_;

        /// <summary>
        /// Parameterless constructor: inputFilters_ stays null, so the filter count property,
        /// GetHashCode and FromPacket need InputFilters assigned first, and PostXmlDeserialization
        /// must attach the embedded object.
        /// </summary>
        public EmbeddedIODataElement830()
        {
        }

        /// <summary>
        /// inputFilters_ is created before the count setters run because the filter count property
        /// reads its Count. With no controller, the latch count goes from 0 to 1, which creates a
        /// default latch, and a filter count of 0 matches the empty collection, so nothing is
        /// rebuilt.
        /// </summary>
        public EmbeddedIODataElement830(IOObjectEmbedded embedded) : base(embedded, null)
        {
            inputLatch_ = null;
            this.inputFilters_ = new InputFilterCollection();
            if (DeviceInfo.Instance.Controller != null)
            {
                NumberOfInputLatchConfigurationGroups = (byte)DeviceInfo.Instance.Controller.NumberOfLatchGroups;
                NumberOfInputFilterConfigurationGroups = (byte)DeviceInfo.Instance.Controller.NumberOfFilterGroups;
            }
            else
            {
                NumberOfInputLatchConfigurationGroups = 1;
                NumberOfInputFilterConfigurationGroups = 0;
            }         
        }

        /// <summary>
        /// Works like the other constructor, but the counts come from controllerData. The base
        /// keeps controllerData for the type checks in ToPacket and the filter limit in
        /// ResetInputGroups.
        /// </summary>
        public EmbeddedIODataElement830(IOObjectEmbedded embedded, IMicro800Data controllerData) : base(embedded, controllerData)
        {
            inputLatch_ = null;
            this.inputFilters_ = new InputFilterCollection();
            if (controllerData != null)
            {
                NumberOfInputLatchConfigurationGroups = (byte)controllerData.NumberOfLatchGroups;
                NumberOfInputFilterConfigurationGroups = (byte)controllerData.NumberOfFilterGroups;
            }
            else
            {
                NumberOfInputLatchConfigurationGroups = 1;
                NumberOfInputFilterConfigurationGroups = 0;
            }
        }

        public override void Initialize()
        {
            
        }

        /// <summary>
        /// Resizes the filters or the latch, and returns false for an unknown ID or a size the
        /// limits reject.
        /// </summary>
        public override bool ResetInputGroups(int configGroupsID, int newSize)
        {
            switch (configGroupsID)
            {
                case CONFIG_GROUPS_ID_FILTER:
                    // The upper limit reads the global controller when ControllerData is null,
                    // and no limit applies when neither controller is known.
                    if (newSize >= 0 && newSize <= (ControllerData != null ? ControllerData.NumberOfFilterGroups : DeviceInfo.Instance.Controller != null ? DeviceInfo.Instance.Controller.NumberOfFilterGroups : int.MaxValue))
                    {
                        InputFilterCollection filterCollection = new InputFilterCollection();
                        int max = inputFilters_ == null ? 0 : inputFilters_.Count;
                        // Existing filter values are copied into new elements and missing slots
                        // get the default filter, so two filters resized to 3 keep both and add
                        // one default.
                        for (int i = 0; i < newSize; i++)
                            if (i < max)
                                filterCollection.Add(new InputFilterConfigurationElement(inputFilters_[i].InputFilter));
                            else
                                filterCollection.Add(new InputFilterConfigurationElement(InputFilterConfigurationElement.eInputFilter.def));
                        inputFilters_ = filterCollection;
                        return true;
                    }
                    break;
                // A latch size of 0 drops the element. Any other size up to the stored count
                // creates a fresh (0, 0) element and discards earlier latch values. The setter
                // stores the new count first, so calls from it always take this path.
                case CONFIG_GROUPS_ID_LATCH:
                    if (newSize == 0)
                    {
                        inputLatch_ = null;
                        this.m_NumberOfInputLatchConfigurationGroups = 0;
                        return true;
                    }
                    else if (newSize <= this.m_NumberOfInputLatchConfigurationGroups)
                    {
                        this.inputLatch_ = new InputLatchConfigurationElement(0, 0);
                        this.m_NumberOfInputLatchConfigurationGroups = (Byte)newSize;
                        return true;
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Returns the collection size for filters, the stored field for the latch, and 0 for any
        /// other ID.
        /// </summary>
        public override ushort GetInputGroupsCount(int configGroupsID)
        {
            switch(configGroupsID)
            {
                case CONFIG_GROUPS_ID_FILTER:
                    return this.NumberOfInputFilterConfigurationGroups;
                case CONFIG_GROUPS_ID_LATCH:
                    return this.NumberOfInputLatchConfigurationGroups;
            }
            return 0;
        }

        /// <summary>
        /// XORs the two counts with the hash of every filter and with the latch's hash when a latch
        /// is present.
        /// </summary>
        public override int GetHashCode()
        {
            int code = (int)(NumberOfInputFilterConfigurationGroups ^ NumberOfInputLatchConfigurationGroups);
            foreach (InputFilterConfigurationElement inputFilter in inputFilters_)
            {
                code ^= inputFilter.GetHashCode();
            }
            if (inputLatch_ != null)
            {
                code ^= inputLatch_.GetHashCode();
            }
            return code;
        }

        public override bool Equals(Object obj)
        {
            if (this == obj)
                return true;
            var elem = obj as EmbeddedIODataElement830;
            if (elem == null)
                return false;
            if (!NumberOfInputFilterConfigurationGroups.Equals(elem.NumberOfInputFilterConfigurationGroups) ||
                !NumberOfInputLatchConfigurationGroups.Equals(elem.NumberOfInputLatchConfigurationGroups))
            {
                return false;
            }
            // The latch is compared only when both sides have one.
            if (inputLatch_ != null && elem.inputLatch_ != null && !inputLatch_.Equals(elem.inputLatch_))
            {
                    return false;
            }
            if (inputFilters_.Count != elem.inputFilters_.Count)
            {
                return false;
            }
            // Filters must match one by one, in order.
            for (int i = 0; i < inputFilters_.Count; i++)
            {
                if (!inputFilters_[i].Equals(elem.inputFilters_[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public override void FromPacket(OptimusReader reader)
        {
            reader.BaseStream.Seek(m_Embedded.GetConfigElement().AddressOffset * 2, System.IO.SeekOrigin.Begin);

            // The latch count comes before the filter count, as ToPacket writes them. A changed
            // latch count creates a fresh latch and a changed filter count rebuilds the
            // collection; an unchanged count keeps the existing objects, which are then
            // overwritten.
            this.NumberOfInputLatchConfigurationGroups = reader.ReadByte();
            this.NumberOfInputFilterConfigurationGroups = reader.ReadByte();
            // Entries are read into the existing filter objects in place, then into the latch if
            // one exists.
            for (int i = 0; i < this.inputFilters_.Count; i++)
                this.inputFilters_[i].FromPacket(reader);
            if (inputLatch_ != null)
                this.inputLatch_.FromPacket(reader);
		}

        public override void ToPacket(OptimusWriter writer)
        {
            // Refuses to write when the shared controller is a Micro810 or Micro820, or when
            // ControllerData names either family, compared without regard to case.
            if (DeviceInfo.Instance.Controller != null &&
                (DeviceInfo.Instance.Controller.IsMicro810() || 
                 DeviceInfo.Instance.Controller.IsMicro820()))
            {
                throw new ApplicationException("EmbeddedIODataElement830 is expected, but EmbeddedIODataElement810 used");
            }
            if (ControllerData != null && 
                (ControllerData.ProductFamilyName.Equals("Micro810", StringComparison.CurrentCultureIgnoreCase) ||
                 ControllerData.ProductFamilyName.Equals("Micro820", StringComparison.CurrentCultureIgnoreCase)))                 
            {
                throw new ApplicationException("EmbeddedIODataElement830 is expected, but EmbeddedIODataElement810 used");
            }

            // With no filters and no latch groups, nothing is written and ConfigObj is picked up
            // as 0.
            bool hasData = this.NumberOfInputFilterConfigurationGroups + this.NumberOfInputLatchConfigurationGroups > 0;
            this.fixup_.PickupBreadcrumb(FixupTable.eSubElement.ConfigObj, hasData ? (UInt16)writer.Count : (UInt16)0);
            if (hasData)
            {
                writer.Add(this.NumberOfInputLatchConfigurationGroups);
                writer.Add(this.NumberOfInputFilterConfigurationGroups);

                // Filters are written first and the latch last, matching the order FromPacket
                // reads.
                foreach (InputFilterConfigurationElement c in inputFilters_)
                {
                    c.ToPacket(writer);
                }
                if (inputLatch_ != null)
                    inputLatch_.ToPacket(writer);
            }
        }

        public Byte NumberOfInputLatchConfigurationGroups 
        { 
            get
            {
                return m_NumberOfInputLatchConfigurationGroups;
            }
            set
            {
                // Only a change resets the latch; setting the same count keeps the current latch
                // and its values.
                if (m_NumberOfInputLatchConfigurationGroups != value)
                {
                    m_NumberOfInputLatchConfigurationGroups = value;
                    ResetInputGroups(CONFIG_GROUPS_ID_LATCH, value);
                }
            }
        }

        /// <summary>
        /// The value is derived from the InputFilters collection and is left out of XML. The setter
        /// changes the size only through ResetInputGroups, which rejects more than the controller's
        /// filter groups when a controller is known.
        /// </summary>
        [XmlIgnore()]
        public Byte NumberOfInputFilterConfigurationGroups 
        { 
            get
            {
                return (Byte)this.inputFilters_.Count;
            }
            set
            {
                if (inputFilters_.Count != value)
                {
                    ResetInputGroups(CONFIG_GROUPS_ID_FILTER, value);
                }
            }
        }

        [TypeConverter(typeof(InputCollectionConvert<InputFilterCollection, InputFilterConfigurationElement>))]
        public InputFilterCollection InputFilters               
        {
            get
            {
                return this.inputFilters_;
            }
            set
            {
                this.inputFilters_ = value;
            }
        }

        /// <summary>
        /// Setting the latch here does not change NumberOfInputLatchConfigurationGroups.
        /// </summary>
        public InputLatchConfigurationElement InputLatch
        {
            get
            {
                return this.inputLatch_;
            }
            set
            {
                this.inputLatch_ = value;
            }
        }
    }
}
