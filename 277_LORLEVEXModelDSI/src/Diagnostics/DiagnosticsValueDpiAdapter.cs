namespace LORLEVEX.Model.DSI.Diagnostics
{
    using System;
    using System.Linq;
    using System.Text;
    using Core;
    using DPI;
    using DSI.Parameters;
    using StdDrive;
    using Utilities;
    using Utilities.Message;

    /// <summary>
    /// Adapter for reading and writing the values of Diagnostics parameters
    /// </summary>
    /// <remarks>
    /// I would have thought the adapter should be completely outside the model.  But
    /// then the model would need notifications for it to update its cache, receipt
    /// of messages and all that stuff connection has to do.  The fact is,
    /// a Dsi Parameter is a heavyweight concept that gives us a lot of ways
    /// to communicate with the controller and cache its data.  We'll take advantage
    /// of it in the model.
    /// 
    /// There would probably be a benefit in having DpiParameter messages
    /// intelligent enough to parse themselves and validate messages.  It could
    /// make the adapters thinner.
    /// </remarks>
    public class DiagnosticsValueDpiAdapter : DsiItemWriteTranslator<DsiInternalValue>
    {
        public DiagnosticsValueDpiAdapter(
            IDsiParameterInternalValue owner,
            IConnection connection)
            : base(owner, connection)
        {
        }

        /// <summary>
        /// Utility function to conver a number to a byte array in the ordering used by Dpi
        /// </summary>
        /// <param name="value">Number to convert</param>
        /// <returns>Bytes for transfer.</returns>
        public static byte[] GetBytes(DsiInternalValue value)
        {
            // The cast to ushort keeps only the low 16 bits, and BitConverter uses the machine's
            // byte order, which is little-endian on the usual Windows targets, so 0x1234 gives the
            // bytes 0x34, 0x12.
            return BitConverter.GetBytes((ushort) value.Value);
        }

        /// <summary>
        /// Function to try parsing message data for the internal value of a parameter
        /// </summary>
        /// <param name="data">Data to parse (byte buffer from response)</param>
        /// <param name="translatorToken">Token to help parse data.</param>
        /// <param name="startIndex">Index of first byte to parse.  Next byte after parsed data on return</param>
        /// <param name="value">Data parsed</param>
        /// <returns><c>true</c> if parsing succeeds</returns>
        protected override Result TryParseData(
            byte[] data,
            object translatorToken,
            ref int startIndex,
            out DsiInternalValue value)
        {
            var owner = (IDsiParameterInternalValue) Owner;
            // Parsing is shared with ordinary parameters and follows the parameter type taken from
            // the item's own descriptor.
            return ParametersValueDpiAdapter.TryParseData(
                data, owner.ParameterItem.Descriptor.Data.Value.ParameterType, ref startIndex, out value);
        }

        /// <summary>
        /// Method to initialize the <see cref="DpiItemWriteTranslator{TDsiData}"/> for writing the parameter value
        /// </summary>
        /// <param name="value">Value to write</param>
        /// <param name="translatorToken">Token to keep data used for translation from one method to the other.
        /// For this method, always return <c>null</c> and never use the parameter.</param>
        /// <returns>Message to send to controller</returns>
        protected override OnlineMessage InitWrite(DsiInternalValue value, out object translatorToken)
        {
            // Don't need a token
            translatorToken = null;

            // Create an appropriate DPI message
            var owner = (IDsiParameterInternalValue) Owner;
            // The write starts from the same message as a read and then has its service type and
            // payload replaced, so port and instance addressing match the read exactly.
            var message = DPI.Diagnostics.DiagnosticsValueDpiAdapter.GetReadMessage(
                owner.Manager.PortNumber, false, owner.ParameterItem.Instance);

            // Higher priority than data in browse screen
            message.Priority = MessagePriority.High;

            // Convert the int value to little-endian bytes.
            message.ServiceType = DpiService.DpiSet;
            // Two bytes of payload, whatever the parameter type, because of the ushort cast in
            // GetBytes.
            message.ServiceData = GetBytes(value);
            return message;
        }

        /// <summary>
        /// Method to initialize the <see cref="DpiItemWriteTranslator{TDsiData}"/> for reading the parameter value
        /// </summary>
        /// <param name="translatorToken">Token to keep data used for translation from one method to the other.
        /// For this method, always return <c>null</c> and don't use the parameter.</param>
        /// <returns></returns>
        protected override OnlineMessage InitRead(out object translatorToken)
        {
            // Don't need a token
            translatorToken = null;

            var owner = (IDsiParameterInternalValue) Owner;
            return DPI.Diagnostics.DiagnosticsValueDpiAdapter.GetReadMessage(
                owner.Manager.PortNumber, false, owner.ParameterItem.Instance);
        }

        /// <summary>
        /// On an illegal-operation-code error this reads the drive's diagnostic instance count once
        /// and, if that succeeds, sends the read a single time more. Any other result goes straight
        /// to the base class.
        /// </summary>
        protected override Result InterpretRead(OnlineResponseMessage response, object translatorToken, out DsiInternalValue value)
        {
            // A null here means the response carries no DPI result, and the retry path is skipped.
            var result = response.Result as DpiResult;

            // If try-reading a full parameter fails with illegal operation code, the drive
            // is probably going offline or doesn't support the operation.  I know of two cases.
            // 1. Not connected to drive
            // 2. When reprogramming firmware, the drive is transitioning offline.
            // So we won't reread.  Otherwise try the handshake over again for stability.
            if( result.IsNotNull() && result.ErrorCode == DpiError.ServiceNotValid )
            {
                // The cast assumes the owner also implements IDsiOnlineReadFull. An owner that
                // does not would throw here.
                var owner = (IDsiOnlineReadFull) Owner;

                // Don't try reset after the first one (this might result in an infinite loop:
                // goes online on one connection, but has to reload (here) every time.
                var read = 
                    DsiExtensions.BasicSyncRead<ushort>(
                        Connection,
                        DPI.Diagnostics.DiagnosticsDefinitionDpiAdapter.MessageReadNumberInstances(
                            owner.Manager.PortNumber, false),
                        DpiParsing.TryGetUInt16).Result;

                // If the drive cannot even report its instance count, that failure is returned in
                // place of the first response, and value stays null.
                if( !read.IsSuccess() )
                {
                    MessageHelper.AppendOriginalMessageToLog(read, response.OriginalMessage);

                    value = null;
                    return read;
                }

                object token;
                // The second attempt happens only once, with no loop, so a drive that keeps
                // rejecting the read cannot cause endless retries. Its response replaces the first
                // one.
                response = Connection.SendSyncIfValid(InitRead(out token));
            }

            return base.InterpretRead(response, translatorToken, out value);
        }
    }
}
