/*
 * Reads the rating code and rating options of a DPI device over the owner's connection and stores
 * them on the owner as one FullRatingData stamped with the current UTC time. Read does the work
 * synchronously under a task token, and BeginRead runs the same Read as a long task and reports
 * the outcome through a callback. The static message builders and parsers are shared, and the
 * write adapter reuses the options message. Both requests address class 0x2F, instance 0:
 * attribute 3 for the code and attribute 5 for the options.
 */
using LORLEVEX.Utilities.Message;
using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core.UseComm;

namespace LORLEVEX.Model.DPI.RatingTable
{
    public class FullRatingDataDpiReadAdapter : ILongReadable, IReadable
    {
        #region Instance Data

        private IDpiRatingManagement m_owner;
        private IConnection m_comm;

        #endregion

        #region Initialization and Read Methods

        public FullRatingDataDpiReadAdapter(IDpiRatingManagement owner)
        {
            m_owner = owner;
            m_comm = owner.Manager.Connection;
        }

        public void Read(TaskToken token, UpdatedDataSet updater)
        {
            // The code is read before the options; each read is synchronous, so the second message
            // is sent only after the first reply is parsed. A failed read ends the task with its
            // result.
            uint ratingCode = ReadRatingCode().GetIfValid(token);

            byte ratingOptions = ReadRatingOptions().GetIfValid(token);

            // stuff in the data to be returned
            {
                // GetData wraps the new value with a UTC timestamp and SetData records it through
                // the updater, so code and options are stored together only after both reads got
                // past GetIfValid.
                var data = m_owner.GetData(new FullRatingData(ratingCode, ratingOptions), DateTime.UtcNow);
                m_owner.SetData(data, updater);
            }
        }

        private Response<byte> ReadRatingOptions()
        {
            byte port = m_owner.Manager.Port.Number;
            bool virtualPort = m_owner.Manager.IsVirtualDevice;
            return m_comm.BasicSyncRead<byte>(GetReadRatingOptionsMessage(port, virtualPort), TryParseRatingOptionsData);
        }

        private Response<uint> ReadRatingCode()
        {
            byte port = m_owner.Manager.Port.Number;
            bool virtualPort = m_owner.Manager.IsVirtualDevice;
            return m_comm.BasicSyncRead<uint>(GetReadRatingCodeMessage(port, virtualPort), TryParseRatingCodeData);
        }



        #endregion

        #region Code for ILongReadable implementation

        /// <summary>
        /// Read sends two messages per call, code then options, and the ratio reported here is 2.
        /// </summary>
        public uint MessageRatio { get { return 2; } }


        /// <summary>
        /// A null callback throws before any work starts. Otherwise Read runs as a long task, its
        /// outcome becomes a Result, and the callback gets the caller's userToken, that result and
        /// the updater. The token is disposed only after the callback returns.
        /// </summary>
        public async void BeginRead(UpdatedDataSet updater, object userToken, Action<Response<UpdatedDataSet>> callback)
        {
            if (callback.IsNull())
            { throw new ArgumentNullException(nameof(callback)); }

            using (TaskToken token = new TaskToken())
            {
                Result readResult = await LongTask.StartAction<UpdatedDataSet>(Read, token, updater).AsResult(false);
                callback(new Response<UpdatedDataSet>(userToken, readResult, updater, DateTime.UtcNow));
            }
        }

        #endregion

        #region Static Read Methods



        public static DpiMessage GetReadRatingOptionsMessage(byte portNumber, bool virtualPort)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 0x2F,
                InstanceNumber = 0,
                AttributeNumber = 5,
                Priority = MessagePriority.Low
            };
        }

        /// <summary>
        /// The size check on the remaining bytes must pass before anything is read; then one byte
        /// is taken and startIndex moves by one. On failure value stays 0 and startIndex is
        /// unchanged.
        /// </summary>
        public static Result TryParseRatingOptionsData(byte[] data, ref int startIndex, out byte value)
        {
            value = 0;
            Result result = DpiParsing.VerifyMinMaxSize(data, startIndex, 1, 1);
            if (result.IsSuccess())
            {
                value = data[startIndex];
                startIndex++;
            }
            return result;
        }


        public static DpiMessage GetReadRatingCodeMessage(byte portNumber, bool virtualPort)
        {
            return new DpiMessage
            {
                ServiceType = DpiService.DpiGet,
                Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
                ClassNumber = 0x2F,
                InstanceNumber = 0,
                AttributeNumber = 3,
                Priority = MessagePriority.Low
            };
        }

        /// <summary>
        /// Uses the same pattern with four bytes, decoded by BitConverter in the machine's byte
        /// order. For example, startIndex 2 takes bytes 2 to 5 and leaves startIndex at 6.
        /// </summary>
        public static Result TryParseRatingCodeData(byte[] data, ref int startIndex, out uint value)
        {
            value = 0;
            Result result = DpiParsing.VerifyMinMaxSize(data, startIndex, 4, 4);
            if (result.IsSuccess())
            {
                value = BitConverter.ToUInt32(data, startIndex);
                startIndex += 4;
            }
            return result;
        }

        #endregion
    }

}
