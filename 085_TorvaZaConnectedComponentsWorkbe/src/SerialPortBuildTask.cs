/*
 * Checks the serial port settings of a Micro800 project when a build runs. It covers the embedded
 * serial port and one channel for each plug-in slot. The constructor collects one SerialPortObject
 * per channel ID, creating and registering a default one where none exists. Execute then reads
 * each port's ComDriver and fetches the matching Modbus, ASCII or DF1 object for that channel. It
 * runs range checks on each and gathers failures as strings of the form "description|channel".
 * GenerateBuildErrorFormat splits those strings into FeaturePageBuildError entries whose ErrorPath
 * points at the serial port or the slot. The set of ports is fixed at construction, while the
 * driver choice is read on every Execute call.
 */
using SELDALOR.Logger;
using TorvaZa.ConnectedComponentsWorkbench.DeviceConfigurationPresenterInterface.ViewModel;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsDataModel;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Reflection;
using Globalization = SELDALOR.Micro800.Globalization;

namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    /// <summary>
    /// The MEF export makes the build host discover this class as an ICCWBuildTask.
    /// </summary>
    [Export(typeof(ICCWBuildTask))]
    public class SerialPortBuildTask : Micro800BuildTask
    {
        /// <summary>
        /// Shared by all instances; it is used only to log when a driver or port object cannot be
        /// found during validation.
        /// </summary>
        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Maps each serial port object to its comms channel ID. The ID serves as the CIP instance
        /// when fetching the driver objects, and it is also appended after '|' in every error
        /// string so the error can later be tied back to a port or slot.
        /// </summary>
        private Dictionary<SerialPortObject, ushort> serialPortObjs;

        /// <summary>
        /// When this is false, Execute returns null instead of an empty list.
        /// </summary>
        private bool IsSerialPortSupported()
        {
            return BuildTaskHelper.IsSerialPortSupported();
        }

        public SerialPortBuildTask()
        {
            this.serialPortObjs = new Dictionary<SerialPortObject, ushort>();
            //serial port
            ushort subtypeID;
            // The loop runs from the embedded serial channel up to, but not including,
            // UNIV_SLOT_MIN + NumUPM. For example, with NumUPM = 2 the visited IDs are
            // COMMSChannelID_EMBD_SERIAL_1, UNIV_SLOT_MIN and UNIV_SLOT_MIN + 1.
            for (subtypeID = PPICDConstants.COMMSChannelID_EMBD_SERIAL_1; subtypeID < (PPICDConstants.COMMSChannelID_UNIV_SLOT_MIN + SuperTDB.Instance.NumUPM); subtypeID++)
            {
                // skip the channels between the embedded serial port and the first plug-in slot
                if ((subtypeID > PPICDConstants.COMMSChannelID_EMBD_SERIAL_1 && subtypeID < PPICDConstants.COMMSChannelID_UNIV_SLOT_MIN))
                {
                    continue;
                }
                
                // The cast with 'as' turns both a missing object and one of another type into
                // null, so both cases fall through to creating a default port.
                SerialPortObject commonSerialPortObj = BuildTaskHelper.GetCIPObject(SuperTDBConstants.GUID_SerialPort, subtypeID) as SerialPortObject;
                if (commonSerialPortObj == null)
                {
                    // A new port starts with the AutoSense driver and is stored in DeviceInfo, so
                    // later GetCIPObject lookups for this channel return the same object.
                    // AutoSense matches no case in Execute, so a freshly created port produces no
                    // build errors.
                    commonSerialPortObj = new SerialPortObject(subtypeID);
                    commonSerialPortObj.ComDriver = SerialPortObject.eComDriver.AutoSense;
                    DeviceInfo.Instance.SetObject(commonSerialPortObj);
                }
                this.serialPortObjs.Add(commonSerialPortObj, subtypeID);
            }
        }

        /// <summary>
        /// Returns null when serial ports are unsupported. Otherwise it returns a list, which is
        /// empty when every port passes its checks.
        /// </summary>
        public override List<Micro800BuildError> Execute()
        {
            if (!this.IsSerialPortSupported())
            {
                return null;
            }

            List<Micro800BuildError> buildErrorList = new List<Micro800BuildError>();

            if (this.serialPortObjs != null)
            {
                foreach (KeyValuePair<SerialPortObject, ushort> serialPortObjsItem in this.serialPortObjs)
                {
                    // Despite its name, this flag holds the result for whichever driver is
                    // selected. It defaults to true, so a driver without a case below adds no
                    // errors for that port.
                    bool isDF1Valid = true;
                    List<string> errorLists = null;
                    switch (serialPortObjsItem.Key.ComDriver)
                    {
                        case SerialPortObject.eComDriver.MODBUS_RTU:
                            // The driver object is looked up by its own GUID with the port's
                            // channel ID as the instance. A null result is passed on, and the
                            // validator only logs it.
                            ModbusSerialLinkObject modbusSLObject = BuildTaskHelper.GetCIPObject(SuperTDBConstants.GUID_Modbus, serialPortObjsItem.Value) as ModbusSerialLinkObject;
                            isDF1Valid = ValidateModbusSLConfig(modbusSLObject, serialPortObjsItem.Value, out errorLists);
                            break;
                        case SerialPortObject.eComDriver.ASCII:
                            ASCIIComDriverObject asciiObject = BuildTaskHelper.GetCIPObject(SuperTDBConstants.GUID_ASCII, serialPortObjsItem.Value) as ASCIIComDriverObject;
                            isDF1Valid = ValidateASCIICharsConfig(serialPortObjsItem.Key, asciiObject, serialPortObjsItem.Value, out errorLists);
                            break;
                        case SerialPortObject.eComDriver.DF1:
                            DF1ComDriverObject df1Object = BuildTaskHelper.GetCIPObject(SuperTDBConstants.GUID_DF1, serialPortObjsItem.Value) as DF1ComDriverObject;
                            isDF1Valid = ValidateDF1RelatedConfig(serialPortObjsItem.Key, df1Object, serialPortObjsItem.Value, out errorLists);
                            break;
                    }

                    // Both conditions are needed: each validator sets the list through its out
                    // parameter, but a driver without a case leaves errorLists null.
                    if (!isDF1Valid && errorLists != null)
                    {
                        var tempErrorList = this.GenerateBuildErrorFormat(errorLists);
                        if (tempErrorList != null && tempErrorList.Count > 0)
                        {
                            buildErrorList.AddRange(tempErrorList);
                        }
                    }
                }
            }

            return buildErrorList;
        }

        /// <summary>
        /// Starts with a fresh list and appends one "header+message|instance" string for each
        /// failing check, so several problems on one port are all reported. It returns true when
        /// nothing failed, which includes the case where modbusObj is null and only a log entry is
        /// written.
        /// </summary>
        private bool ValidateModbusSLConfig(ModbusSerialLinkObject modbusObj, ushort instance, out List<string> modbusSLErrorList)
        {
            modbusSLErrorList = new List<string>();
            if (modbusObj != null)
            {
                var error = string.Empty;
                // The header is computed once and used as a prefix on every message, so the user
                // can tell a plug-in port from the controller's port.
                var errHeader = this.GenerateErrorHeader(instance);
                // The unit address is checked together with the Modbus role, but the message only
                // shows the fixed MBChanelConfigUnitAddressMin to Max range.
                if (!SerialPortValidator.VerifyUnitAddress(modbusObj.ModbusRole, modbusObj.UnitAddress))
                {
                    var tempError = errHeader + 
                        string.Format(Globalization.DataAndMetadataRes.MBSLUnitAddressInvalidMessage,
                        PPICDConstants.MBChanelConfigUnitAddressMin.ToString(),
                        PPICDConstants.MBChanelConfigUnitAddressMax.ToString());
                    error = string.Format("{0}|{1}", tempError, instance.ToString());
                    modbusSLErrorList.Add(error);
                }

                // The response timer, broadcast pause and gap checks below all report the same
                // MBUDINTBounds range in their messages.
                if (!SerialPortValidator.ValidateResponseTime(modbusObj.ResponseTimer))
                {
                    var tempError = errHeader + string.Format(
                        Globalization.DataAndMetadataRes.MBResponseTimerOutRangeMessage,
                        PPICDConstants.MBUDINTBounds[0].ToString(),
                        PPICDConstants.MBUDINTBounds[1].ToString());
                    error = string.Format("{0}|{1}", tempError, instance.ToString());
                    modbusSLErrorList.Add(error);
                }

                if (!SerialPortValidator.ValidateBroadcastPause(modbusObj.Delay.BroadcastPause))
                {
                    var tempError = errHeader + string.Format(
                        Globalization.DataAndMetadataRes.MBBroadcastPauseOutRangeMessage,
                        PPICDConstants.MBUDINTBounds[0].ToString(),
                        PPICDConstants.MBUDINTBounds[1].ToString());
                    error = string.Format("{0}|{1}", tempError, instance.ToString());
                    modbusSLErrorList.Add(error);
                }

                if (!SerialPortValidator.ValidateInterCharTimeout(modbusObj.Delay.Gap))
                {
                    var tempError = errHeader + string.Format(
                        Globalization.DataAndMetadataRes.MBInterCharTimeoutOutRangeMessage,
                        PPICDConstants.MBUDINTBounds[0].ToString(),
                        PPICDConstants.MBUDINTBounds[1].ToString());
                    error = string.Format("{0}|{1}", tempError, instance.ToString());
                    modbusSLErrorList.Add(error);
                }

                if (!SerialPortValidator.ValidateRTSPreDelay(modbusObj.Delay.RTSPreDelay))
                {
                    // The RTS delay and inter-frame messages take a third format argument, the
                    // microsecond caption, and pass the bounds without converting them to strings
                    // first.
                    var tempError = errHeader + string.Format(
                        Globalization.DataAndMetadataRes.MBRTSPreDelayOutRangeMessage,
                        PPICDConstants.MBUDINTBounds[0],
                        PPICDConstants.MBUDINTBounds[1],
                        Globalization.PresentationAndUIRes.MicroSecondCaption);
                    error = string.Format("{0}|{1}", tempError, instance.ToString());
                    modbusSLErrorList.Add(error);
                }

                if (!SerialPortValidator.ValidateRTSPostDelay(modbusObj.Delay.RTSPostDelay))
                {
                    var tempError = errHeader + string.Format(
                        Globalization.DataAndMetadataRes.MBRTSPostDelayOutRangeMessage,
                        PPICDConstants.MBUDINTBounds[0],
                        PPICDConstants.MBUDINTBounds[1],
                        Globalization.PresentationAndUIRes.MicroSecondCaption);
                    error = string.Format("{0}|{1}", tempError, instance.ToString());
                    modbusSLErrorList.Add(error);
                }

                if (!SerialPortValidator.ValidateInterFrameDelay(modbusObj.Delay.InterFrameDelay))
                {
                    // This message comes from PresentationAndUIRes, not DataAndMetadataRes as the
                    // other Modbus messages do.
                    var tempError = errHeader + string.Format(
                        Globalization.PresentationAndUIRes.InterFrameDelayOutRangeMessage,
                        PPICDConstants.MBUDINTBounds[0],
                        PPICDConstants.MBUDINTBounds[1],
                        Globalization.PresentationAndUIRes.MicroSecondCaption);
                    error = string.Format("{0}|{1}", tempError, instance.ToString());
                    modbusSLErrorList.Add(error);
                }
            }
            else
            {
                logger_.ErrorFormat("ModbusSerialLinkObject cannot be retrieved in ValidateModbusSLConfig function!");
            }

            return (modbusSLErrorList.Count == 0);
        }

        /// <summary>
        /// Checks the terminator and append character settings, and the RTS delays of the port
        /// itself. Failures in one group do not stop the other group from being checked. It returns
        /// true only when the combined list is empty, and a missing object of either kind is logged
        /// without adding an error.
        /// </summary>
        private bool ValidateASCIICharsConfig(SerialPortObject serialPortObj, ASCIIComDriverObject asciiObj, ushort instance, out List<string> asciiErrorList)
        {
            asciiErrorList = new List<string>();
            List<string> tempErrorList = null;
            string error = string.Empty;
            var errHeader = this.GenerateErrorHeader(instance);
            if (asciiObj != null)
            {
                // The character configuration is only checked when its count is valid; when the
                // count is invalid, only the count error is reported.
                if (!SerialPortValidator.ValidateCharNum(asciiObj.NumTermiChars))
                {
                    // The header is placed inside the same "description|instance" shape that the
                    // other messages use, so the later split at '|' works on it.
                    error = errHeader + string.Format("{0}|{1}", Globalization.DataAndMetadataRes.ASCIINumOfTermCharsError, instance.ToString());
                    asciiErrorList.Add(error);
                }
                else if (!SerialPortValidator.ValidateTermCharConfiguration(
                    asciiObj.TermiChars,
                    PPICDConstants.ASCIICharsNumMaxValue, instance, errHeader, out tempErrorList))
                {
                    asciiErrorList.AddRange(tempErrorList);
                }

                if (!SerialPortValidator.ValidateCharNum(asciiObj.NumAppendChars))
                {
                    error = errHeader + string.Format("{0}|{1}", Globalization.DataAndMetadataRes.ASCIINumOfAppendCharsError, instance.ToString());
                    asciiErrorList.Add(error);
                }
                else if (!SerialPortValidator.ValidateAppendCharConfiguration(
                    asciiObj.AppendChars,
                    PPICDConstants.ASCIICharsNumMaxValue, instance, errHeader, out tempErrorList))
                {
                    asciiErrorList.AddRange(tempErrorList);
                }
            }
            else
            {
                logger_.ErrorFormat("ASCIIComDriverObject cannot be retrieved in ValidateASCIICharsConfig function!");
            }

            if (serialPortObj != null)
            {
                // now required parameters: RTSOffDelay and RTSSendDelay
                if (serialPortObj.ControlLine == SerialPortObject.eControlLine.No_Handshake || serialPortObj.ControlLine == SerialPortObject.eControlLine.Half_Duplex)
                {
                    if (!SerialPortValidator.ValidateRTSOffDelay(serialPortObj.RTSOffDelay))
                    {
                        // This reuses the Modbus post-delay and pre-delay message texts, but fills
                        // them with the RtsOff and RtsSendDelay bounds and the serial RTS unit
                        // caption.
                        var tempError = errHeader + string.Format(
                            Globalization.DataAndMetadataRes.MBRTSPostDelayOutRangeMessage,
                            PPICDConstants.RtsOffBounds[0],
                            PPICDConstants.RtsOffBounds[1],
                            Globalization.PresentationAndUIRes.SerialRTSDelayUnitCaption);
                        error = string.Format("{0}|{1}", tempError, instance.ToString());
                        asciiErrorList.Add(error);
                    }

                    if (!SerialPortValidator.ValidateRTSSendDelay(serialPortObj.RTSSendDelay))
                    {
                        var tempError = errHeader + string.Format(
                            Globalization.DataAndMetadataRes.MBRTSPreDelayOutRangeMessage,
                            PPICDConstants.RtsSendDelayBounds[0].ToString(),
                            PPICDConstants.RtsSendDelayBounds[1].ToString(),
                            Globalization.PresentationAndUIRes.SerialRTSDelayUnitCaption);
                        error = string.Format("{0}|{1}", tempError, instance.ToString());
                        asciiErrorList.Add(error);
                    }
                }
            }
            else
            {
                logger_.ErrorFormat("SerialPortObject cannot be retrieved in ValidateASCIICharsConfig function!");
            }

            return (asciiErrorList.Count == 0);
        }

        /// <summary>
        /// Unlike the ASCII path, this checks the RTS off and send delays whatever the control
        /// line. It then checks the DF1 station address, ACK timeout and retry limits. The port and
        /// the DF1 object are checked separately, so a null one is logged while the other is still
        /// checked.
        /// </summary>
        private bool ValidateDF1RelatedConfig(SerialPortObject serialPortObj, DF1ComDriverObject df1Obj, ushort instance, out List<string> df1ErrorList)
        {
            df1ErrorList = new List<string>();
            var error = string.Empty;
            var errHeader = this.GenerateErrorHeader(instance);
            if (serialPortObj != null)
            {
                if (!SerialPortValidator.ValidateRTSOffDelay(serialPortObj.RTSOffDelay))
                {
                    var tempError = errHeader + string.Format(
                         Globalization.DataAndMetadataRes.DF1RTSOffDelayOutRangeMessage,
                         PPICDConstants.RtsOffBounds[0],
                         PPICDConstants.RtsOffBounds[1],
                         Globalization.PresentationAndUIRes.SerialRTSDelayUnitCaption);
                    error = string.Format("{0}|{1}", tempError, instance.ToString());
                    df1ErrorList.Add(error);
                }

                if (!SerialPortValidator.ValidateRTSSendDelay(serialPortObj.RTSSendDelay))
                {
                    var tempError = errHeader + string.Format(
                         Globalization.DataAndMetadataRes.DF1RTSSendDelayOutRangeMessage,
                         PPICDConstants.RtsSendDelayBounds[0],
                         PPICDConstants.RtsSendDelayBounds[1],
                         Globalization.PresentationAndUIRes.SerialRTSDelayUnitCaption);
                    error = string.Format("{0}|{1}", tempError, instance.ToString());
                    df1ErrorList.Add(error);
                }
            }
            else
            {
                logger_.ErrorFormat("SerialPortObject cannot be retrieved in ValidateDF1RelatedConfig function!");
            }

            if (df1Obj != null)
            {
                // Each DF1 check below reports its own bounds pair from PPICDConstants in its
                // message.
                if (!SerialPortValidator.ValidateStationAddress(df1Obj.StationAddress))
                {
                    var tempError = errHeader +
                        string.Format(Globalization.DataAndMetadataRes.DF1StationAddressOutRangeMessage,
                        PPICDConstants.DF1StationAddrBounds[0].ToString(),
                        PPICDConstants.DF1StationAddrBounds[1].ToString());
                    error = string.Format("{0}|{1}", tempError, instance.ToString());
                    df1ErrorList.Add(error);
                }

                if (!SerialPortValidator.ValidateACKTimeout(df1Obj.AckTimeout))
                {
                    var tempError = errHeader + string.Format(
                        Globalization.DataAndMetadataRes.DF1ACKTimeOutRangeMessage,
                        PPICDConstants.DF1AckTimeoutBounds[0].ToString(),
                        PPICDConstants.DF1AckTimeoutBounds[1].ToString());
                    error = string.Format("{0}|{1}", tempError, instance.ToString());
                    df1ErrorList.Add(error);
                }

                if (!SerialPortValidator.ValidateNAKRetries(df1Obj.NakReceiveLimit))
                {
                    var tempError = errHeader + string.Format(
                        Globalization.DataAndMetadataRes.DF1NAKRetiresOutRangeMessage,
                        PPICDConstants.DF1NakRetriesBounds[0].ToString(),
                        PPICDConstants.DF1NakRetriesBounds[1].ToString());
                    error = string.Format("{0}|{1}", tempError, instance.ToString());
                    df1ErrorList.Add(error);
                }

                if (!SerialPortValidator.ValidateENQRetries(df1Obj.DF1ENQTransmitLimit))
                {
                    var tempError = errHeader + string.Format(
                        Globalization.DataAndMetadataRes.DF1ENQRetriesOutRangeMessage, 
                        PPICDConstants.DF1EnqRetriesBounds[0].ToString(), 
                        PPICDConstants.DF1EnqRetriesBounds[1].ToString());
                    error = string.Format("{0}|{1}", tempError, instance.ToString());
                    df1ErrorList.Add(error);
                }

                if (!SerialPortValidator.ValidateTransRetries(df1Obj.TransmitRetries))
                {
                    var tempError = errHeader + string.Format(
                        Globalization.DataAndMetadataRes.DF1TransmitRetiresOutRangeMessage,
                        PPICDConstants.DF1XmitRetriesBounds[0],
                        PPICDConstants.DF1XmitRetriesBounds[1].ToString());
                    error = string.Format("{0}|{1}", tempError, instance.ToString());
                    df1ErrorList.Add(error);
                }
            }
            else
            {
                logger_.ErrorFormat("DF1ComDriverObject cannot be retrieved in ValidateDF1RelatedConfig function!");
            }

            return (df1ErrorList.Count == 0);
        }

        /// <summary>
        /// Returns null for a null or empty input, and Execute skips that result. For each string,
        /// the text before the first '|' becomes the description and the text after it is parsed as
        /// the channel ID.
        /// </summary>
        private List<Micro800BuildError> GenerateBuildErrorFormat(List<string> errorLists)
        {
            if (errorLists == null || errorLists.Count == 0)
            {
                return null;
            }

            List<Micro800BuildError> ec = new List<Micro800BuildError>();
            foreach (string oneError in errorLists)
            {            
                FeaturePageBuildError featureBuildError = new FeaturePageBuildError();

                ushort subTypeID = Utility.UInt16Parse(oneError.Substring(oneError.IndexOf('|') + 1));

                featureBuildError.Type = CCWBuildErrorType.Error;
                featureBuildError.Description = oneError.Substring(0, oneError.IndexOf('|'));
                // The category is the serial port GUID for every error, whether it came from the
                // Modbus, ASCII or DF1 checks.
                featureBuildError.FeatureCategory = SuperTDBConstants.GUID_SerialPort;
                // The embedded channel maps to the path "SerialPort". Any other channel becomes
                // "Slot" plus its offset from UNIV_SLOT_MIN, so channel UNIV_SLOT_MIN + 1 gives
                // "Slot1".
                if (subTypeID == PPICDConstants.COMMSChannelID_EMBD_SERIAL_1)
                {
                    featureBuildError.ErrorPath = "SerialPort";
                }
                else
                {
                    // The ushort values are promoted to int before the subtraction, so the offset
                    // is appended as a plain integer.
                    featureBuildError.ErrorPath = "Slot" + (subTypeID - PPICDConstants.COMMSChannelID_UNIV_SLOT_MIN);
                }

                ec.Add(featureBuildError);
            }

            return ec;
        }

        /// <summary>
        /// Channels that IsValidUPCommsChannel accepts get the plug-in header, and every other
        /// channel gets the controller header.
        /// </summary>
        private string GenerateErrorHeader(ushort instance)
        {
            if (PPICDConstants.IsValidUPCommsChannel(instance))
            {
                return Globalization.DataAndMetadataRes.BuildTaskPluginSerialPortHeaderCaption;
            }
            else
            {
                return Globalization.DataAndMetadataRes.BuildTaskControllerSerialPortHeaderCaption;
            }
        }
    }
}
