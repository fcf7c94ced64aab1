using System;
using System.Linq;


namespace LORLEVEX.Model.Core
{
    /// <summary>
    /// Specifies how WriteData should operate. Also used in NativeSetData.
    /// </summary>
    [Flags]
    public enum WriteOptions : uint
    {
        /// <summary>
        /// Only for StopOffline: No options apply.
        /// </summary>
        None = 0,
        /// <summary>
        /// Send to transport only if must write to db.
        /// </summary>
        NotifySideEffects = 1 << 0,
        /// <summary>
        /// Send to transport only if write to db fails.
        /// </summary>
        NotifyWriteFailure = 1 << 1,
        /// <summary>
        /// Only test CanWrite for some module.
        /// </summary>
        TestCanWrite = 1 << 2,
        /// <summary>
        /// Only test validation results (other options are ignored).
        /// </summary>
        TestValidate = 1 << 3,
        /// <summary>
        /// Allow writing to the pending module.
        /// </summary>
        AllowWriteToPending = 1 << 4,
        /// <summary>
        /// Write to some module's model.
        /// </summary>
        AllowWriteToModel = 1 << 5,
        /// <summary>
        /// Write to some module's online.
        /// </summary>
        AllowWriteToOnline = 1 << 6,
        /// <summary>
        /// If true write failures will cause another write on next poll, unless TestWriteable.
        /// Used when data comes from transport. When data comes from user will still fail.
        /// </summary>
        RetryLoop = 1 << 7,
        /// <summary>
        /// The standard operation.
        /// </summary>
        WriteOperation = AllowWriteToModel | AllowWriteToOnline | RetryLoop,
        /// <summary>
        /// A "live" write operation.
        /// </summary>
        WriteGui = 0x7F,
        /// <summary>
        /// A "live" write operation that's not "mid edit".
        /// </summary>
        WriteGuiFinal = 0x6F,
        /// <summary>
        /// A "live" write operation that's "mid edit".
        /// </summary>
        WriteGuiMidEdit = TestValidate | AllowWriteToPending
    }
}
