/*
 * Reads the reference-and-feedback record of one item, addressed by the item's PortInstance. It
 * decodes the reply with the same 52-byte parser as the class-level adapter. The path is always
 * port 0 on a non-virtual device.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.PeripheralPorts
{
    public class ItemReferenceFeedbackDpiAdapter : DpiItemTranslator<ReferenceAndFeedbackInformation>
    {
        #region Constructors
        public ItemReferenceFeedbackDpiAdapter(IDpiItemReferenceAndFeedbackValue owner, IConnection connection)
            : base(owner, connection)
        {
        }

        /// <summary>
        /// Differs from the class-level request in its attribute (0x03 rather than 0x0B) and in
        /// using the given instance number instead of 0.
        /// </summary>
        public static DpiMessage GetReadMessage(ushort instanceNumber)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(0, false),
                ClassNumber = 0x02,
                InstanceNumber = instanceNumber,
                AttributeNumber = 0x03,
                Priority = MessagePriority.Normal
            };
        }
        #endregion

        #region Protected Methods
        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out ReferenceAndFeedbackInformation value)
        {
            return ClassReferenceFeedbackDpiAdapter.TryParseData(data, ref startIndex, out value);
        }

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            translatorToken = null;
            // The instance comes from the owner's Item, so the owner must be an
            // IDpiItemReferenceAndFeedbackValue or the cast throws.
            return GetReadMessage(((IDpiItemReferenceAndFeedbackValue)Owner).Item.PortInstance);
        }
        #endregion
    }
}
