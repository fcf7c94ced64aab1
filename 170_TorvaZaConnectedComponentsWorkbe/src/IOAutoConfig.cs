/*
 * Reads a device file that lists IO objects of several kinds. FromPacket reads a header and then
 * one IOObjectStructureElement per object, tallying the objects by their type code. It uses those
 * tallies to size and read the embedded, expansion and universal-port entry arrays, which follow
 * in that order. After the reads finish it raises OnIOAutoConfigChange with a DataChanged hint.
 * Equals compares the base fields, the header values and all four arrays, while GetHashCode
 * returns a constant.
 */
namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel
{
    using System;
    using System.IO;
    using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
    using TorvaZa.ConnectedComponentsWorkbench.Utilities;
    using System.ComponentModel;
    using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationServiceInterface;
    using SELDALOR.AutomationInterface.Micro800.Types.DeviceInfo;
    using System.Collections.Generic;

    /// <summary>
    /// IO Auto Configuration
    /// </summary>
    [TypeVersion("9.0")]
    [Serializable]
    public sealed class IOAutoConfig : CIPFile
    {
        #region Events

        public delegate void IOConfigChangeHandler(Object obj, DataModelEventArgs eventArg);

        /// <summary>
        /// Raised only at the end of a FromPacket call that completes; a parse that throws partway
        /// raises nothing.
        /// </summary>
        public event IOConfigChangeHandler OnIOAutoConfigChange;
        #endregion

        #region Constructor

        /// <summary>
        /// Default Constructor
        /// </summary>
        public IOAutoConfig() : this(null)
        {          
        }        

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data">IdeviceData Interface</param>
        public IOAutoConfig(IMicro800Data data) 
                        : base(323, 0u, data)
        {
            // The arrays stay null until FromPacket allocates them, and Equals compares them in
            // that state as well.
            this.AutoConfigFileSize = 0;
            this.AutoConfigNumberOfObjects = 0;
            this.AutoIOObjectStructureElements = null;
            this.AutoEmbeddedIOStructureElements = null;
            this.AutoExpansionIOStructureElements = null;
            this.AutoUniversalPortIOStructureElements = null;

            // Zeroed tallies mean a fresh instance describes no modules of any kind.
            this.InitializeCounters();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets/Sets AutoConfigFileSize
        /// </summary>
        public UInt16 AutoConfigFileSize { get; set; }

        /// <summary>
        /// Gets/Sets AutoConfigNumberOfObjects
        /// </summary>
        public UInt16 AutoConfigNumberOfObjects { get; set; }

        /// <summary>
        /// Gets/Sets AutoIOObjectStructureElements
        /// </summary>
        public IOObjectStructureElement[] AutoIOObjectStructureElements { get; set; }

        /// <summary>
        /// Gets/Sets AutoEmbeddedIOStructureElements
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public AutoEmbeddedIOConfigurationStructureElement[] AutoEmbeddedIOStructureElements { get; set; }

        /// <summary>
        /// Gets/Sets AutoExpansionIOStructureElements
        /// </summary>
        public AutoExpansionIOConfigurationStructureElement[] AutoExpansionIOStructureElements { get; set; }

        /// <summary>
        /// Gets/Sets AutoUniversalPortIOStructureElements
        /// </summary>
        public AutoUniversalPortIOConfigurationStructureElement[] AutoUniversalPortIOStructureElements { get; set; }

        #endregion

        #region Methods
        /// <summary>
        /// Get the guid
        /// </summary>
        /// <returns>Unique Guid</returns>
        public override Guid GetGuid()
        {
            return SuperTDBConstants.GUID_IOAutoConfig;
        }

        /// <summary>
        /// enumeration for IO type
        /// </summary>
        public enum eIOType
        {
            /// <summary>
            /// These values are the same type codes that CountIOObjectsByType switches on.
            /// </summary>
            Embedded = 0,
            Expansion = 1,
            UniversalPort = 2,
            ExpansionTerminator = 4,
        }

        /// <summary>
        /// Fill IO available for that control from fields
        /// </summary>
        /// <param name="cmd">CIP Command</param>
        /// <param name="data">Response data</param>
        public override void FromPacket(ICIPServiceCommand cmd, byte[] data)
        {
            // Null and empty buffers are rejected before any stream is opened.
            if (data == null)
            {
                throw new ArgumentNullException("IOAutoConfig.FromPacket(byte[] data");
            }

            if (data.Length == 0)
            {
                throw new ArgumentException("IOAutoConfig.FromPacket(byte[] data");
            }

            using (MemoryStream ms = new MemoryStream(data))
            {
                using (OptimusReader reader = new OptimusReader(ms, SuperTDB.Instance.IsBigEndianController))
                {
                    // AutoConfigFileSize is stored and compared in Equals, but it does not limit
                    // the reads.
                    this.AutoConfigFileSize = reader.ReadUInt16();

                    this.AutoConfigNumberOfObjects = reader.ReadUInt16();

                    // The tallies are reset before the header loop, so parsing a second packet
                    // does not add to the counts from the first.
                    this.InitializeCounters();

                    this.AutoIOObjectStructureElements = new IOObjectStructureElement[this.AutoConfigNumberOfObjects];

                    for (int i = 0; i < this.AutoConfigNumberOfObjects; i++)
                    {
                        // Each header starts as an Embedded type with zero arguments; its type
                        // code is then read from the data and tallied.
                        this.AutoIOObjectStructureElements[i] = new IOObjectStructureElement(null, IOObjectStructureElement.eIOType.Embedded, 0);
                        this.AutoIOObjectStructureElements[i].FromPacket(reader);
                        this.CountIOObjectsByType(this.AutoIOObjectStructureElements[i].IOObjectType);
                    }

                    // The three entry blocks follow the headers in the fixed order embedded,
                    // expansion, universal port, and each is sized by its tally. For example,
                    // headers of types 0, 1, 1 and 4 produce one embedded entry, two expansion
                    // entries and no universal-port entries.
                    this.AutoEmbeddedIOStructureElements = new AutoEmbeddedIOConfigurationStructureElement[this.countEmbeddedModules_];

                    for (int i = 0; i < this.countEmbeddedModules_; i++)
                    {
                        this.AutoEmbeddedIOStructureElements[i] = new AutoEmbeddedIOConfigurationStructureElement();
                        this.AutoEmbeddedIOStructureElements[i].FromPacket(reader);
                    }

                    this.AutoExpansionIOStructureElements = new AutoExpansionIOConfigurationStructureElement[this.countExpansionModules_];

                    for (int i = 0; i < this.countExpansionModules_; i++)
                    {
                        this.AutoExpansionIOStructureElements[i] = new AutoExpansionIOConfigurationStructureElement();
                        this.AutoExpansionIOStructureElements[i].FromPacket(reader);
                    }

                    this.AutoUniversalPortIOStructureElements = new AutoUniversalPortIOConfigurationStructureElement[this.countUniversalPortModules_];

                    for (int i = 0; i < this.countUniversalPortModules_; i++)
                    {
                        this.AutoUniversalPortIOStructureElements[i] = new AutoUniversalPortIOConfigurationStructureElement();
                        this.AutoUniversalPortIOStructureElements[i].FromPacket(reader);
                    }
                    // The null check skips the raise when no handler is attached. Because the
                    // event fires after all arrays are filled, handlers see the finished state.
                    if (OnIOAutoConfigChange != null)
                    {
                        var eventArg = new DataModelEventArgs(DataModelEventArgs.eHint.DataChanged);
                        OnIOAutoConfigChange(this, eventArg);
                    }

                }
            }
        }

        /// <summary>
        /// Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>Hash code value for type</returns>
        public override int GetHashCode()
        {
            // A constant keeps equal objects hashing alike whatever their fields hold, but every
            // instance lands in the same hash bucket.
            return 0;
        }

        /// <summary>
        /// Determines whether object specified is equal to current object.
        /// </summary>
        /// <param name="obj">object to compare</param>
        /// <returns>True, if both objects are equal, otherwise; false</returns>
        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(this, obj))
            {
                return true;
            }

            bool isEqual = false;

            // base.Equals must pass before the header values and the four arrays are compared.
            if (base.Equals(obj))
            {
                IOAutoConfig cfg = obj as IOAutoConfig;
                if (cfg != null)
                {
                    isEqual = this.AutoConfigFileSize == cfg.AutoConfigFileSize &&
                this.AutoConfigNumberOfObjects == cfg.AutoConfigNumberOfObjects &&
                Utility.ArrayCompare(this.AutoIOObjectStructureElements, cfg.AutoIOObjectStructureElements) &&
                Utility.ArrayCompare(this.AutoEmbeddedIOStructureElements, cfg.AutoEmbeddedIOStructureElements) &&
                Utility.ArrayCompare(this.AutoExpansionIOStructureElements, cfg.AutoExpansionIOStructureElements) &&
                Utility.ArrayCompare(this.AutoUniversalPortIOStructureElements, cfg.AutoUniversalPortIOStructureElements);
                }
            }

            return isEqual;
        }

        /// <summary>
        /// These tallies are filled while FromPacket reads the headers, then size the entry arrays,
        /// and keep their values after the parse.
        /// </summary>
        private int countEmbeddedModules_ { get; set; }

        private int countExpansionModules_ { get; set; }

        private int countUniversalPortModules_ { get; set; }

        private int countExpansionTerminator_ { get; set; }

        private void InitializeCounters()
        {
            this.countEmbeddedModules_ = 0;
            this.countExpansionModules_ = 0;
            this.countUniversalPortModules_ = 0;
            this.countExpansionTerminator_ = 0;
        }

        /// <summary>
        /// Codes outside 0, 1, 2 and 4 match no case and are not counted, so no entry is read for
        /// them.
        /// </summary>
        private void CountIOObjectsByType(UInt16 type)
        {
            switch (type)
            {
                case 0:
                    this.countEmbeddedModules_++;
                    break;
                case 1:
                    this.countExpansionModules_++;
                    break;
                case 2:
                    this.countUniversalPortModules_++;
                    break;
                case 4:
                    this.countExpansionTerminator_++;
                    break;
            }
        }

        /// <summary>
        /// Only run-mode upload yields info, listing GUID_Upload with the value 3; any other kind
        /// returns null.
        /// </summary>
        public override IUploadDownloadInfo GetUploadDownloadInfo(eUploadDownload uploadDownloadType)
        {
            IUploadDownloadInfo rtn = null;
            if (uploadDownloadType == eUploadDownload.UploadRunmode)
            {
                rtn = new UploadDownloadInfo(eUploadDownload.UploadRunmode,
                    new List<Guid> { SuperTDBConstants.GUID_Upload },
                    3);
            }

            return rtn;
        }

        #endregion
    }
}
