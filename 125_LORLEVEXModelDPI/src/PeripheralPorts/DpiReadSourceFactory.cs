/*
 * Creates one DPI adapter for each kind of peripheral-port value. Each method wraps the given
 * owner in a new adapter bound to owner.Manager.Connection, so every call returns a fresh object
 * and the adapters share nothing. The three mask getters differ only in the attribute their
 * adapter reads and writes. The reference/feedback getters differ in record layout and addressing.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    public class DpiReadSourceFactory : IReadSourceFactory
    {
        public IWritable<PortMaskFlags> GetActiveWriteMaskReaderWriter(IDpiMaskActiveValue owner)
        {
            return new WriteMaskActiveDpiAdapter(owner, owner.Manager.Connection);
        }

        public IWritable<PortMaskFlags> GetActiveLogicMaskReaderWriter(IDpiMaskActiveValue owner)
        {
            return new LogicMaskActiveDpiAdapter(owner, owner.Manager.Connection);
        }

        public IWritable<PortMaskFlags> GetActivePortMaskReaderWriter(IDpiMaskActiveValue owner)
        {
            return new PortMaskActiveDpiAdapter(owner, owner.Manager.Connection);
        }

        public IReadable GetClassReferenceFeedbackAdapter(IDpiReferenceAndFeedbackValue owner)
        {
            return new ClassReferenceFeedbackDpiAdapter(owner, owner.Manager.Connection);
        }

        public IReadable GetSIClassReferenceFeedbackAdapter(IDpiSIClassReferenceAndFeedbackValue owner)
        {
            return new SIReferenceFeedbackDpiAdapter(owner, owner.Manager.Connection);
        }

        public IReadable GetItemReferenceFeedbackAdapter(IDpiItemReferenceAndFeedbackValue owner)
        {
            return new ItemReferenceFeedbackDpiAdapter(owner, owner.Manager.Connection);
        }

        /// <summary>
        /// The access level travels as a single byte that is read from and written to the owner's
        /// port instance.
        /// </summary>
        public IWritable<byte> GetAccessLevelReaderWriter(IDpiAccessLevelValue owner)
        {
            return new ItemAccessLevelDpiAdapter(owner, owner.Manager.Connection);
        }

        public IReadable GetManualReferenceInformationAdapter(IDpiManualReferenceInformationValue owner)
        {
            return new ManualReferenceInfoDpiAdapter(owner, owner.Manager.Connection);
        }

        /// <summary>
        /// The returned adapter only writes; its read and parse overrides throw
        /// NotSupportedException.
        /// </summary>
        public IWritable<UserSetCommandData> GetUserSetCommandWriter(IDpiUserSetCommandValue owner)
        {
            return new UserSetCommandDpiAdapter(owner, owner.Manager.Connection);
        }

        public IReadable GetPortAllocationAdapter(IDpiPortAllocationValue owner)
        {
            return new ItemPortAllocationDpiAdapter(owner, owner.Manager.Connection);
        }
    }
}
