using System;
using System.Collections.Generic;
using System.Globalization;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DPI.Properties;
using static LORLEVEX.Utilities.Message.DpiParsing;

namespace LORLEVEX.Model.DPI.ProcessDisplay
{
    public class ProcessDisplayFullDpiAdapter : DpiItemWriteTranslator<DpiProcessDisplayFullAllInfo>
    {
        public ProcessDisplayFullDpiAdapter(IDpiProcessDisplayReadFull owner, IConnection connection)
            : base(owner, connection)
        { }

        /// <summary>
        /// Picks what format the message is built at based off to the 
        /// unicode support.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="isUnicode"></param>
        /// <returns></returns>
        public static DpiMessage GetReadMessage(IDpiProcessDisplayReadFull source, out bool isUnicode)
        {
            var port = ((IDpiModuleData)source.Owner.Manager).Port.Number;
            var isVirtual = ((IDpiModuleData)source.Owner.Manager).IsVirtualDevice;
            var instance = source.Owner.Instance;
            isUnicode = source.Owner.Manager.IsInternational;

            return GetReadMessage(port, isVirtual, instance, isUnicode);
        }

        /// <summary>
        /// Builds a message to read the Process Display
        /// </summary>
        /// <param name="port">The port the device is on.</param>
        /// <param name="isVirtual">If the device is on a Virtual port.</param>
        /// <param name="instance">The Process Display instance to read.</param>
        /// <param name="isUnicode">If the device has unicode support.</param>
        /// <returns>The constructed read message.</returns>
        public static DpiMessage GetReadMessage(byte port, bool isVirtual, ushort instance, bool isUnicode)
        {
            DpiMessage sendData = new DpiMessage()
            {
                ServiceType = DpiService.DpiGet,
                Path = GetMessagePath(port, isVirtual),
                ClassNumber = 6,
                InstanceNumber = instance,
                AttributeNumber = isUnicode ? (byte)6 : (byte)0,
                Priority = MessagePriority.Low
            };

            return sendData;
        }

        /// <summary>
        /// Try to parse the process display from the raw data based upon 
        /// unicode support.
        /// </summary>
        /// <param name="data">The data read in.</param>
        /// <param name="isUnicode">Does the device support unicode.</param>
        /// <param name="startIndex">Where to start the read at</param>
        /// <param name="value">The process display read.</param>
        /// <returns>The result of doing this operation.</returns>
        public static Result TryParseData(byte[] data, bool isUnicode, ref int startIndex, out DpiProcessDisplayFullAllInfo value)
        {
            Result result;

            value = null;

            if (isUnicode)
            {
                // The Unicode layout is a 2-byte parameter instance, a 2-byte scaling factor, then
                // a length-prefixed string, so only the fixed 4 bytes can be checked up front.
                result = DpiParsing.VerifyMinSize(data, startIndex, 4);
                if (!result.IsSuccess())
                {
                    return result;
                }

                ushort paramInstance = BitConverter.ToUInt16(data, startIndex);
                short scalingFactor = BitConverter.ToInt16(data, startIndex + 2);
                // Advance past the fixed part before the string reader, which moves startIndex on
                // by however many bytes the string used.
                startIndex = startIndex + 4;

                string customText = "";
                result = DpiParsing.TryGetStringN(data, ref startIndex, out customText);
                if (!result.IsSuccess())
                {
                    return result;
                }

                value = new DpiProcessDisplayFullAllInfo(paramInstance, scalingFactor, customText);
                return Result.GetSuccessResult();
            }
            else
            {
                // The non-Unicode layout is fixed at 12 bytes: 2 for the parameter instance, 2 for
                // the scaling factor and 8 of text.
                result = DpiParsing.VerifyMinSize(data, startIndex, 12);
                if (!result.IsSuccess())
                {
                    return result;
                }

                ushort paramInstance = BitConverter.ToUInt16(data, startIndex);
                short scalingFactor = BitConverter.ToInt16(data, startIndex + 2);
                // The text is always read as 8 bytes, so any padding spaces or nulls stay in the
                // returned string.
                string customText = OtherEncoding.WestEurope.GetString(data, startIndex + 4, 8);
                startIndex = startIndex + 12;

                value = new DpiProcessDisplayFullAllInfo(paramInstance, scalingFactor, customText);
                return Result.GetSuccessResult();
            }
        }

        protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out DpiProcessDisplayFullAllInfo value)
        {
            //Force the casting
            bool isUnicode = (bool)translatorToken;
            return TryParseData(data, isUnicode, ref startIndex, out value);
        }

        /// <summary>
        /// A method used to convert the Process Display object into an array of bytes based off 
        /// that unicode the device supports
        /// </summary>
        /// <param name="isUnicode">The unicode support of the device the data is going to.</param>
        /// <param name="value">The process display to be saved.</param>
        /// <returns>The raw bytes to send onto the device.</returns>
        public static byte[] GetBytes(bool isUnicode, DpiProcessDisplayFullAllInfo value)
        {
            return GetBytes(isUnicode, value, null);
        }

