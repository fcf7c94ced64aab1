/*
 * Gives callers of the DeviceAccess interface a per-port view of connected devices by forwarding
 * each request either to a DeviceInfo object for that port or straight to a LibWrap native call.
 * The constructor enumerates ports once into m_Devices. Port 0, the common device, always comes
 * first, followed by each port whose bit is set in the peer mask or the active virtual mask.
 * Nearly every public method then resolves its port through GetDevice and forwards the call, and
 * the port-and-number overloads first wrap their arguments in a RealParameter ParameterID for the
 * protected DE helpers. One static Mutex shared by all instances serializes this work; because its
 * owning thread can re-enter it, nested helper calls do not deadlock. Most failures return -1 for
 * a read-only refusal or unknown port and -2 for a caught exception, and leave text in m_ErrorInfo
 * for LastError.
 */
using System;
using System.Collections;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;
using System.ComponentModel;
using DriveExplorerInterfaceNativeMethods;
using ZenmeTro;
using ZalmeNex.My.Resources;


namespace ZalmeNex
{
    /// <summary>
    /// Each instance has its own device list, error text and central update object but shares the
    /// static mutex with every other instance; Clone builds a separate instance that enumerates
    /// ports again.
    /// </summary>
    public class DeviceAccessDE : DeviceAccess
    {
        /// <summary>
        /// Reported by IsDeviceOnline; nothing in this class writes it after this initializer, so
        /// that method reports true.
        /// </summary>
        private bool m_bIsOnline = true;
        /// <summary>
        /// Port value given to the constructor; GetPortValue hands it back, returning -1 when it is
        /// negative, and Clone passes it to the new instance's constructor.
        /// </summary>
        private int m_nInitializePortValue;
        /// <summary>
        /// Cached local port, with -1 meaning not yet found. GetAllDevices sets it while
        /// enumerating, and GetConnectedPortValue fills it lazily by scanning m_Devices if it is
        /// still negative.
        /// </summary>
        private int m_nConnectedPortValue = -1;

        /// <summary>
        /// DeviceInfo objects, one per port found by GetAllDevices, with the port 0 common device
        /// at index 0 and the rest in ascending port order. GetDevice searches it by PortNumber,
        /// and DriveExplorerConnected and DriveExplorerDisconnected index element 0 directly.
        /// </summary>
        private ArrayList m_Devices;

        /// <summary>
        /// Holds the text of the latest failure, which LastError exposes. The same object is handed
        /// to each DeviceInfo built in GetAllDevices. No method in this class clears it on success,
        /// so it can hold a failure from an earlier call.
        /// </summary>
        public ErrorInfo m_ErrorInfo;

        /// <summary>
        /// Static, so every DeviceAccessDE in the process serializes on this one mutex, not just
        /// this instance. A Mutex is owned by the thread that acquired it and can be acquired again
        /// by that thread, which lets public methods call the DE helpers and GetDevice while
        /// already holding it; each WaitOne must be matched by one ReleaseMutex on the same thread,
        /// or other threads stay blocked.
        /// </summary>
        static System.Threading.Mutex mutex = new System.Threading.Mutex();

        /// <summary>
        /// Created on the first call to GetNewAcquisitionUpdate and then shared by every
        /// AcquisitionUpdateDE that this instance hands out.
        /// </summary>
        private CentralUpdateDE m_centralUpdate;
        /// <summary>
        /// Guards only the lazy creation of m_centralUpdate; it is separate from the static mutex,
        /// so creating the update object does not wait for device calls on other threads.
        /// </summary>
        private object m_lockCentralUpdate = new object();

        /// <summary>
        /// Passes false for the Drive Explorer connected flag to the full constructor.
        /// </summary>
        public DeviceAccessDE(int nInitializePortValue, eClientApp New_eClientApp)
            : this(nInitializePortValue, New_eClientApp, false)
        {
        }

        public DeviceAccessDE(int nInitializePortValue, eClientApp New_eClientApp, bool bAddDriveExplorerConnected)
            : base(New_eClientApp)
        {

            // The mutex is held across the whole initialization, so no other instance can issue
            // device calls while this one enumerates ports; GetAllDevices takes it again on the
            // same thread, which the Mutex allows.
            mutex.WaitOne();
            m_nInitializePortValue = nInitializePortValue;
            // Must exist before GetAllDevices runs, because each DeviceInfo is constructed with
            // this ErrorInfo.
            m_ErrorInfo = new ErrorInfo();


            // Builds m_Devices; the flag is handed only to the port 0 device.
            GetAllDevices(bAddDriveExplorerConnected);

            mutex.ReleaseMutex();
        }

        /// <summary>
        /// Queries the common device only. Like most methods below, it returns -1 when the device
        /// is not found, -2 when the call throws and otherwise the device's own code, releasing the
        /// mutex by hand on each of those exits.
        /// </summary>
        public override int GetProtocol(out ProtocolFlags eProtocol)
        {
            mutex.WaitOne();

            // Out parameters are set before any early return, so a failed call yields
            // ProtocolFlags.None rather than an unassigned value.
            eProtocol = ProtocolFlags.None;

            DeviceInfo Device = GetDevice(0);    //  Always use Common device

            if (Device is null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                // ReleaseMutex sits in both the try and the catch, so however the device call
                // ends, the ownership count drops by one before returning.
                int nRet = Device.GetProtocol(out eProtocol);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                // The error text is the method name followed by the exception message, so
                // LastError shows where the failure came from.
                m_ErrorInfo.m_PortError = "GetProtocol(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();
                return -2;
            }
        }

        /// <summary>
        /// Forwards a generic service request to the device on nPortValue. DataArray and nDataSize
        /// are passed by reference, so the device call may fill the buffer and report a size;
        /// ReadDisabledText, ReadZeroText and GetLanguageCode read their results this way.
        /// </summary>
        public override int SendGeneric(int nPortValue, int nService, int nClass, int nInstance, int nAttribute, ref byte[] DataArray, ref int nDataSize)
        {
            mutex.WaitOne();

            if (ReadOnlyMode == true && nService != 0)  // Anything can be done with Read Services(eg. Set Attribute is not allowed in Read only mode)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.read_only;
                mutex.ReleaseMutex();
                return -1;
            }

