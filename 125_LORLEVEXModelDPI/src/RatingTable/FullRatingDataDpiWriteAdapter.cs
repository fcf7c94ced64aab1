/*
 * Writes FullRatingData to a DPI device by turning the rating-options read message into a set
 * request; only the options byte is sent, and the rating code is never written. Reading and
 * parsing through this translator throw NotSupportedException, so it serves writes only.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core.UseComm;

namespace LORLEVEX.Model.DPI.RatingTable
{
    public class FullRatingDataDpiWriteAdapter : DpiItemWriteTranslator<FullRatingData>
    {
        #region Constructor and Initialization Methods

        public FullRatingDataDpiWriteAdapter(IDpiRatingManagement owner, IConnection connection)
            : base(owner, connection)
        { }

        #endregion

        #region Write Only Options

        protected override OnlineMessage InitWrite(FullRatingData value, out object translatorToken)
        {
            // Owner.Manager must implement IDpiRatingTableClass, or the cast throws
            // InvalidCastException. Priority is raised from Low to Normal, and the one-byte
            // payload carries value.RatingOptions.
            IDpiRatingTableClass dpiProperties = (IDpiRatingTableClass)Owner.Manager;
            translatorToken = null;
            DpiMessage message = FullRatingDataDpiReadAdapter.GetReadRatingOptionsMessage(dpiProperties.Port.Number, dpiProperties.IsVirtualDevice);
            message.Priority = MessagePriority.Normal;
            message.ServiceType = DpiService.DpiSet;
            message.ServiceData = new byte[] { value.RatingOptions };
            return message;
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out FullRatingData value)
        {
            throw new System.NotSupportedException();
        }
        #endregion

        #region Read Only Options

        protected override OnlineMessage InitRead(out object translatorToken)
        {
            throw new System.NotSupportedException();
        }
        #endregion


    }
}