        /// <summary>
        /// A method used to convert the Process Display object into an array of bytes based off 
        /// that unicode the device supports
        /// </summary>
        /// <param name="isUnicode">The unicode support of the device the data is going to.</param>
        /// <param name="value">The process display to be saved.</param>
        /// <param name="requiredProcDisp">From the live cache if it has one to preserve the characters after the first null character</param>
        /// <returns>The Raw bytes to send onto the device.</returns>
        public static byte[] GetBytes(bool isUnicode, DpiProcessDisplayFullAllInfo value, DpiConfigDataPiece requiredProcDisp)
        {
            List<byte> allData = new List<byte>();
            string s = string.Empty;
            // Parameter and scaling factor use BitConverter, so their byte order follows the host,
            // matching how TryParseData reads them back.
            allData.AddRange(BitConverter.GetBytes(value.ParameterNumber));
            allData.AddRange(BitConverter.GetBytes(value.ScalingFactorValue));

            if (isUnicode)
            {
                Result result = Result.GetSuccessResult();
                byte[] customTextBuffer;

                if (requiredProcDisp.IsNotNull())
                {
                    List<byte> previousExtraCustomText = new List<byte>();

                    // Bytes 4 to 7 of the cached record go to GetBytesForStringN as the earlier
                    // text; Data must therefore hold at least 8 bytes.
                    for (int i = 4; i < 8; i++)
                        previousExtraCustomText.Add(requiredProcDisp.Data[i]);

                    result = GetBytesForStringN(value.CustomTextString, previousExtraCustomText.ToArray(), out customTextBuffer);
                }
                else
                    customTextBuffer = GetBytesForStringN(value.CustomTextString);

                // If the text could not be encoded, the text bytes are dropped and only the 4
                // fixed bytes are sent.
                if (result.IsSuccess())
                {
                    allData.AddRange(customTextBuffer);
                }
            }
            //Just pad the string out to the maximum supported length.
            else
            {
                // Text is padded or cut to exactly 8 characters so the payload stays at the fixed
                // 12 bytes.
                s = value.CustomTextString.PadRight(8).Substring(0, 8);
                allData.AddRange(OtherEncoding.WestEurope.GetBytes(s));
            }

            return allData.ToArray();
        }

        protected override OnlineMessage InitWrite(DpiProcessDisplayFullAllInfo value, out object translatorToken)
        {
            bool isUnicode;

            //Build up the read message
            DpiMessage sendData = GetReadMessage((IDpiProcessDisplayReadFull)Owner, out isUnicode);
            sendData.Priority = MessagePriority.Normal;
            sendData.ServiceType = DpiService.DpiSet;
            sendData.ServiceData = GetBytes(isUnicode, value);
            translatorToken = null;
            return sendData;
        }
        protected override OnlineMessage InitRead(out object translatorToken)
        {
            bool isUnicode;
            var message = GetReadMessage((IDpiProcessDisplayReadFull)Owner, out isUnicode);
            // The Unicode flag is handed to TryParseData through the token, since the parse
            // override gets no other state.
            translatorToken = isUnicode;
            return message;
        }

        /// <summary>
        /// Attempts to read in all the process display instances 
        /// using the unicode support of the device to get them
        /// in the correct format.
        /// </summary>
        /// <param name="token">To see if the user manually canceled the action.</param>
        /// <param name="portNumber">The port the device is on.</param>
        /// <param name="virtualPort">Is the device on a Virtual port.</param>
        /// <param name="isUnicode">Does the device support unicode to determine how to parse the data read.</param>
        /// <param name="instanceCount">How many process display should there be.</param>
        /// <param name="connection">The device to read from.</param>
        /// <returns>The process display list read in from the device.</returns>
        public static List<DpiProcessDisplayFullAllInfo> ReadInstances(TaskToken token, byte portNumber, bool virtualPort,
            bool isUnicode, ushort instanceCount, IConnection connection)
        {
            List<Tuple<OnlineMessage, string, object>> readMsgList =
                new List<Tuple<OnlineMessage, string, object>>();


            for (int i = 0; i < instanceCount; ++i)
            {
                // Instances are numbered from 1, so a count of 3 reads instances 1, 2 and 3; a
                // count of 0 sends nothing.
                ushort instance = (ushort)(i + 1);

                //Build up the read messages
                DpiMessage sendData = GetReadMessage(portNumber, virtualPort, instance, isUnicode);

                string desc = Resources.SettingUpProcessDisplay;
                // Each instance number rides along as the message token so an error header can
                // name the display that failed.
                readMsgList.Add(new Tuple<OnlineMessage, string, object>(sendData, desc, instance));
            }

            //Go do the actual reading.
            return connection.SendMultipleMessages(
                token,
                readMsgList,
                (response, myToken) =>
                {
                    //If the header was read in ok, then see if there is data to process.
                    DpiProcessDisplayFullAllInfo processDispInfo = null;
                    int curIndex = 0;
                    var result = DpiCommTranslator.InterpretBaseDpi(response, ref curIndex, connection);

                    //Check to see if we read it fine.
                    if (result.IsSuccess())
                    {
                        result = TryParseData(response.Data, isUnicode, ref curIndex, out processDispInfo);
                    }

                    if (result.IsError())
                    {
                        result.AppendLog("Error reading process display from message: " + response.OriginalMessage);
                        //Give a better description of what has failed.
                        result.Header = string.Format(CultureInfo.CurrentCulture, Resources.Header_ErrorReadingPtX_XYZ,
                            portNumber,
                            string.Format(CultureInfo.CurrentCulture, Resources.Desc_ProcessDispXFullDescription, myToken.ToString()));

                        MessageHelper.AppendOriginalMessageToLog(result, response.OriginalMessage);
                    }

                    // On failure the item holds a null value with the error result, so the
                    // returned list may contain nulls.
                    return new Response<DpiProcessDisplayFullAllInfo>(null, result, processDispInfo, response.ReceiveTimeStamp);
                });
        }
    }
}