            // Port 0 resolves to the common device; any port that was not enumerated at
            // construction yields null.
            DeviceInfo Device = GetDevice(nPortValue);

            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                int nRet = Device.SendGeneric(nPortValue, nService, nClass, nInstance, nAttribute, ref DataArray, ref nDataSize);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                // The prefix is a resource string rather than a method name, so this overload and
                // the one below produce the same LastError prefix.
                m_ErrorInfo.m_PortError = ZalmeNexResource.SendGeneric_RW_except + ": ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();
                return -2;
            }
        }

        /// <summary>
        /// Same checks and return codes as the overload above; bPortIsVirtual is only passed
        /// through to DeviceInfo.SendGeneric. ReadDisabledText and ReadZeroText call this form with
        /// ParameterID.Virtual.
        /// </summary>
        public override int SendGeneric(int nPortValue, bool bPortIsVirtual, int nService, int nClass, int nInstance, int nAttribute, ref byte[] DataArray, ref int nDataSize)
        {
            mutex.WaitOne();

            if (ReadOnlyMode == true && nService != 0)  // Anything can be done with Read Services(eg. Set Attribute is not allowed in Read only mode)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.read_only;
                mutex.ReleaseMutex();
                return -1;
            }

            DeviceInfo Device = GetDevice(nPortValue);

            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                // The flag is forwarded unchanged; the read-only and port checks above do not look
                // at it.
                int nRet = Device.SendGeneric(nPortValue, bPortIsVirtual, nService, nClass, nInstance, nAttribute, ref DataArray, ref nDataSize);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.SendGeneric_RW_except + ": ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();
                return -2;
            }
        }

        /// <summary>
        /// Resetting counts as a write: read-only mode refuses it with -1 before the port is even
        /// looked up.
        /// </summary>
        public override int ResetDevice(int nPortValue)
        {
            mutex.WaitOne();

            if (ReadOnlyMode == true)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.read_only;
                mutex.ReleaseMutex();
                return -1;
            }

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                // Unlike SendGeneric, the device call takes no port, because the DeviceInfo found
                // for nPortValue is already tied to that port.
                int nRet = Device.ResetDevice();

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "ResetDevice(): ";
                m_ErrorInfo.m_PortError += e.Message;
                mutex.ReleaseMutex();
                return -2;
            }
        }

        /// <summary>
        /// The overloads that take a port and a number always build a RealParameter ID. Callers who
        /// need another parameter type must use the ParameterID overload.
        /// </summary>
        public override int GetParameterLinkValue(int nPortValue, int nParameterNumber, out int nLinkValue)
        {
            ParameterID Param = new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter);

            return GetParameterLinkValueDE(Param, out nLinkValue);
        }

        public override int GetParameterLinkValue(ParameterID parameterID, out int nLinkValue)
        {
            return GetParameterLinkValueDE(parameterID, out nLinkValue);
        }

        public override int GetFullParameterDescription(ParameterID parameterID, out structFullParameterInfo structFullParameter)
        {
            return GetFullParameterDescriptionDE(parameterID, out structFullParameter);
        }

        public override int GetFullParameterDescription(int nPortValue, int nParameterNumber, out structFullParameterInfo structFullParameter)
        {
            ParameterID Param = new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter);

            return GetFullParameterDescriptionDE(Param, out structFullParameter);
        }

        /// <summary>
        /// Neither SetParameterValue overload checks read-only mode itself; SetParameterValueDE
        /// does that once for both.
        /// </summary>
        public override int SetParameterValue(int nPortValue, int nParameterNumber, int nParameterValue)
        {
            ParameterID Param = new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter);

            return SetParameterValueDE(Param, nParameterValue);
        }

        public override int SetParameterValue(ParameterID parameterID, int nParameterValue)
        {
            return SetParameterValueDE(parameterID, nParameterValue);
        }

        /// <summary>
        /// Writes through the common device only, passing the timeout value through unchanged;
        /// read-only mode blocks it with -1.
        /// </summary>
        public override int SetControlState(int nApplicationTimeOutValue)
        {
            mutex.WaitOne();

            if (ReadOnlyMode == true)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.read_only;
                mutex.ReleaseMutex();
                return -1;
            }

            DeviceInfo Device = GetDevice(0);    //  Always use Common device
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                int nRet = Device.SetControlState(nApplicationTimeOutValue);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "SetControlState(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();

                return -2;
            }
        }

        public override int GetParameterEngineerValueString(int nPortValue, int nParameterNumber, out String strParameterEngineerValue)
        {
            ParameterID Param = new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter);

            return GetParameterEngineerValueStringDE(Param, out strParameterEngineerValue);
        }

        public override int GetParameterEngineerValueString(ParameterID parameterID, out String strParameterEngineerValue)
        {
            return GetParameterEngineerValueStringDE(parameterID, out strParameterEngineerValue);
        }

        /// <summary>
        /// Passes the raw port and number straight to SetParameterLinkValueDE, which builds the
        /// RealParameter IDs for LinkWrittenEvent itself.
        /// </summary>
        public override int SetParameterLinkValue(int nPortValue, int nParameterNumber, int nSinkValue)
        {
            return SetParameterLinkValueDE(nPortValue, nParameterNumber, nSinkValue);
        }

        public override int SetParameterLinkValue(ParameterID parameterID, int nSinkValue)
        {
            // Only Port and Number are forwarded, so the Type of parameterID reaches neither the
            // device call nor the event arguments, which carry RealParameter.
            return SetParameterLinkValueDE(parameterID.Port, parameterID.Number, nSinkValue);
        }

        /// <summary>
        /// Sends the command and reference values to the common device; read-only mode blocks it
        /// with -1.
        /// </summary>
        public override int SetLogicCommandAndReference(int nLogicCommandValue, int nReferenceValue)
        {
            mutex.WaitOne();

            if (ReadOnlyMode == true)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.read_only;
                mutex.ReleaseMutex();
                return -1;
            }

            DeviceInfo Device = GetDevice(0);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                int nRet = Device.SetLogicCommandAndReference(nLogicCommandValue, nReferenceValue);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (ThreadAbortException)
            {
                // The runtime raises ThreadAbortException again at the end of this catch block, so
                // this handler makes sure the mutex is released before the abort continues; it
                // records no error text.
                mutex.ReleaseMutex();
                return -2;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "SetLogicCommandAndReference(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();
                return -2;
            }
        }

        /// <summary>
        /// Read-only mode is not checked here or in the other Get methods, since they only read.
        /// </summary>
        public override int GetReferenceOrFeedBackInfo(out StructReferenceOrFeedBackInfo structReferenceFeedBackInfo)
        {
            mutex.WaitOne();

            // A default struct is assigned first so the out parameter is valid on the -1 path.
            structReferenceFeedBackInfo = new StructReferenceOrFeedBackInfo();

            DeviceInfo Device = GetDevice(0);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                // On success the device call replaces the default struct assigned above.
                int nRet = Device.GetReferenceOrFeedBackInfo(out structReferenceFeedBackInfo);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "GetReferenceOrFeedBackInfo(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();
                return -2;
            }

        }

        /// <summary>
        /// Same as the overload above except that bForceRefreshRefFdbkInfo is passed through; the
        /// trailing 2 in its error text tells the two apart in LastError.
        /// </summary>
        public override int GetReferenceOrFeedBackInfo(out StructReferenceOrFeedBackInfo structReferenceFeedBackInfo, bool bForceRefreshRefFdbkInfo)
        {
            mutex.WaitOne();

            structReferenceFeedBackInfo = new StructReferenceOrFeedBackInfo();

            DeviceInfo Device = GetDevice(0);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                int nRet = Device.GetReferenceOrFeedBackInfo(out structReferenceFeedBackInfo, bForceRefreshRefFdbkInfo);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "GetReferenceOrFeedBackInfo()2: ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();
                return -2;
            }

        }

        /// <summary>
        /// Protected form that targets any enumerated port instead of the common device; its error
        /// text matches the public overload, so LastError alone does not show which one failed.
        /// </summary>
        protected override int GetReferenceOrFeedBackInfo(int nPortValue, out StructReferenceOrFeedBackInfo structReferenceFeedBackInfo)
        {
            mutex.WaitOne();

            structReferenceFeedBackInfo = new StructReferenceOrFeedBackInfo();

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                int nRet = Device.GetReferenceOrFeedBackInfo(out structReferenceFeedBackInfo);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "GetReferenceOrFeedBackInfo(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();
                return -2;
            }
        }

        /// <summary>
        /// Port-specific read of the SI form of the reference or feedback data, with the same -1
        /// and -2 pattern as the other readers.
        /// </summary>
        protected override int GetSIReferenceOrFeedBackInfo(int nPortValue, out StructSIReferenceOrFeedBackInfo structSIReferenceFeedBackInfo)
        {
            mutex.WaitOne();

            structSIReferenceFeedBackInfo = new StructSIReferenceOrFeedBackInfo();

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                int nRet = Device.GetSIReferenceOrFeedBackInfo(out structSIReferenceFeedBackInfo);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "GetSIReferenceOrFeedBackInfo(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();
                return -2;
            }
        }

        /// <summary>
        /// nReference stays 0 on the -1 and -2 paths.
        /// </summary>
        public override int GetReference(int nPortValue, out int nReference)
        {
            mutex.WaitOne();

            nReference = 0;

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                int nRet = Device.GetReference(out nReference);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "GetReference(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();
                return -2;
            }
        }

        /// <summary>
        /// Builds a RealParameter ID; the ParameterID overload further down uses the same helper,
        /// which derives the indirect and split flags from the type.
        /// </summary>
        public override int ConvertParameterInternalValueToEngineer(int nPortValue, int nParameterNumber, int nParameterValue, out String strParameterEngineerValue)
        {
            ParameterID Param = new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter);

            return ConvertParameterInternalValueToEngineerDE(Param, nParameterValue, out strParameterEngineerValue);
        }

        /// <summary>
        /// Reads text for a parameter with one generic request to the parameter's own port and
        /// virtual flag. With this 256-byte buffer, ConvertStringNToString has room for the 4-byte
        /// header plus at most 252 payload bytes; nDataArraySize goes in as 0.
        /// </summary>
        public override int ReadDisabledText(ParameterID parameterID, out string strParameterEngineerValue)
        {
            byte[] bDataArray = new byte[256];
            int nDataArraySize = 0;



            strParameterEngineerValue = "";
            // Service 0 passes the read-only check in SendGeneric, so this read still works in
            // read-only mode; the instance argument here is 0, while ReadZeroText passes the
            // parameter number.
            int nRet = SendGeneric(parameterID.Port, parameterID.Virtual, 0, 3, 0, 21, ref bDataArray, ref nDataArraySize);
            if (nRet == 0)
            {
                // Decodes from offset 0. A failed decode leaves null, which the next lines turn
                // into an empty string, while the return value reports only the SendGeneric
                // result.
                ConvertStringNToString(ref bDataArray, out strParameterEngineerValue, 0);
                if (strParameterEngineerValue == null)
                {
                    strParameterEngineerValue = "";
                }
            }
            return nRet;
        }

        /// <summary>
        /// Same shape as ReadDisabledText, but it sends parameterID.Number as the instance and uses
        /// a different attribute.
        /// </summary>
        public override int ReadZeroText(ParameterID parameterID, out string strParameterEngineerValue)
        {
            byte[] bDataArray = new byte[256];
            int nDataArraySize = 0;



            strParameterEngineerValue = "";
            int nRet = SendGeneric(parameterID.Port, parameterID.Virtual, 0, 3, parameterID.Number, 24, ref bDataArray, ref nDataArraySize);
            if (nRet == 0)
            {
                ConvertStringNToString(ref bDataArray, out strParameterEngineerValue, 0);
                if (strParameterEngineerValue == null)
                {
                    strParameterEngineerValue = "";
                }
            }
            return nRet;
        }

        /// <summary>
        /// Decodes a length-prefixed string. The byte at startIndex selects the encoding (1 UTF-8,
        /// 2 UTF-16, 4 UTF-32), the byte at startIndex+2 gives the count, and the text starts at
        /// startIndex+4. It returns -1 with null when the buffer is too short for the header,
        /// otherwise 0 with the trimmed text. Because the count is one byte, at most 255 code units
        /// are requested.
        /// </summary>
        public unsafe int ConvertStringNToString(ref byte[] pStringn, out string newString, int startIndex)
        {
            // At least four header bytes must exist from startIndex on; with startIndex 0, a
            // 3-byte buffer is refused, and a negative startIndex is refused before anything
            // indexes the array.
            if (pStringn.Length < 4 + startIndex || startIndex < 0)
            {
                newString = null;
                return -1;
            }

            // A signed copy is made because the string constructor used below reads from an sbyte
            // pointer.
            sbyte[] s = new sbyte[pStringn.Length - startIndex];
            // fixed pins the copy so its address stays valid while the string constructor reads
            // from it.
            fixed (sbyte* char_data = s)
            {

                for (int i = startIndex; i < pStringn.Length - startIndex; i++)
                    s[i] = ((sbyte)(pStringn[i]));

                // Number of bytes to decode: the count byte scaled by the width of one code unit,
                // then capped to what the copy holds.
                int actualSize = 0;

                if (pStringn[startIndex] == ((byte)(1)))
                {

                    // For UTF-8, the count byte is used directly as a byte count.
                    actualSize = ((int)(pStringn[2 + startIndex]));
                    // The cap keeps decoding inside the copy: with a 256-byte buffer and
                    // startIndex 0 the limit is 256 - 4 = 252, so a count of 255 decodes only 252
                    // bytes.
                    if (actualSize > (s.Length - 4 - startIndex))
                    {
                        actualSize = s.Length - 4 - startIndex;
                    }
                    // Decodes actualSize bytes starting just after the 4-byte header.
                    newString = new string(char_data, 4 + startIndex, actualSize, System.Text.Encoding.UTF8);

                }
                else if (pStringn[startIndex] == ((byte)(2)))
                {

                    // Two bytes per UTF-16 code unit: a count of 200 gives 400 bytes, which the
                    // check below cuts to 252 for a 256-byte buffer, or 126 characters.
                    actualSize = ((int)(pStringn[2 + startIndex])) * 2;

                    //turns out this function coughed up an exception if 
                    //olange (langauge text) was longer that 254 chars. The actualSize value returned by the
                    //device is wrong / unexpected, so we need to fix it.
                    if (actualSize > (s.Length - 4 - startIndex))
                    {
                        actualSize = s.Length - 4 - startIndex;
                    }

                    // Encoding.Unicode is little-endian UTF-16.
                    newString = new string(char_data, 4 + startIndex, actualSize, System.Text.Encoding.Unicode);

                }
                else if (pStringn[startIndex] == ((byte)(4)))
                {

                    // Four bytes per UTF-32 code unit: a count of 10 gives 40 bytes, under the
                    // 252-byte limit of a 256-byte buffer, so all 10 characters are decoded.
                    actualSize = ((int)(pStringn[2 + startIndex])) * 4;
                    //turns out this function coughed up an exception if 
                    //olange (langauge text) was longer that 254 chars. The actualSize value returned by the
                    //device is wrong / unexpected, so we need to fix it.
                    if (actualSize > (s.Length - 4 - startIndex))
                    {
                        actualSize = s.Length - 4 - startIndex;

                    }

                    // Encoding.UTF32 is little-endian UTF-32.
                    newString = new string(char_data, 4 + startIndex, actualSize, System.Text.Encoding.UTF32);
                }
                else
                {
                    // Any other selector byte, including 0, produces an empty string, and the
                    // method still returns 0.
                    newString = "";
                }

            }

            // Trim removes leading and trailing white space from the decoded text.
            newString = newString.Trim();

            if (newString == null)
            {
                return -1;
            }
            else
            {

                return 0;
            }


        }

        /// <summary>
        /// Uses port 0, the common device.
        /// </summary>
        public override int GetLogicStatusAndFeedBack(out int nLogicStatusValue, out int nFeedBackValue)
        {
            return GetLogicStatusAndFeedBack(0, out nLogicStatusValue, out nFeedBackValue);
        }

        /// <summary>
        /// Reads both values from the given port; they stay 0 on the -1 and -2 paths.
        /// </summary>
        public override int GetLogicStatusAndFeedBack(int nPort, out int nLogicStatusValue, out int nFeedBackValue)
        {
            mutex.WaitOne();

            nLogicStatusValue = 0;
            nFeedBackValue = 0;

            DeviceInfo Device = GetDevice(nPort);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                // On this path, the device call assigns both outputs.
                int nRet = Device.GetLogicStatusAndFeedBack(out nLogicStatusValue, out nFeedBackValue);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (ThreadAbortException)
            {
                // As in SetLogicCommandAndReference, this releases the mutex before the abort
                // continues and sets no error text.
                mutex.ReleaseMutex();
                return -2;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "GetLogicStatusAndFeedBack(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();
                return -2;
            }

        }

        /// <summary>
        /// Same as the int form but with a float feedback value; its error text names the overload,
        /// so LastError can tell the two apart.
        /// </summary>
        public override int GetLogicStatusAndFeedBack(out int nLogicStatusValue, out float fFeedBackValue)
        {
            return GetLogicStatusAndFeedBack(0, out nLogicStatusValue, out fFeedBackValue);
        }

        public override int GetLogicStatusAndFeedBack(int nPort, out int nLogicStatusValue, out float fFeedBackValue)
        {
            mutex.WaitOne();

            nLogicStatusValue = 0;
            fFeedBackValue = 0;

            DeviceInfo Device = GetDevice(nPort);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                int nRet = Device.GetLogicStatusAndFeedBack(out nLogicStatusValue, out fFeedBackValue);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (ThreadAbortException)
            {
                mutex.ReleaseMutex();
                return -2;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "GetLogicStatusAndFeedBack(int,float): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();
                return -2;
            }
        }

        /// <summary>
        /// Clearing the queue is a write, so read-only mode refuses it with -1.
        /// </summary>
        public override int ClearDeviceFaultOrEventQueue(int nPortValue)
        {
            mutex.WaitOne();

            if (ReadOnlyMode == true)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.read_only;
                mutex.ReleaseMutex();
                return -1;
            }

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                int nRet = Device.ClearDeviceFaultOrEventQueue();

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "ClearDeviceFaultOrEventQueue(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();
                return -2;
            }
        }

        /// <summary>
        /// GetParameterValueDE reads by Number and Type, so this RealParameter wrapper and the
        /// ParameterID overload reach the same device call.
        /// </summary>
        public override int GetParameterValue(int nPortValue, int nParameterNumber, out int nParameterValue)
        {
            ParameterID Param = new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter);

            return GetParameterValueDE(Param, out nParameterValue);
        }

        public override int GetParameterValue(ParameterID parameterID, out int nParameterValue)
        {
            return GetParameterValueDE(parameterID, out nParameterValue);
        }

        /// <summary>
        /// strDeviceUserText stays null on the -1 and -2 paths.
        /// </summary>
        public override int GetDeviceUserText(int nPortValue, out string strDeviceUserText)
        {
            mutex.WaitOne();

            strDeviceUserText = null;

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                int nRet = Device.GetDeviceUserText(out strDeviceUserText);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "GetDeviceUserText(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();
                return -2;
            }
        }

        /// <summary>
        /// Protected form that takes a full ParameterID, so any parameter type can be converted.
        /// The public port and number overload always uses RealParameter.
        /// </summary>
        protected int ConvertParameterEngineerValueStringToInternalDE(ParameterID parameterID, string strParameterEngineerValue, out int nParameterValue)
        {
            mutex.WaitOne();

            nParameterValue = 0;

            DeviceInfo Device = GetDevice(parameterID.Port);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                // The error prefix names the DeviceInfo method rather than this helper;
                // nParameterValue stays 0 on failure.
                int nRet = Device.ConvertParameterEngineerValueStringToInternal(parameterID.Number, parameterID.Type, strParameterEngineerValue, out nParameterValue);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "ConvertParameterEngineerValueStringToInternal(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();
                return -2;
            }

        }

        public override int ConvertParameterEngineerValueStringToInternal(int nPortValue, int nParameterNumber, string strParameterEngineerValue, out int nParameterValue)
        {
            ParameterID parameterID = new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter);

            return ConvertParameterEngineerValueStringToInternalDE(parameterID, strParameterEngineerValue, out nParameterValue);
        }

        /// <summary>
        /// Enum text lookup for a RealParameter; GetEnumTextDE also asks whether the port is dual
        /// port before reading.
        /// </summary>
        public override int GetEnumText(int nPortValue, int nParameterNumber, int nEnumValue, out String strEnumText)
        {
            ParameterID Param = new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter);

            return GetEnumTextDE(Param, nEnumValue, out strEnumText);
        }

        public override int GetEnumText(ParameterID parameterID, int nEnumValue, out string strEnumText)
        {
            return GetEnumTextDE(parameterID, nEnumValue, out strEnumText);
        }

        /// <summary>
        /// Clearing a single fault or event is a write, so read-only mode refuses it with -1.
        /// </summary>
        public override int ClearDeviceFaultOrEvent(int nPortValue)
        {
            mutex.WaitOne();

            if (ReadOnlyMode == true)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.read_only;
                mutex.ReleaseMutex();
                return -1;
            }

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                int nRet = Device.ClearDeviceFaultOrEvent();

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "ClearDeviceFaultOrEvent(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();
                return -2;
            }
        }

        /// <summary>
        /// Writing user text is refused with -1 in read-only mode.
        /// </summary>
        public override int SetDeviceUserText(int nPortValue, string strDeviceUserText)
        {
            mutex.WaitOne();

            if (ReadOnlyMode == true)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.read_only;
                mutex.ReleaseMutex();
                return -1;
            }

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                int nRet = Device.SetDeviceUserText(strDeviceUserText);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "SetDeviceUserText(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();
                return -2;
            }
        }

        /// <summary>
        /// SetParameterEngineerValueStringDE performs the read-only and port checks for both
        /// overloads.
        /// </summary>
        public override int SetParameterEngineerValueString(int nPortValue, int nParameterNumber, String strParameterEngineerValue)
        {
            ParameterID Param = new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter);

            return SetParameterEngineerValueStringDE(Param, strParameterEngineerValue);
        }

        public override int SetParameterEngineerValueString(ParameterID parameterID, string strParameterEngineerValue)
        {
            return SetParameterEngineerValueStringDE(parameterID, strParameterEngineerValue);
        }

        /// <summary>
        /// Lists the port numbers of the enumerated devices in m_Devices order, so port 0 comes
        /// first.
        /// </summary>
        public override int GetPortsInUse(out int[] ArrayPorts)
        {
            mutex.WaitOne();

            ArrayPorts = null;

            // m_Devices is null only if GetAllDevices has not run; in that case this returns -1
            // and leaves ArrayPorts null.
            if (m_Devices == null)
            {
                mutex.ReleaseMutex();
                return -1;
            }

            // Example: if ports 0, 1 and 3 were found, nSize is 3 and ArrayPorts is {0, 1, 3}.
            int nSize = m_Devices.Count;
            ArrayPorts = new int[nSize];

            int nIndex;
            for (nIndex = 0; nIndex < nSize; nIndex++)
            {
                ArrayPorts[nIndex] = ((DeviceInfo)m_Devices[nIndex]).PortNumber;
            }

            mutex.ReleaseMutex();
            return 0;
        }

        /// <summary>
        /// This overload catches exceptions from the device call itself; the overload with rating
        /// outputs delegates to GetPortDeviceInfoDE instead.
        /// </summary>
        public override int GetPortDeviceInfo(int nPortValue, out int nVendorCode, out int nFamilyCode, out int nConfigurationCode, out bool bCurrentNodeConnection, out String strFamilyText, out String strConfigurationText)
        {
            mutex.WaitOne();

            // Chained assignment sets all three codes to 0, so the caller gets zeros and empty
            // strings on the -1 and -2 paths.
            nConfigurationCode = nFamilyCode = nVendorCode = 0;
            bCurrentNodeConnection = false;
            strFamilyText = strConfigurationText = "";

            DeviceInfo Device = GetDevice(nPortValue);

            int nRet;
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                // The mutex is released here and again in the catch, and then both paths share the
                // single return below.
                nRet = Device.GetPortDeviceInfo(out nVendorCode, out nFamilyCode, out nConfigurationCode, out bCurrentNodeConnection, out  strFamilyText, out strConfigurationText);

                mutex.ReleaseMutex();
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "GetPortDeviceInfo(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();
                nRet = -2;
            }
            return nRet;
        }

        /// <summary>
        /// The outputs are initialized here because the DE helper takes them by ref and does not
        /// touch them when the port is not found.
        /// </summary>
        public override int GetPortDeviceInfo(int nPortValue, out int nVendorCode, out int nFamilyCode, out int nConfigurationCode, out bool bCurrentNodeConnection, out String strFamilyText, out String strConfigurationText, out int nRatingCode, out String strRatingText)
        {
            nConfigurationCode = nFamilyCode = nVendorCode = 0;
            bCurrentNodeConnection = false;
            strFamilyText = strConfigurationText = "";
            nRatingCode = 0;
            strRatingText = "";

            return GetPortDeviceInfoDE(nPortValue, ref nVendorCode, ref nFamilyCode, ref nConfigurationCode,
                                        ref bCurrentNodeConnection, ref strFamilyText, ref strConfigurationText,
                                        ref nRatingCode, ref  strRatingText);
        }

        /// <summary>
        /// The mutex is held only while reading the stored value; a negative value is still written
        /// to the out parameter before -1 is returned.
        /// </summary>
        public override int GetPortValue(out int InitializePortValue)
        {
            mutex.WaitOne();
            InitializePortValue = m_nInitializePortValue;

            if (InitializePortValue < 0)
            {
                mutex.ReleaseMutex();
                return -1;
            }

            mutex.ReleaseMutex();
            return 0;
        }

        /// <summary>
        /// nBrandCode stays 0 on failure; the error prefix names the DeviceInfo method
        /// ReadBrandCode.
        /// </summary>
        public override int GetBrandCode(int nPortValue, out int nBrandCode)
        {
            mutex.WaitOne();

            nBrandCode = 0;

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                int nRet = Device.ReadBrandCode(out nBrandCode);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "ReadBrandCode(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();

                return -2;
            }
        }

        /// <summary>
        /// Same pattern as GetBrandCode, but reads the family code.
        /// </summary>
        public override int GetFamilyCode(int nPortValue, out int nFamilyCode)
        {
            mutex.WaitOne();
            nFamilyCode = 0;

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                int nRet = Device.ReadFamilyCode(out nFamilyCode);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "ReadFamilyCode(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();

                return -2;
            }
        }

        /// <summary>
        /// Same pattern as GetBrandCode, but reads the configuration code.
        /// </summary>
        public override int GetConfigCode(int nPortValue, out int nConfigCode)
        {
            mutex.WaitOne();

            nConfigCode = 0;

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                int nRet = Device.ReadConfigurationCode(out nConfigCode);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "ReadConfigurationCode(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();

                return -2;
            }
        }

        /// <summary>
        /// The DeviceInfo lookup only confirms that the port was enumerated; the value comes from
        /// LibWrap by port number, not from the DeviceInfo.
        /// </summary>
        public override int GetCustomCode(int nPortValue, out int nCustomCode)
        {
            mutex.WaitOne();

            nCustomCode = 0;

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                int nRet = LibWrap.ReadCustomCode(nPortValue, out nCustomCode);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "ReadCustomCode(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();

                return -2;
            }
        }

        /// <summary>
        /// Same as GetCustomCode: the port must be enumerated, then LibWrap is queried by port
        /// number.
        /// </summary>
        public override int GetCustomRev(int nPortValue, out int nCustomRev)
        {
            mutex.WaitOne();

            nCustomRev = 0;

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                int nRet = LibWrap.GetCustomRev(nPortValue, out nCustomRev);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "GetCustomRev(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();

                return -2;
            }
        }

        /// <summary>
        /// Returns the cached flag without taking the mutex or contacting any device.
        /// </summary>
        public override int IsDeviceOnline(out bool bDeviceIsOnline)
        {
            bDeviceIsOnline = m_bIsOnline;
            return 0;

        }

        /// <summary>
        /// The port must be enumerated; the series comes straight from LibWrap.
        /// </summary>
        public override int GetProductSeries(int nPortValue, out int nSeries)
        {
            mutex.WaitOne();

            nSeries = 0;

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                int nRet = LibWrap.GetProductSeries(nPortValue, out nSeries);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "GetProductSeries(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();

                return -2;
            }
        }

        /// <summary>
        /// Makes two native calls under one hold of the mutex: first for the numeric revision, then
        /// for the text. strProductRev stays null if the first call fails.
        /// </summary>
        public override int GetProductRev(int nPortValue, out int nMajorRev, out int nMinorRev, out String strProductRev)
        {
            mutex.WaitOne();
            nMajorRev = 0;
            nMinorRev = 0;
            strProductRev = null;

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            int pRev;
            try
            {
                // A non-zero code here ends the method with that code, so the text call is never
                // made.
                int nRet = LibWrap.GetProductRev(nPortValue, out nMajorRev, out nMinorRev);
                if (nRet != 0)
                {
                    mutex.ReleaseMutex();
                    return nRet;
                }
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "GetProductRev(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();

                return -2;
            }
            // pRev receives the out value of GetProductRevText and becomes this method's return
            // value in place of 0.
            pRev = 0;

            try
            {
                // Marshal.PtrToStringAuto copies a null-terminated string from the native pointer
                // using the platform's default character set.
                strProductRev = Marshal.PtrToStringAuto(LibWrap.GetProductRevText(nPortValue, out pRev));
            }
            catch (Exception exception)
            {
                m_ErrorInfo.m_PortError = "GetProductRevText(): ";
                m_ErrorInfo.m_PortError += exception.Message;

                mutex.ReleaseMutex();

                return -2;
            }

            mutex.ReleaseMutex();
            return pRev;
        }

        /// <summary>
        /// The family text comes back from DeviceInfo as a return value, so a call that does not
        /// throw returns 0, whatever the text is.
        /// </summary>
        public override int GetDeviceFamilyText(int nPortValue, out string strFamilyText)
        {
            mutex.WaitOne();

            strFamilyText = null;

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                strFamilyText = Device.GetDeviceFamilyText();
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "GetDeviceFamilyText(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();

                return -2;
            }
            mutex.ReleaseMutex();
            return 0;

        }

        /// <summary>
        /// Unlike the family text, the status text is an out parameter, and the device's own return
        /// code is passed on.
        /// </summary>
        public override int GetDeviceStatusText(int nPortValue, out string strStatusText)
        {
            mutex.WaitOne();

            strStatusText = null;

            DeviceInfo Device = GetDevice(nPortValue);

            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                int nRet = Device.GetDeviceStatusText(out  strStatusText);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "GetDeviceStatusText(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();

                return -2;
            }
        }

        /// <summary>
        /// strConfigurationText stays null on the -1 path and when the first device call throws.
        /// </summary>
        public override int GetDeviceConfigurationText(int nPortValue, out String strConfigurationText)
        {
            mutex.WaitOne();

            strConfigurationText = null;
            DeviceInfo Device = GetDevice(nPortValue);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                strConfigurationText = Device.GetDeviceConfigurationText();
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "GetDeviceConfigurationText(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();

                return -2;
            }

            // This second native call must also succeed; if it throws, the method returns -2 even
            // though strConfigurationText was already set above.
            try
            {

                Marshal.PtrToStringAuto(LibWrap.ReadConfigText(nPortValue));
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "ReadConfigText(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();

                return -2;
            }

            mutex.ReleaseMutex();
            return 0;
        }

        /// <summary>
        /// Reduces the ParameterID result to its number; nParameterNumber stays -1 unless the
        /// helper returns 0.
        /// </summary>
        public override int GetLastParameterNumber(int nPortValue, out int nParameterNumber)
        {
            nParameterNumber = -1;
            ParameterID lastParameter = new ParameterID();
            // lastParameter is created here because the helper takes it by ref and leaves it
            // unchanged when the port is not found.
            int _retValue = GetLastParameterNumberDE(nPortValue, ParameterType.RealParameter, ref lastParameter);
            if (_retValue == 0)
            {
                nParameterNumber = lastParameter.Number;
            }

            return _retValue;
        }

        /// <summary>
        /// Lets the caller choose the parameter type and returns the whole ParameterID.
        /// </summary>
        public override int GetLastParameterNumber(int nPortValue, ParameterType Type, out ParameterID lastParameter)
        {
            lastParameter = new ParameterID();
            int _retValue = GetLastParameterNumberDE(nPortValue, Type, ref lastParameter);
            return _retValue;
        }

        /// <summary>
        /// The outputs are zeroed first because the helper takes them by ref, and only the device
        /// call assigns them.
        /// </summary>
        public override int GetParameterFormulaLinks(ParameterID parameterID, out int nMultiplierLink, out int nDivisorLink, out int nBaseLink, out int nOffsetLink)
        {
            nMultiplierLink = 0;
            nDivisorLink = 0;
            nBaseLink = 0;
            nOffsetLink = 0;

            int _retValue = GetParameterFormulaLinksDE(parameterID, ref nMultiplierLink, ref nDivisorLink, ref nBaseLink, ref nOffsetLink);

            return _retValue;
        }

        public override int GetParameterFormulaLinks(int nPortValue, int nParameterNumber, out int nMultiplierLink, out int nDivisorLink, out int nBaseLink, out int nOffsetLink)
        {
            nMultiplierLink = 0;
            nDivisorLink = 0;
            nBaseLink = 0;
            nOffsetLink = 0;

            ParameterID parameterID = new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter);

            int _retValue = GetParameterFormulaLinksDE(parameterID, ref nMultiplierLink, ref nDivisorLink, ref nBaseLink, ref nOffsetLink);
            return _retValue;
        }

        /// <summary>
        /// Without a type argument, this counts RealParameter files; the other file and group
        /// overloads that take no type also use RealParameter.
        /// </summary>
        public override int GetFileCount(int nPortValue, out int nFileCount)
        {
            nFileCount = 0;
            int _retValue = GetFileCountDE(nPortValue, ParameterType.RealParameter, ref nFileCount);
            return _retValue;
        }

        public override int GetFileCount(int nPortValue, ParameterType Type, out int nFileCount)
        {
            nFileCount = 0;
            int _retValue = GetFileCountDE(nPortValue, Type, ref nFileCount);
            return _retValue;
        }

        /// <summary>
        /// The name comes back through a ref string, so the caller sees an empty string when the
        /// port is not found.
        /// </summary>
        public override int GetFileName(int nPortValue, ParameterType Type, int nFileNumber, out string strFileName)
        {
            strFileName = "";

            int _retValue = GetFileNameDE(nPortValue, Type, nFileNumber, ref strFileName);
            return _retValue;
        }

        public override int GetGroupCount(int nPortValue, ParameterType Type, int nFileNumber, out int nGroupCount)
        {
            nGroupCount = 0;
            int _retValue = GetGroupCountDE(nPortValue, Type, nFileNumber, ref nGroupCount);
            return _retValue;
        }

        public override int GetGroupName(int nPortValue, ParameterType Type, int nFileNumber, int nGroupNumber, out string strGroupName)
        {
            strGroupName = "";

            int _retValue = GetGroupNameDE(nPortValue, Type, nFileNumber, nGroupNumber, ref strGroupName);
            return _retValue;
        }

        /// <summary>
        /// Starts with an empty array so the caller gets a non-null array when the count lookup
        /// fails.
        /// </summary>
        public override int GetGroupParameters(int nPortValue, ParameterType Type, int nFileNumber, int nGroupNumber, out ParameterID[] parameterIDs)
        {
            parameterIDs = new ParameterID[0];

            int _retValue = GetGroupParametersDE(nPortValue, Type, nFileNumber, nGroupNumber, ref parameterIDs);

            return _retValue;
        }

        public override int GetFileName(int nPortValue, int nFileNumber, out string strFileName)
        {
            strFileName = "";

            int _retValue = GetFileNameDE(nPortValue, ParameterType.RealParameter, nFileNumber, ref strFileName);
            return _retValue;
        }

        public override int GetGroupCount(int nPortValue, int nFileNumber, out int nGroupCount)
        {
            nGroupCount = 0;
            int _retValue = GetGroupCountDE(nPortValue, ParameterType.RealParameter, nFileNumber, ref nGroupCount);
            return _retValue;
        }

        public override int GetGroupName(int nPortValue, int nFileNumber, int nGroupNumber, out string strGroupName)
        {
            strGroupName = "";

            int _retValue = GetGroupNameDE(nPortValue, ParameterType.RealParameter, nFileNumber, nGroupNumber, ref strGroupName);
            return _retValue;
        }

        /// <summary>
        /// Converts the ParameterID list to bare numbers, leaving ParameterNumbers null unless the
        /// helper returns 0. Example: IDs with numbers 5, 9 and 12 give {5, 9, 12}.
        /// </summary>
        public override int GetGroupParameters(int nPortValue, int nFileNumber, int nGroupNumber, out int[] ParameterNumbers)
        {
            ParameterID[] parameterIDs = new ParameterID[0];

            ParameterNumbers = null;


            int _retValue = GetGroupParametersDE(nPortValue, ParameterType.RealParameter, nFileNumber, nGroupNumber, ref parameterIDs);

            if (_retValue == 0)
            {
                ParameterNumbers = new int[parameterIDs.Length];
                int i;
                for (i = 0; i < parameterIDs.Length; i++)
                {
                    ParameterNumbers[i] = parameterIDs[i].Number;
                }
            }

            return _retValue;
        }

        /// <summary>
        /// Asks LibWrap directly while holding the mutex, with no port lookup.
        /// </summary>
        public override int IsMultiDriveMode(out bool bIsMultiDriveMode)
        {
            mutex.WaitOne();
            bIsMultiDriveMode = false;
            int _retValue = LibWrap.IsMultiDriveMode(out bIsMultiDriveMode);
            mutex.ReleaseMutex();
            return _retValue;
        }

        /// <summary>
        /// Uses the cached port when it is known; otherwise it finds the first device in m_Devices
        /// that LibWrap reports as local, caches that port and returns 0.
        /// </summary>
        public override int GetConnectedPortValue(out int ConnectedPortValue)
        {
            mutex.WaitOne();
            int retValue = -1;
            ConnectedPortValue = m_nConnectedPortValue;

            // A negative value means GetAllDevices found no local port, so the devices are checked
            // again.
            if (ConnectedPortValue < 0)
            {
                if (m_Devices != null)
                {
                    int nCount = 0;
                    while (nCount < m_Devices.Count)
                    {
                        DeviceInfo device = (DeviceInfo)m_Devices[nCount];
                        // The first match in list order is cached in the field, so later calls
                        // skip this scan.
                        if (LibWrap.IsLocalPort(device.PortNumber) == true)
                        {
                            m_nConnectedPortValue = device.PortNumber;
                            ConnectedPortValue = m_nConnectedPortValue;
                            mutex.ReleaseMutex();
                            return 0;
                        }
                        nCount++;
                    }
                }
            }
            else
            {
                // A cached value is returned with 0; when no local port is found,
                // ConnectedPortValue keeps the negative value and -1 is returned.
                retValue = 0;
            }

            mutex.ReleaseMutex();
            return retValue;
        }

        /// <summary>
        /// Always uses RealParameter. Returns -1 when the device is missing.
        /// </summary>
        public override int GetDescriptorAttributes(int nPortValue, int nParameterNumber, out structParameterDescriptorAttributes DescriptorAttributes)
        {
            mutex.WaitOne();
            int retValue = -1;

            DescriptorAttributes = new structParameterDescriptorAttributes();

            DeviceInfo device = GetDevice(nPortValue);
            if (device != null)
            {
                // When the port is not found, the caller gets the default-constructed struct from
                // above.
                retValue = device.GetDescriptorAttributes(nParameterNumber, ParameterType.RealParameter, ref  DescriptorAttributes);
            }
            else
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
            }

            mutex.ReleaseMutex();
            return retValue;
        }


        /// <summary>
        /// Hands out a new AcquisitionUpdateDE on each call, all sharing one CentralUpdateDE per
        /// DeviceAccessDE instance.
        /// </summary>
        public override IRAAcquisitionUpdate GetNewAcquisitionUpdate(CommLostEventHandler commLostEventHandler)
        {
            try
            {
                lock (m_lockCentralUpdate)
                {
                    // The test and the creation both happen inside the lock, so two threads making
                    // their first call at once still create only one CentralUpdateDE.
                    if (m_centralUpdate is null)
                    {
                        m_centralUpdate = new CentralUpdateDE(this);
                    }
                }
                return new AcquisitionUpdateDE(this, commLostEventHandler, m_centralUpdate);
            }
            catch
            {
                // Any exception from creating either object becomes a null return, so callers must
                // check for null.
                return null;
            }
        }

        override public string ToString()
        {
            return base.ToString();
        }

        /// <summary>
        /// Sets bDualPort to false and returns -1 if the port is not found; otherwise the device
        /// answers. GetEnumTextDE calls this while already holding the mutex.
        /// </summary>
        public override int PortIsDualPort(int nPortValue, out bool bDualPort)
        {
            bDualPort = false;
            int nRet = -1;

            mutex.WaitOne();

            DeviceInfo device = GetDevice(nPortValue);
            if (device != null)
            {
                nRet = device.PortIsDualPort(out bDualPort);
            }
            else
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
            }

            mutex.ReleaseMutex();
            return nRet;
        }

        /// <summary>
        /// Finds out whether the port has a real port and asks for the virtual support bits when it
        /// does not; a non-zero result from the type lookup is returned as is.
        /// </summary>
        public override int GetPortDeviceSupportBits(int nPortValue, out ProductOptionSupportBits supportBits)
        {
            supportBits = new ProductOptionSupportBits();

            bool bCurrentNodeConnection, bHasRealPort, bHasVirtualPort;

            int ret = GetPortDeviceType(nPortValue, out bCurrentNodeConnection, out bHasRealPort, out bHasVirtualPort);

            if (ret != 0)
            {
                return ret;
            }
            // Example: bHasRealPort false gives bVirtual true, even when bHasVirtualPort is also
            // false.
            return GetPortDeviceSupportBitsDE(nPortValue, !bHasRealPort, out supportBits);
        }

        public override int GetPortDeviceExtendedSupportBits(int nPortValue, out ExtendedProductOptionSupportBits extSupportBits)
        {
            extSupportBits = new ExtendedProductOptionSupportBits();

            bool bCurrentNodeConnection, bHasRealPort, bHasVirtualPort;

            int ret = GetPortDeviceType(nPortValue, out bCurrentNodeConnection, out bHasRealPort, out bHasVirtualPort);

            if (ret != 0)
            {
                return ret;
            }
            return GetPortDeviceExtendedSupportBitsDE(nPortValue, !bHasRealPort, out extSupportBits);
        }

        /// <summary>
        /// Skips the type lookup and uses the caller's bVirtual directly.
        /// </summary>
        public override int GetPortDeviceSupportBits(int nPortValue, bool bVirtual, out ProductOptionSupportBits supportBits)
        {
            return GetPortDeviceSupportBitsDE(nPortValue, bVirtual, out supportBits);
        }

        public override int GetPortDeviceExtendedSupportBits(int nPortValue, bool bVirtual, out ExtendedProductOptionSupportBits extendedSupportBits)
        {
            return GetPortDeviceExtendedSupportBitsDE(nPortValue, bVirtual, out extendedSupportBits);

        }

        /// <summary>
        /// Both the port that owns the indirect parameter and the queried port must be enumerated;
        /// the list comes from the device that owns the indirect parameter.
        /// </summary>
        public override int GetParametersForIndirects(int nPortToQuery, ParameterID indirectParameter, out ParameterID[] parameterIDs)
        {
            parameterIDs = new ParameterID[0];

            int returnVal = -1;

            mutex.WaitOne();

            DeviceInfo device = GetDevice(indirectParameter.Port);
            DeviceInfo device2 = GetDevice(nPortToQuery);
            if (device != null && device2 != null)
            {
                // The queried port number is passed along, but only the indirect parameter's
                // device is called.
                returnVal = device.GetParametersForIndirects(nPortToQuery, indirectParameter, ref parameterIDs);
            }
            else
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
            }
            mutex.ReleaseMutex();
            return returnVal;
        }

        /// <summary>
        /// Same checks as the overload above, but fills an array of ParameterName_ID instead.
        /// </summary>
        public override int GetParametersForIndirects(int nPortToQuery, ParameterID indirectParameter, out ParameterName_ID[] parameterIDs)
        {
            parameterIDs = new ParameterName_ID[0];
            int returnVal = -1;

            mutex.WaitOne();

            DeviceInfo device = GetDevice(indirectParameter.Port);
            DeviceInfo device2 = GetDevice(nPortToQuery);
            if (device != null && device2 != null)
            {
                returnVal = device.GetParametersForIndirects(nPortToQuery, indirectParameter, ref parameterIDs);
            }
            else
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
            }
            mutex.ReleaseMutex();
            return returnVal;
        }

        /// <summary>
        /// Thin wrapper; the port rules are in GetPortSupportsIndirectSelectionsDE.
        /// </summary>
        public override int GetPortSupportsIndirectSelections(int nPortToQuery, ParameterID indirectParameter, out bool IncludesIndirectTypesLists)
        {
            return GetPortSupportsIndirectSelectionsDE(nPortToQuery, indirectParameter, out IncludesIndirectTypesLists);
        }

        public override int ConvertParameterInternalValueToEngineer(ParameterID parameterID, int nParameterValue, out string strParameterEngineerValue)
        {
            return ConvertParameterInternalValueToEngineerDE(parameterID, nParameterValue, out  strParameterEngineerValue);
        }

        public override int ConvertParameterEngineerValueStringToInternal(ParameterID parameterID, string strParameterEngineerValue, out int nParameterValue)
        {
            return ConvertParameterEngineerValueStringToInternalDE(parameterID, strParameterEngineerValue, out  nParameterValue);
        }

        /// <summary>
        /// The struct is created here and passed by ref, so the helper can fill it or mark it
        /// invalid.
        /// </summary>
        public override int GetFullParameterOfflineDescription(ParameterID parameterID, out structFullParameterOfflineInfo structFullParameterOffline)
        {
            structFullParameterOffline = new structFullParameterOfflineInfo();

            return GetFullParameterOfflineDescriptionDE(parameterID, ref structFullParameterOffline);
        }

        /// <summary>
        /// The outputs start false, and the helper assigns them only when the port exists.
        /// </summary>
        public override int GetPortDeviceType(int nPortValue, out bool bCurrentNodeConnection, out bool bHasRealPort, out bool bHasVirtualPort)
        {
            bCurrentNodeConnection = false;
            bHasRealPort = bHasVirtualPort = false;

            return GetPortDeviceTypeDE(nPortValue, ref bCurrentNodeConnection, ref bHasRealPort, ref bHasVirtualPort);
        }

        /// <summary>
        /// Public, unlike the other DE helpers, and takes the struct by ref rather than out.
        /// </summary>
        public int GetFullParameterOfflineDescriptionDE(ParameterID parameterID, ref structFullParameterOfflineInfo structFullParameterOffline)
        {
            mutex.WaitOne();

            int _returnValue = -1;

            DeviceInfo _device = GetDevice(parameterID.Port);
            if (_device != null)
            {
                _returnValue = _device.GetFullParameterOfflineDescription(parameterID, ref structFullParameterOffline);
            }
            else
            {
                // An unknown port is reported through Exists_Valid as well as through the -1
                // return.
                structFullParameterOffline.Exists_Valid = false;

                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
            }

            mutex.ReleaseMutex();

            return _returnValue;
        }

        /// <summary>
        /// Delegates to GetFullParameterDescription, so it behaves exactly like that method.
        /// </summary>
        public override int GetNonValueOnlineParameterInfo(ParameterID parameterID, out structFullParameterInfo structFullParameter)
        {
            return GetFullParameterDescription(parameterID, out structFullParameter);
        }

        /// <summary>
        /// Reads one byte from the common device with a generic request using service 0, so it
        /// works in read-only mode.
        /// </summary>
        public override int GetLanguageCode(out int nLanguageCode)
        {
            nLanguageCode = -1;
            byte[] DataArray = new byte[20];
            int nDataSize = 0;

            // Goes through the seven-argument SendGeneric: port 0, service 0, class 1, instance 0,
            // attribute 2.
            int nRet = SendGeneric(0, 0, 1, 0, 2, ref DataArray, ref nDataSize);

            if (nRet != 0)
            {
                return nRet;
            }
            // Only the first byte is used, so the code is between 0 and 255; nLanguageCode stays
            // -1 on failure.
            nLanguageCode = DataArray[0];
            return 0;
        }

        /// <summary>
        /// Always returns 0; the answer is only in bDoesExist, which stays false for a null or
        /// invalid ID, an unknown port, a failed lookup or an exception.
        /// </summary>
        public override int GetDoesParameterExists(ParameterID parameterID, out bool bDoesExist)
        {
            bDoesExist = false;

            // A null or invalid ID returns before the mutex is taken.
            if (parameterID != null && parameterID.IsValid == true)
            {

                mutex.WaitOne();


                try
                {
                    ZenmeTro.structFullParameterInfo structFullParameter = new ZenmeTro.structFullParameterInfo();

                    // This lookup re-enters the mutex already held above.
                    DeviceInfo _device = GetDevice(parameterID.Port);
                    if (_device != null)
                    {
                        // Only a 0 return with Exists_Valid set counts as existing.
                        if (_device.GetFullParameterDescription(parameterID, ref structFullParameter) == 0)
                        {
                            if (structFullParameter.Exists_Valid == true)
                            {
                                bDoesExist = true;
                            }
                        }
                    }
                }
                catch
                {
                }

                // The catch above swallows every exception, so this release is reached on every
                // path inside the if.
                mutex.ReleaseMutex();
            }
            return 0;
        }

        #region Properties
        /// <summary>
        /// Browsable(false) hides the property from designer property grids.
        /// </summary>
        [Browsable(false)]
        public override string LastError
        {
            // Returns the text held in m_ErrorInfo; methods in this class only ever overwrite it.
            get { return m_ErrorInfo.m_PortError; }
        }

        #endregion
        //---------------------------------------------------------------------------------------------
        protected DeviceInfo GetDevice(int nPortNumber)
        {
            // Linear search by PortNumber that returns the first match, or null for an unknown
            // port or before m_Devices exists. GetAllDevices adds each port at most once, so the
            // first match is the only one. Callers usually already hold the mutex, and this
            // re-enters it.
            mutex.WaitOne();

            if (m_Devices == null)
            {
                mutex.ReleaseMutex();
                return null;
            }

            int nSize = m_Devices.Count;

            for (int i = 0; i < nSize; i++)
            {
                DeviceInfo deviceInfo = (DeviceInfo)(m_Devices[i]);
                // Example: with ports 0, 2 and 5 in m_Devices, a request for 5 returns the third
                // entry and a request for 3 returns null.
                if (deviceInfo.PortNumber == nPortNumber)
                {
                    mutex.ReleaseMutex();
                    return deviceInfo;
                }
            }
            mutex.ReleaseMutex();
            return null;
        }

        //---------------------------------------------------------------------------------------------
        protected void GetAllDevices(bool bAddDriveExplorerConnected)
        {
            // Rebuilds m_Devices from scratch: port 0 is always added, then each port whose bit is
            // set in the peer mask or the active virtual mask.
            mutex.WaitOne();

            int nPortsFoundValue;

            // Replacing the list drops any DeviceInfo objects built earlier.
            m_Devices = new ArrayList();

            // Always get the Common device(Port =0)
            int nSize = LibWrap.GetParmDataArraySize(0);

            DeviceInfo dev = null;
            // The common device is added before any native enumeration, so m_Devices holds port 0
            // even when the reads below fail.
            dev = new DeviceInfo(0, nSize, m_ErrorInfo, bAddDriveExplorerConnected);
            m_Devices.Add(dev);

            int Peers;

            // A -1 from the peer read leaves only the common device.
            if (LibWrap.ReadPeers(out Peers) == -1)
            {
                mutex.ReleaseMutex();
                return;
            }

            int ActiveVirtual;

            try
            {
                // A non-zero code ends enumeration with only the common device, even if peers were
                // read.
                if (LibWrap.ReadAcitiveVirtial(out ActiveVirtual) != 0)
                {
                    mutex.ReleaseMutex();
                    return;
                }
            }
            catch
            {
                // An exception here is treated as no active virtual ports, so enumeration
                // continues with the peer mask alone.
                ActiveVirtual = 0;
            }

            nPortsFoundValue = 0;
            // nPortsFoundValue is incremented before use, so ports 1 through PortCount - 1 are
            // tested; if PortCount were 8, those would be ports 1 to 7.
            while (nPortsFoundValue < ZenmeTro.DeviceAccess.PortCount - 1) //-1 to skip common device
            {
                nPortsFoundValue++;
                // Port n has bit 1 << n in each mask: with Peers 6 (binary 110) and ActiveVirtual
                // 8 (binary 1000), ports 1, 2 and 3 are added and port 4 is not.
                int portValue = 1 << nPortsFoundValue;
                if ((portValue & Peers) > 0 || (portValue & ActiveVirtual) > 0)
                {
                    // Each device gets the array size that LibWrap reports for its own port.
                    nSize = LibWrap.GetParmDataArraySize(nPortsFoundValue);

                    dev = new DeviceInfo(nPortsFoundValue, nSize, m_ErrorInfo);
                    m_Devices.Add(dev);

                    // Each local port overwrites the cached value, so the last local port found is
                    // kept.
                    if (LibWrap.IsLocalPort(nPortsFoundValue))
                        m_nConnectedPortValue = nPortsFoundValue;

                }
            }

            mutex.ReleaseMutex();
        }

        //---------------------------------------------------------------------------------------------
        protected int GetParameterValueDE(ParameterID parameterID, out int nParameterValue)
        {
            // Shared by both GetParameterValue overloads; nParameterValue stays 0 on failure.
            mutex.WaitOne();

            nParameterValue = 0;

            DeviceInfo Device = GetDevice(parameterID.Port);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                int nRet = Device.GetParameterValue(parameterID.Number, parameterID.Type, out nParameterValue);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "GetParameterValue(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();
                return -2;
            }
        }

        protected int SetParameterValueDE(ParameterID parameterID, int nParameterValue)
        {
            // The one read-only check for both SetParameterValue overloads; a refusal returns -1
            // before the port lookup.
            mutex.WaitOne();

            if (ReadOnlyMode == true)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.read_only;
                mutex.ReleaseMutex();
                return -1;
            }

            DeviceInfo Device = GetDevice(parameterID.Port);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                int nRet = Device.SetParameterValue(parameterID.Number, parameterID.Type, nParameterValue);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "SetParameterValue(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();
                return -2;
            }
        }

        protected int GetParameterEngineerValueStringDE(ParameterID parameterID, out String strParameterEngineerValue)
        {
            // Reads the engineering string for any parameter type; the value stays null on
            // failure.
            mutex.WaitOne();

            strParameterEngineerValue = null;

            DeviceInfo Device = GetDevice(parameterID.Port);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                int nRet = Device.GetParameterStringValue(parameterID.Number, parameterID.Type, out strParameterEngineerValue);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "GetParameterStringValue(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();
                return -2;
            }
        }

        /// <summary>
        /// A LinkWrittenEvent is raised only after a successful write, with source and sink both on
        /// the same port as RealParameter. Handlers run while this thread still holds the mutex.
        /// Calls they make on the same thread go through, and other threads wait until the handlers
        /// return.
        /// </summary>
        protected int SetParameterLinkValueDE(int nPortValue, int nParameterNumber, int nSinkValue)
        {
            mutex.WaitOne();

            if (ReadOnlyMode == true)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.read_only;
                mutex.ReleaseMutex();
                return -1;
            }

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                int nRet = Device.SetParameterLinkValue(nParameterNumber, nSinkValue);

                // Example: port 3, parameter 10 and sink value 25 give a source ID of port 3
                // number 10 and a sink ID of port 3 number 25.
                if ((nRet == 0) && (LinkWrittenEvent != null))
                    LinkWrittenEvent(this, new LinkChangedEventArgs(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter), new ParameterID(nPortValue, nSinkValue, ParameterType.RealParameter)));

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "SetParameterLinkValue(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();
                return -2;
            }
        }

        protected int SetParameterEngineerValueStringDE(ParameterID parameterID, String strParameterEngineerValue)
        {
            // Shared by both SetParameterEngineerValueString overloads; read-only mode refuses
            // with -1 before the port lookup.
            mutex.WaitOne();

            if (ReadOnlyMode == true)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.read_only;
                mutex.ReleaseMutex();
                return -1;
            }

            DeviceInfo Device = GetDevice(parameterID.Port);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                mutex.ReleaseMutex();
                return -1;
            }

            try
            {
                int nRet = Device.SetParameterEngineerValueString(parameterID.Number, parameterID.Type, strParameterEngineerValue);

                mutex.ReleaseMutex();
                return nRet;
            }
            catch (Exception e)
            {
                m_ErrorInfo.m_PortError = "SetParameterEngineerValueString(): ";
                m_ErrorInfo.m_PortError += e.Message;

                mutex.ReleaseMutex();
                return -2;
            }
        }

        protected int ConvertParameterInternalValueToEngineerDE(ParameterID parameterID, int nParameterValue, out String strParameterEngineerValue)
        {
            // Returns -1 with null text for an unknown port, -2 on an exception and otherwise the
            // device's code; the normal paths share the release at the end.
            mutex.WaitOne();

            strParameterEngineerValue = null;
            int nRet = -1;

            DeviceInfo Device = GetDevice(parameterID.Port);
            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
            }
            else
            {
                try
                {
                    // Example: VirtualParameter gives indirect and split both true,
                    // VirtualDiagnostic gives indirect true and split false, and the type cast
                    // from 4 gives indirect false and split true.
                    Boolean bIsIndirectType = (parameterID.Type == ParameterType.VirtualParameter || parameterID.Type == ParameterType.VirtualDiagnostic);
                    // A type equal to none of VirtualParameter, VirtualDiagnostic or the value 4
                    // leaves both flags false.
                    Boolean bIsSplit = (parameterID.Type == ParameterType.VirtualParameter || parameterID.Type == (ParameterType)4);

                    // Only Number and the two flags reach the device, so the type matters only
                    // through these flags.
                    nRet = Device.ConvertParameterInternalValueToEngineer(bIsIndirectType, bIsSplit, parameterID.Number, nParameterValue, out strParameterEngineerValue);
                }
                catch (Exception e)
                {
                    m_ErrorInfo.m_PortError = "ConvertParameterInternalValueToEngineer(): ";
                    m_ErrorInfo.m_PortError += e.Message;

                    mutex.ReleaseMutex();
                    return -2;
                }
            }

            mutex.ReleaseMutex();
            return nRet;
        }

        protected int GetParameterLinkValueDE(ParameterID parameterID, out int nLinkValue)
        {
            // Unlike most helpers, an unknown port returns 1 rather than -1, with nLinkValue left
            // at -1.
            mutex.WaitOne();

            nLinkValue = -1;
            int nRet = 1;

            DeviceInfo Device = GetDevice(parameterID.Port);
            if (Device != null)
            {
                try
                {
                    nRet = Device.GetParameterLinkValue(parameterID.Number, parameterID.Type, out nLinkValue);
                }
                catch (Exception e)
                {
                    m_ErrorInfo.m_PortError = "GetParameterLinkValue(): ";
                    m_ErrorInfo.m_PortError += e.Message;

                    mutex.ReleaseMutex();
                    return -2;
                }
            }
            else
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
            }
            mutex.ReleaseMutex();
            return nRet;
        }

        protected int GetEnumTextDE(ParameterID parameterID, int nEnumValue, out String strEnumText)
        {
            // Returns -1 with null text for an unknown port, -2 on an exception and otherwise the
            // device's code.
            mutex.WaitOne();

            strEnumText = null;

            DeviceInfo Device = GetDevice(parameterID.Port);
            int nRet = -1;

            if (Device == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
            }
            else
            {
                try
                {
                    Boolean bIsIndirectType = (parameterID.Type == ParameterType.VirtualParameter || parameterID.Type == ParameterType.VirtualDiagnostic);
                    Boolean bIsSplit = (parameterID.Type == ParameterType.VirtualParameter || parameterID.Type == (ParameterType)4);
                    Boolean bIsDualPort;

                    // Re-enters the mutex through the public PortIsDualPort; its return code is
                    // ignored, and bIsDualPort is false when that check fails.
                    PortIsDualPort(parameterID.Port, out bIsDualPort);

                    // Example: a VirtualParameter on a dual port gives true, while the same
                    // parameter on a port that is not dual, or a type that is neither
                    // VirtualParameter nor VirtualDiagnostic on a dual port, gives false.
                    Boolean bIsDualPortIndirectValue = (bIsDualPort && bIsIndirectType);

                    nRet = Device.ReadEnum(parameterID.Number, bIsIndirectType, bIsDualPortIndirectValue, bIsSplit, nEnumValue, out strEnumText);
                }
                catch (Exception e)
                {
                    m_ErrorInfo.m_PortError = "ReadEnum(): ";
                    m_ErrorInfo.m_PortError += e.Message;

                    mutex.ReleaseMutex();
                    return -2;
                }
            }
            mutex.ReleaseMutex();
            return nRet;
        }

        protected int GetParameterFormulaLinksDE(ParameterID parameterID, ref int nMultiplierLink, ref int nDivisorLink, ref int nBaseLink, ref int nOffsetLink)
        {
            // Passes the whole ParameterID, so the device sees the type; the outputs stay as the
            // caller set them when the port is not found.
            mutex.WaitOne();

            int nRet = -1;

            DeviceInfo Device = GetDevice(parameterID.Port);
            if (Device != null)
            {
                nRet = Device.GetParameterFormulaLinks(parameterID, ref nMultiplierLink, ref nDivisorLink, ref nBaseLink, ref nOffsetLink);
            }
            else
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
            }
            mutex.ReleaseMutex();

            return nRet;
        }

        protected int GetPortSupportsIndirectSelectionsDE(int nPortToQuery, ParameterID indirectParameter, out bool IncludesIndirectTypesLists)
        {
            // Both ports must be enumerated; if either is not, the error text is set but 0 is
            // still returned.
            mutex.WaitOne();

            IncludesIndirectTypesLists = false;
            // The default of 0 means a port outside the rule below also returns 0, with
            // IncludesIndirectTypesLists false.
            int nRet = 0;

            DeviceInfo deviceQuery = GetDevice(nPortToQuery);
            DeviceInfo deviceSelector = GetDevice(indirectParameter.Port);
            if (deviceQuery == null || deviceSelector == null)
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
            }
            else
            {
                bool bDualPort = false;
                bool bVirtual = false;

                deviceQuery.PortIsDualPort(out bDualPort);
                deviceQuery.PortIsVirtualPort(out bVirtual);

                // Only the common port, a dual port or a virtual port is asked. Port 0 always
                // qualifies, while a port that is neither dual nor virtual gets false without a
                // device call.
                if ((nPortToQuery == 0) || bDualPort || bVirtual)
                {
                    // Only the parameter Number reaches the selector device; its port was used
                    // only for the lookup.
                    nRet = deviceSelector.GetPortSupportsIndirectSelections(nPortToQuery, indirectParameter.Number, ref IncludesIndirectTypesLists);
                }
            }
            mutex.ReleaseMutex();

            return nRet;
        }

        //---------------------------------------------------------------------------------------------
        protected int GetFileCountDE(int nPortValue, ParameterType Type, ref int nFileCount)
        {
            // The file and group helpers below share one shape: look up the port, forward to
            // DeviceInfo, and for an unknown port set the error text and return -1 with the ref
            // output unchanged.
            mutex.WaitOne();

            int nRet = -1;

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device != null)
            {
                nRet = Device.GetFileCount(Type, ref nFileCount);
            }
            else
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
            }
            mutex.ReleaseMutex();
            return nRet;
        }

        protected int GetFileNameDE(int nPortValue, ParameterType Type, int nFileNumber, ref String strFileName)
        {
            mutex.WaitOne();

            int nRet = -1;

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device != null)
            {
                nRet = Device.GetFileName(Type, nFileNumber, ref strFileName);
            }
            else
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
            }
            mutex.ReleaseMutex();
            return nRet;
        }

        protected int GetGroupCountDE(int nPortValue, ParameterType Type, int nFileNumber, ref int nGroupCount)
        {
            mutex.WaitOne();

            int nRet = -1;

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device != null)
            {
                nRet = Device.GetGroupCount(Type, nFileNumber, ref nGroupCount);
            }
            else
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
            }
            mutex.ReleaseMutex();
            return nRet;
        }

        protected int GetGroupNameDE(int nPortValue, ParameterType Type, int nFileNumber, int nGroupNumber, ref String strGroupName)
        {
            mutex.WaitOne();

            int nRet = -1;

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device != null)
            {
                nRet = Device.GetGroupName(Type, nFileNumber, nGroupNumber, ref strGroupName);
            }
            else
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
            }
            mutex.ReleaseMutex();
            return nRet;
        }

        /// <summary>
        /// Builds the list without holding the mutex across the loop. The count and each ID are
        /// fetched by separate helpers that take and release it, so other threads can make device
        /// calls between fetches.
        /// </summary>
        protected int GetGroupParametersDE(int nPortValue, ParameterType Type, int nFileNumber, int nGroupNumber, ref ParameterID[] parameterIDs)
        {
            byte nParameterCountInGroup;

            // The count is a byte, so a group yields at most 255 parameters here.
            int nRet = GetGroupParameterCount(nPortValue, Type, nFileNumber, nGroupNumber, out nParameterCountInGroup);
            if (nRet != 0)
            {
                return nRet;
            }

            // parameterIDs is replaced before the loop; if a later fetch fails, the caller gets
            // this array with the remaining entries null.
            parameterIDs = new ParameterID[nParameterCountInGroup];
            byte nParameterIndex;

            ParameterID parameter;
            for (nParameterIndex = 0; nParameterIndex < nParameterCountInGroup; nParameterIndex++)
            {
                // Thread.Sleep(0) gives the rest of the time slice to other ready threads between
                // device reads.
                Thread.Sleep(0);

                nRet = GetGroupParameterId(nPortValue, Type, nFileNumber, nGroupNumber, nParameterIndex, out parameter);
                if (nRet != 0)
                {
                    // A failure returns its code at once; entries fetched before it stay filled.
                    return nRet;
                }

                parameterIDs[nParameterIndex] = parameter;
            }

            return 0;
        }

        private int GetGroupParameterCount(int nPortValue, ParameterType Type, int nFileNumber, int nGroupNumber, out byte count)
        {
            // try/finally releases the mutex on every exit, including an exception from the
            // device, which then passes to the caller.
            mutex.WaitOne();
            try
            {
                count = 0;

                DeviceInfo Device = GetDevice(nPortValue);
                if (Device == null)
                {
                    m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                    return -1;
                }
                else
                {

                    // count was set to 0 above, so it is assigned on the unknown-port path too;
                    // the device call overwrites it here.
                    int nRet = Device.GetGroupParameterCount(Type, nFileNumber, nGroupNumber, out count);
                    return nRet;
                }
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        private int GetGroupParameterId(int nPortValue, ParameterType Type, int nFileNumber, int nGroupNumber, byte parameterIndex, out ParameterID parameter)
        {
            // Same try/finally pattern as the count helper; GetGroupParametersDE reaches this only
            // after GetGroupParameterCount has found the port.
            mutex.WaitOne();
            try
            {
                DeviceInfo device = GetDevice(nPortValue);

                int retCode = device.GetGroupParameter(Type, nFileNumber, nGroupNumber, parameterIndex, out parameter);
                return retCode;
            }
            finally
            {
                mutex.ReleaseMutex();
            }
        }

        protected int GetFullParameterDescriptionDE(ParameterID parameterID, out structFullParameterInfo structFullParameter)
        {
            // The struct is created before the lookup, so the out parameter is set on every path.
            mutex.WaitOne();

            int nRet = -1;

            structFullParameter = new structFullParameterInfo();

            DeviceInfo Device = GetDevice(parameterID.Port);
            if (Device != null)
            {
                nRet = Device.GetFullParameterDescription(parameterID, ref structFullParameter);
            }
            else
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
                // Exists_Valid false marks an unknown port in the struct itself, alongside the -1
                // return.
                structFullParameter.Exists_Valid = false;
            }
            mutex.ReleaseMutex();

            return nRet;
        }

        protected int GetLastParameterNumberDE(int nPortValue, ParameterType Type, ref ParameterID lastParameter)
        {
            // lastParameter is left as the caller passed it when the port is not found.
            mutex.WaitOne();

            int nRet = -1;

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device != null)
            {
                nRet = Device.GetLastParameterNumber(Type, ref lastParameter);
            }
            else
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
            }
            mutex.ReleaseMutex();
            return nRet;
        }

        protected int GetPortDeviceTypeDE(int nPortValue, ref Boolean bCurrentNodeConnection, ref Boolean bHasRealPort, ref Boolean bHasVirtualPort)
        {
            // The three flags stay as the caller set them when the port is not found;
            // GetPortDeviceSupportBits reads bHasRealPort only after a 0 return.
            mutex.WaitOne();

            int nRet = -1;

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device != null)
            {
                nRet = Device.GetPortDeviceType(ref bCurrentNodeConnection, ref bHasRealPort, ref bHasVirtualPort);
            }
            else
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
            }
            mutex.ReleaseMutex();

            return nRet;
        }

        protected int GetPortDeviceInfoDE(int nPortValue, ref int nVendorCode, ref int nFamilyCode, ref int nConfigurationCode, ref Boolean bCurrentNodeConnection, ref String strFamilyText, ref String strConfigurationText, ref int nRatingCode, ref String strRatingText)
        {
            // Passes the rating code and text through by ref along with the other device fields.
            mutex.WaitOne();

            int nRet = -1;

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device != null)
            {
                nRet = Device.GetPortDeviceInfo(ref nVendorCode, ref nFamilyCode, ref nConfigurationCode, ref bCurrentNodeConnection, ref strFamilyText, ref strConfigurationText, ref nRatingCode, ref strRatingText);
            }
            else
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
            }
            mutex.ReleaseMutex();

            return nRet;
        }

        protected int GetPortDeviceSupportBitsDE(int nPortValue, bool bVirtual, out ProductOptionSupportBits supportBits)
        {
            // The default struct is assigned before the mutex is taken, so the out parameter is
            // set on the -1 path too.
            supportBits = new ProductOptionSupportBits();

            int ret = -1;

            mutex.WaitOne();

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device != null)
            {
                ret = Device.GetPortDeviceSupportBits(bVirtual, ref supportBits);
            }
            else
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
            }
            mutex.ReleaseMutex();

            return ret;
        }

        protected int GetPortDeviceExtendedSupportBitsDE(int nPortValue, bool bVirtual, out ExtendedProductOptionSupportBits extendedSupportBits)
        {
            extendedSupportBits = new ExtendedProductOptionSupportBits();

            int ret = -1;

            mutex.WaitOne();

            DeviceInfo Device = GetDevice(nPortValue);
            if (Device != null)
            {
                // The extended bits come from DeviceInfo.GetExendedPortDeviceSupportBits with the
                // caller's bVirtual flag.
                ret = Device.GetExendedPortDeviceSupportBits(bVirtual, ref extendedSupportBits);
            }
            else
            {
                m_ErrorInfo.m_PortError = ZalmeNexResource.device_not_exist;
            }
            mutex.ReleaseMutex();

            return ret;
        }

        /// <summary>
        /// Builds a fresh instance with the same start port and client app, then copies the access
        /// mode and the access-level flag.
        /// </summary>
        public override DeviceAccess Clone()
        {
            ZenmeTro.DeviceAccess da;
            // Uses the constructor that passes false, so the clone enumerates ports again without
            // the Drive Explorer flag and gets its own device list and ErrorInfo.
            da = new DeviceAccessDE(m_nInitializePortValue, m_eClientApp);
            // Copied after construction, since the constructor takes no access mode.
            da.SetAccessMode(GetAccessMode());
            da.AccessLevelSetToHighest = AccessLevelSetToHighest;
            return da;
        }

        /// <summary>
        /// Forwards to the DeviceInfo at index 0, the port 0 device that GetAllDevices adds first.
        /// Any exception is swallowed, and the mutex is not taken.
        /// </summary>
        public void DriveExplorerConnected()
        {
            try
            {
                ((DeviceInfo)m_Devices[0]).DriveExplorerConnected();
            }
            catch
            {
                ;
            }
        }
        /// <summary>
        /// Counterpart of DriveExplorerConnected on the same port 0 device, with the same swallowed
        /// exceptions and no mutex.
        /// </summary>
        public void DriveExplorerDisconnected()
        {
            try
            {
                ((DeviceInfo)m_Devices[0]).DriveExplorerDisconnected();
            }
            catch
            {
                ;
            }
        }



        /// <summary>
        /// Internal, so only code in this assembly can subscribe; SetParameterLinkValueDE raises
        /// it.
        /// </summary>
        internal event EventHandler<LinkChangedEventArgs> LinkWrittenEvent;

    }


}
