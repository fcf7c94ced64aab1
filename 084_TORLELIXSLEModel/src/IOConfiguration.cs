/*
 * Keeps one IOParams entry per I/O terminal and converts between those entries and the flat byte
 * buffer that the base class exchanges through ConfigData. The getter packs the entries into a
 * buffer in terminal order. The setter, once the incoming buffer passes the base class check,
 * rebuilds every entry from that buffer. Single entries can be read and replaced by index, reset
 * to defaults, or written to the debug log.
 */
namespace TORLELIX.SLE.Model
{
    using System;
    using TORLELIX.SLE.Interfaces;
    using TORLELIX.ModelInterface.Common;

    /// <summary>
    /// Contains information about SafetyIOConfiguration.
    /// </summary>
    public class IOConfiguration : SafetyLogicEditorFileConfig, IIOConfiguration
    {

        /// <summary>
        /// Gets or sets TerminalCount
        /// </summary>
        public int TerminalCount { get; private set; }

        #region private fields

        /// <summary>
        /// Holds one entry per terminal and always has exactly TerminalCount slots, because the
        /// constructor sizes it and nothing resizes it later.
        /// </summary>
        private IOParams[] configData_;

        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="IOConfiguration" /> class.
        /// </summary>
        /// <param name="terminalCount">The terminal count.</param>
        public IOConfiguration(int terminalCount)
        {
            this.TerminalCount = terminalCount;
            // A zero count gives an empty array and an empty buffer; a negative count makes the
            // array allocation throw.
            this.configData_ = new IOParams[terminalCount];

            // Fills every slot with a default entry so that a ConfigData read right after
            // construction never meets a null slot.
            for (int i = 0; i < terminalCount; i++)
            {
                this.configData_[i] = new IOParams();
            }
        }

        #endregion

        #region properties
        /// <summary>
        /// Gets TotalBufferSize
        /// </summary>
        public override int TotalBufferSize
        {
            // Recomputed on each read; for example, if ParametersCount were 2, four terminals
            // would need an 8-byte buffer.
            get { return this.TerminalCount * IOParams.ParametersCount; }
        }

        /// <summary>
        /// Gets CipFileKey
        /// </summary>
        public override string CipFileKey
        {
            get
            {
                return CIPDefConsts.CIP_IOConfigFileA;
            }
        }

        /// <summary>
        /// Gets or sets ConfigData
        /// </summary>
        public override byte[] ConfigData
        {
            get
            {
                var buffer = new byte[this.TotalBufferSize];
                // Shared write cursor that each copy moves forward, so terminal i lands at i *
                // ParametersCount (terminal 3 at byte 6 in the example above).
                int sourceIndex = 0;

                for (int i = 0; i < this.TerminalCount; i++)
                {
                    var configData = this.configData_[i];
                    BlockCopyBuffer(configData, IOParams.ParametersCount, buffer, ref sourceIndex);
                }

                return buffer;
            }

            set
            {
                // When the check fails, the assignment is ignored and the existing entries stay
                // unchanged.
                if (this.PreCheckConfigData(value))
                {
                    int sourceIndex = 0;

                    for (int i = 0; i < this.TerminalCount; i++)
                    {
                        // Declared as SafetyParams because a ref argument must match the parameter
                        // type exactly.
                        SafetyParams configData = new IOParams();
                        BlockCopyBuffer(value, IOParams.ParametersCount, ref sourceIndex, ref configData);
                        this.configData_[i] = configData as IOParams;
                    }
                }
            }
        }

        #endregion

        #region public methods
        /// <summary>
        /// Sets the terminal param.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <param name="index">The index.</param>
        public void SetTerminalParam(IOParams param, int index)
        {
            // The entry is stored only when PreCheckIndexRange accepts the index, and a null param
            // is stored as given.
            if (this.PreCheckIndexRange(index, this.TerminalCount))
            {
                this.configData_[index] = param;
            }
        }
        #endregion

        #region override methods
        /// <summary>
        /// Clears the config data.
        /// </summary>
        public override void ClearConfigData()
        {
            for (int i = 0; i < this.TerminalCount; i++)
            {
                // Resets each entry to a new default rather than to null, which keeps the non-null
                // slot rule from the constructor.
                this.configData_[i] = new IOParams();
            }
        }

        /// <summary>
        /// Logs the config data.
        /// </summary>
        public override void LogConfigData()
        {
            Logger.Debug("=================== Configure Data for I/O Configuration [Begin] ===================");
            for (int i = 0; i < this.TerminalCount; i++)
            {
                IOParams data = this.configData_[i];

                // A slot can be null only after SetTerminalParam stored a null, and such a slot is
                // skipped here so the log call does not dereference it.
                if (data == null)
                {
                    continue;
                }

                Logger.DebugFormat(
                    "I/O Terminal {0}: Type=0x{1:X2}, Debounce Parameter=0x:{2:X2}", i, data.Type, data.Parameter);
            }

            Logger.Debug("=================== Configure Data for I/O Configuration [End] ===================");
        }

        #endregion

        #region Safety Configuraton specific methods

        /// <summary>
        /// Gets the terminal param.
        /// </summary>
        /// <param name="index">The index.</param>
        /// <returns>The iO parameters</returns>
        /// <exception cref="System.IndexOutOfRangeException">IOParams: The specified index is out of range.</exception>
        public IOParams GetTerminalParam(int index)
        {
            // Unlike SetTerminalParam, an index outside 0 to TerminalCount-1 always throws here
            // rather than passing through PreCheckIndexRange.
            if (index < 0 || index >= this.TerminalCount)
            {
                throw new IndexOutOfRangeException(
                    string.Format(
                        "The specified index {0} is out of the range (count is {1}).", index, this.TerminalCount));
            }

            // Returns the stored instance itself, so changes made by the caller alter this
            // configuration directly.
            return this.configData_[index];
        }

        #endregion
    }
}
