using LORLEVEX.Utilities.Message;
using LORLEVEX.Utilities;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.StdDrive.Properties;
using System;

namespace LORLEVEX.Model.StdDrive.Node
{
    /// <summary>
    /// Class that handles reading the processor type from an drive connection.
    /// </summary>
    public class ProcessorTypeDpiAdapter
    {
        #region Methods

        /// <summary>
        /// Read the processor type.
        /// </summary>
        /// <param name="connection">Connection to the device.</param>
        /// <returns>Processor type.</returns>
        public static Response<DraroVioProcessorTypes> ReadProcessorType(IConnection connection)
        {
            try
            {
                DraroVioProcessorTypes enumVal;

                // Try to grab the processor type.
                OnlineResponseMessage response = connection.SendSyncIfValid(ProcessorTypeMessage());

                // A failed send keeps its original error details but has its header replaced so
                // callers see one consistent title.
                if (!response.Result.IsSuccess())
                {
                    response.Result.Header = Resources.CantGetProcessorType;
                    return new Response<DraroVioProcessorTypes>(response.Result);
                }

                // A valid reply needs at least four bytes, with byte 0 zero and byte 1 0xEE; the
                // type is taken from byte 3. Anything shorter or with other leading bytes is
                // reported as bad data.
                if (response.Data.Length <= 3 || response.Data[0] != 0 || response.Data[1] != 0xEE)
                {
                    return new Response<DraroVioProcessorTypes>(new Result("returned data is bad or has error", Resources.CantGetProcessorType, string.Empty));
                }

                // Convert the into a return value that we can use.
                enumVal = (DraroVioProcessorTypes)response.Data[3];

                // Return an ok response.
                return new Response<DraroVioProcessorTypes>(enumVal, response.ReceiveTimeStamp);
            }

            // On exceptions, return the exception as a result.
            catch (Exception exc)
            {
                // Exceptions are logged and turned into a failed response, so this method does not
                // throw to its caller.
                Logger.Instance.Error("Unexpected exception: GetProcessorType", exc);
                return new Response<DraroVioProcessorTypes>(exc.GetAsResult());
            }
        }

        /// <summary>
        /// Builds the PCCC request whose reply is parsed by ReadProcessorType; command 0x06 with
        /// one data byte 0x03.
        /// </summary>
        public static PcccMessage ProcessorTypeMessage()
        {
            PcccMessage readProcessTypeMessage = new PcccMessage();
            readProcessTypeMessage.CMD = 0x06;
            readProcessTypeMessage.Data = new byte[1] { 0x03 };

            return readProcessTypeMessage;
        }

        #endregion
    }
}
