using System;
using System.Text;
using System.Globalization;

namespace ZenmeTro
{
    /// <summary>
    /// Encapsulates the logic to monitor status a drive's.
    /// </summary>
    public abstract class StatusAcquisition
    {
        #region Private Members

        private DeviceAccess m_DeviceAccess;
        private bool m_bIsPeripheral;
        private int m_nPortNumber;
        private StructReferenceOrFeedBackInfo m_RefAndFdbkInfo;
        private StructSIReferenceOrFeedBackInfo m_SIRefAndFdbkInfo;

        #endregion

        #region Public Methods

        /// <summary>
        /// Starts the monitoring of the drives status.
        /// </summary>
        /// <returns><see href="DevAccErrs.chm::/htm/main.htm">Error Code.</see></returns>
        public abstract int StartUpdates();

        /// <summary>
        /// Stops the monitoring of the drives status.
        /// </summary>
        /// <returns><see href="DevAccErrs.chm::/htm/main.htm">Error Code.</see></returns>
        public abstract int StopUpdates();

        /// <summary>
        /// Returns the alarm spec status text for the drive.
        /// </summary>
        /// <param name="strStatusText">The text representation of alarm bits.  Returns an empty string if there are no alarm bits set.</param>
        /// <returns><see href="DevAccErrs.chm::/htm/main.htm">Error Code.</see></returns>
        public abstract int GetStatusText(out string strStatusText);

        #endregion

        #region Constructor

        /// <summary>
        /// Gets an instance of the <see cref="StatusAcquisition"/> object.
        /// </summary>
        /// <param name="DA">The device access class that contains the drive to monitor.</param>
        /// <param name="portNumber">The port number that the drive is on.</param>
        protected StatusAcquisition(DeviceAccess DA, int portNumber)
        {
            // The device access and port must be set first, because the peripheral test and the
            // scaling query below both use them.
            m_DeviceAccess = DA;
            m_nPortNumber = portNumber;

            // determine if this is a peripheral...
            m_bIsPeripheral = false;

            // first we will look for the version in the NVS on the device...
            int nVersion = 0;
            int nPrid = 0;
            int nDeviceType = 0;
            bool bFaulted = false;
            string strSerialNumber;
            string strDisplayText;
            // A failed device query aborts construction with the device access's last error text.
            if (m_DeviceAccess.GetPortDeviceInfo(m_nPortNumber, out nVersion, out nPrid, out nDeviceType, out bFaulted, out strSerialNumber, out strDisplayText) != 0)
                throw new Exception(m_DeviceAccess.LastError);

            // A product ID of 0 or 255 marks the device as a peripheral without asking for its
            // support bits.
            if ((nPrid == 0) || (nPrid == 255))
                m_bIsPeripheral = true;
            else
            {
                ProductOptionSupportBits prodInfo;
                // Support bits are read only for devices with a real product ID. A failed read
                // aborts construction.
                if (m_DeviceAccess.GetPortDeviceSupportBits(m_nPortNumber, out prodInfo) != 0)
                    throw new Exception(m_DeviceAccess.LastError);

                if (prodInfo.DeviceIsPeripheral)
                    m_bIsPeripheral = true;
            }

            StructReferenceOrFeedBackInfo refAndFdbkInfo = new StructReferenceOrFeedBackInfo();
            // Short-circuit: peripherals never query reference and feedback info. When they do or
            // when the query fails, unity scaling is forced. IsPeripheral is already final at this
            // point, which GetReferenceOrFeedBackInfo depends on.
            if ((IsPeripheral) || (GetReferenceOrFeedBackInfo(out refAndFdbkInfo) != 0))
            {
                m_RefAndFdbkInfo = refAndFdbkInfo;

                // we must include bases, multipliers, and divisors since these many not come in from the reference by drive only by param connection
                // because unity is the default for null parameter connections.
                m_RefAndFdbkInfo.nFeedbackBase = 1;
                m_RefAndFdbkInfo.nFeedbackDivisor = 1;
                m_RefAndFdbkInfo.nFeedbackMutiplier = 1;
                m_RefAndFdbkInfo.nRefBase = 1;
                m_RefAndFdbkInfo.nRefDivisor = 1;
                m_RefAndFdbkInfo.nRefMultiplier = 1;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns true if the drive is peripheral.
        /// </summary>
        public bool IsPeripheral
        {
            get
            {
                return m_bIsPeripheral;
            }
        }

        /// <summary>
        /// Returns the information about the reference and feedback parameters the last time they were retrieved.
        /// </summary>
        public StructReferenceOrFeedBackInfo Last_ReferenceAndFeedbackInfo
        {
            get
            {
                return m_RefAndFdbkInfo;
            }
        }

        /// <summary>
        /// Returns the information about the SI reference and feedback parameters the last time they were retrieved.
        /// </summary>
        public StructSIReferenceOrFeedBackInfo Last_SIReferenceAndFeedbackInfo
        {
            get
            {
                return m_SIRefAndFdbkInfo;
            }
        }

        /// <summary>
        /// Returns the port number that is being monitored.
        /// </summary>
        public int PortNumber
        {
            get
            {
                return m_nPortNumber;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the information about the reference and feedback parameters.
        /// </summary>
        /// <param name="structRefenceFeedBackInfo">Returns the information about the reference and feedback parameters.</param>
        /// <returns><see href="DevAccErrs.chm::/htm/main.htm">Error Code.</see></returns>
        public int GetReferenceOrFeedBackInfo(out StructReferenceOrFeedBackInfo structRefenceFeedBackInfo)
        {
            // The cached info is replaced only when the device call succeeds. On failure the
            // previous cache stays in place, apart from the fixes applied below.
            int rtnValue = m_DeviceAccess.GetReferenceOrFeedBackInfo(this.PortNumber, out structRefenceFeedBackInfo);
            ProtocolFlags protocol = ProtocolFlags.None;
            try
            {
                if (rtnValue == 0)
                    m_RefAndFdbkInfo = structRefenceFeedBackInfo;                    
                
                // If SCANport DL replace default values from the reference by port command
                // with values from the corresponding parameters.
                if (m_DeviceAccess.GetProtocol(out protocol) == 0)
                {
                    // The SCANport override applies only to port 0.
                    if ((protocol == ProtocolFlags.SCANport) && (PortNumber == 0))
                    {
                        bool isOnLine = false;
                        if ((m_DeviceAccess.IsDeviceOnline(out isOnLine) == 0) && (isOnLine))
                        {
                            byte[] pbReceiveData = new byte[50];
                            int pnLength = 0;
                            // The reply must hold at least two bytes. These are read as an
                            // unsigned 16-bit parameter number.
                            rtnValue = m_DeviceAccess.SendGeneric(PortNumber, 0, 2, 0, 0, ref pbReceiveData, ref pnLength);

                            if ((rtnValue != 0) || (pnLength < 2))
                                throw new Exception(m_DeviceAccess.LastError);

                            int nParameter = BitConverter.ToUInt16(pbReceiveData, 0);
                            // Parameter 0 is rejected. rtnValue is set to nonzero so that the
                            // finally block falls back to unity scaling.
                            if (nParameter < 1)
                            {
                                rtnValue = -1;
                                throw new Exception();
                            }

                            structFullParameterInfo strFullParameter;
                            rtnValue = m_DeviceAccess.GetFullParameterDescription(PortNumber, nParameter, out strFullParameter);
                            if (rtnValue != 0)
                                throw new Exception(m_DeviceAccess.LastError);

                            // A zero base, multiplier or divisor becomes 1. This keeps the text
                            // conversions from dividing by zero or zeroing out the value.
                            m_RefAndFdbkInfo.nFeedbackBase = (strFullParameter.nBase == 0 ? (short)1 : strFullParameter.nBase);
                            m_RefAndFdbkInfo.nFeedbackMutiplier = (strFullParameter.nMultiplier == 0 ? (short)1 : strFullParameter.nMultiplier);
                            m_RefAndFdbkInfo.nFeedbackDivisor = (strFullParameter.nDivisor == 0 ? (short)1 : strFullParameter.nDivisor);
                            m_RefAndFdbkInfo.nFeedbackOffset = strFullParameter.nOffset;
                            m_RefAndFdbkInfo.nFeedbackMinValue = strFullParameter.nMinValue;
                            m_RefAndFdbkInfo.nFeedbackMaxValue = strFullParameter.nMaxValue;
                        }
                        else
                        {
                            // when we disconnect, set the base, multiplier, divisor, and offset to 1, 1, 1, 0
                            m_RefAndFdbkInfo.nFeedbackBase = 1;
                            // While offline the feedback passes through unscaled, and its limits
                            // widen to the full int range.
                            m_RefAndFdbkInfo.nFeedbackMutiplier = 1;
                            m_RefAndFdbkInfo.nFeedbackDivisor = 1;
                            m_RefAndFdbkInfo.nFeedbackOffset = 0;
                            m_RefAndFdbkInfo.nFeedbackMinValue = Int32.MinValue;
                            m_RefAndFdbkInfo.nFeedbackMaxValue = Int32.MaxValue;
                        }
                        // On this path the reference always gets unity scaling and a range of 0 to
                        // 32767.
                        m_RefAndFdbkInfo.nRefBase = 1;
                        m_RefAndFdbkInfo.nRefDivisor = 1;
                        m_RefAndFdbkInfo.nRefMultiplier = 1;
                        m_RefAndFdbkInfo.nRefMinValue = 0;
                        m_RefAndFdbkInfo.nRefMaxValue = 32767;
                    }
                }
            }
            catch (Exception)
            {
                if (rtnValue == 0)
                    rtnValue = -1;
            }
            finally
            {
                // we must include bases, multipliers, and divisors since these many not come in from the reference by drive only by param connection
                // because unity is the default for null parameter connections.
                if ((IsPeripheral) || (rtnValue != 0))
                {
                    // Peripherals and failed calls, a caught exception included, end with unity
                    // scaling.
                    m_RefAndFdbkInfo.nFeedbackBase = 1;
                    m_RefAndFdbkInfo.nFeedbackDivisor = 1;
                    m_RefAndFdbkInfo.nFeedbackMutiplier = 1;
                    m_RefAndFdbkInfo.nRefBase = 1;
                    m_RefAndFdbkInfo.nRefDivisor = 1;
                    m_RefAndFdbkInfo.nRefMultiplier = 1;
                    m_RefAndFdbkInfo.nRefMinValue = 0;
                    m_RefAndFdbkInfo.nRefMaxValue = 32767;
                }
            }
            // SI info is always read for port 0, whatever PortNumber is, and its result code is
            // ignored.
            m_DeviceAccess.GetSIReferenceOrFeedBackInfo(0, out m_SIRefAndFdbkInfo);
            return rtnValue;
        }

        /// <summary>
        /// Returns the integers that represent the bit maps of the logic status and feedback for the drive.
        /// </summary>
        /// <param name="nLogicStatusValue">Return the drives logic status at that moment.</param>
        /// <param name="nFeedBackValue">Returns the drives feedback at that moment.</param>
        /// <returns><see href="DevAccErrs.chm::/htm/main.htm">Error Code.</see></returns>
        public int GetLogicStatusAndFeedback(out int nLogicStatusValue, out int nFeedBackValue)
        {
            return m_DeviceAccess.GetLogicStatusAndFeedBack(this.PortNumber, out nLogicStatusValue, out nFeedBackValue);
        }

        /// <summary>
        /// Converts the text passed in using the reference/feedback info to an integer value.
        /// </summary>
        /// <param name="strReference">Text representation of the value.</param>
        /// <returns>The reference/feedback value.</returns>
        public int TextToReference(string strReference)
        {
            return TextToReference(strReference, false);
        }

        public int TextToReference(string strReference, bool isSIConnection)
        {
            int nDepAlarm = 0;
            // Bits 12 to 14 of the descriptor give the decimal places, 0 to 7. For example, 0x2000
            // gives 2.
            int nDPDec = (Last_ReferenceAndFeedbackInfo.BOOLArrayRefDescriptor & 0x7000) >> 12;
            float refOffset = Last_ReferenceAndFeedbackInfo.nRefOffset;
            double dValue = 0.0;
            // Text that does not parse under the current culture throws a plain Exception.
            if (double.TryParse(strReference, NumberStyles.Float, NumberFormatInfo.CurrentInfo, out dValue) == false)
                throw new Exception();
            // A zero multiplier or base throws instead of dividing by zero.
            if ((Last_ReferenceAndFeedbackInfo.nRefMultiplier != 0) && (Last_ReferenceAndFeedbackInfo.nRefBase != 0))
            {
                float multipliedValue;
                if (isSIConnection)
                {
                    // SI path: no decimal shift is applied. The scaled float is returned as its
                    // raw IEEE bit pattern.
                    multipliedValue = (float)dValue;
                    nDepAlarm = ConvertFloatToIntBitwise(multipliedValue *
                        (ushort)Last_ReferenceAndFeedbackInfo.nRefDivisor /
                        (ushort)Last_ReferenceAndFeedbackInfo.nRefMultiplier /
                        (ushort)Last_ReferenceAndFeedbackInfo.nRefBase - refOffset);
                }
                else
                {
                    // Truncates toward zero. With 2 decimals, "12.345" becomes 1234. With unity
                    // scaling and offset 0, the result is 1234.
                    multipliedValue = (int)((double)dValue * Math.Pow(10.0, (double)nDPDec));

                    nDepAlarm = (int)(multipliedValue *
                        (ushort)Last_ReferenceAndFeedbackInfo.nRefDivisor /
                        (ushort)Last_ReferenceAndFeedbackInfo.nRefMultiplier /
                        (ushort)Last_ReferenceAndFeedbackInfo.nRefBase - refOffset);
                }
            }
            else
                throw new Exception();

            return nDepAlarm;   
        }

        /// <summary>
        /// Converts a word (4byte) raw value into a floating point value using bitwise conversion.
        /// </summary>
        /// <param name="i">raw unmodified SI value</param>
        /// <returns></returns>
        public float ConvertIntToFloatBitwise(int i)
        {
            float f;
            // With the sign bit set, the magnitude bits are read as a float and then negated,
            // which matches the IEEE reading of the full word.
            if ((i & 0x80000000) == 0x80000000)
            {
                i = i & 0x7FFFFFFF;
                f = BitConverter.ToSingle(BitConverter.GetBytes(i), 0);
                f = -f;
            }
            else
            {
                f = BitConverter.ToSingle(BitConverter.GetBytes(i), 0);
            }
            return f;
        }

        /// <summary>
        /// Converts a floating point number to a whole number using bitwise conversion.
        /// </summary>
        /// <param name="f">raw floating point drive value</param>
        /// <returns></returns>
        public int ConvertFloatToIntBitwise(float f)
		{
			// Reinterprets the bits, so there is no rounding. 1.0f becomes 0x3F800000.
			return BitConverter.ToInt32(BitConverter.GetBytes(f), 0);
		}

        /// <summary>
        /// Converts the integer to a string using the reference/feedback info.
        /// </summary>
        /// <param name="nReference">The integer reference/feedback value.</param>
        /// <returns>Returns the text representation of the value.</returns>
        public string ReferenceToText(int nReference)
        {
           return ReferenceToText(nReference, false);
        }

        /// <summary>
        /// Converts the integer to a string using the reference/feedback info.
        /// </summary>
        /// <param name="nReference">The integer reference/feedback value.</param>
        /// <param name="isSIConnection">Is this reference connected to an SI parameter</param>
        public string ReferenceToText(int nReference, bool isSIConnection)
        {
            // Bits 12 to 14 of the reference descriptor give the decimal places shown.
            int nDpDck = (Last_ReferenceAndFeedbackInfo.BOOLArrayRefDescriptor & 0x7000) >> 12;

            // Only the divisor is checked. A zero multiplier or base yields 0 instead of throwing.
            if (Last_ReferenceAndFeedbackInfo.nRefDivisor == 0)
                throw new Exception();
            int nDepAlarm = 0;
            float fDepAlarm = 0.0f;
            double dDepAlarm = 0;

            if (isSIConnection)
            {
                fDepAlarm = (((ConvertIntToFloatBitwise(nReference)
                    + (int)Last_ReferenceAndFeedbackInfo.nRefOffset)
                    * (ushort)Last_ReferenceAndFeedbackInfo.nRefMultiplier
                    * (ushort)Last_ReferenceAndFeedbackInfo.nRefBase))
                    / (ushort)Last_ReferenceAndFeedbackInfo.nRefDivisor;
                dDepAlarm = (double)fDepAlarm;
            }
            else
            {
                // Adding half the divisor rounds to nearest. For example, 10 with divisor 3 gives
                // (10+1)/3 = 3. With unity scaling, 1234 and 2 decimals displays as "12.34". The
                // int products can wrap for large inputs.
                nDepAlarm = (((nReference
                    + (int)Last_ReferenceAndFeedbackInfo.nRefOffset)
                    * (ushort)Last_ReferenceAndFeedbackInfo.nRefMultiplier
                    * (ushort)Last_ReferenceAndFeedbackInfo.nRefBase)
                    + (ushort)Last_ReferenceAndFeedbackInfo.nRefDivisor / 2)
                    / (ushort)Last_ReferenceAndFeedbackInfo.nRefDivisor;

                // 10 to a power of 0 to 7 is never zero, so this division always runs.
                if (Math.Pow(10, nDpDck) != 0)
                    dDepAlarm = (double)nDepAlarm / Math.Pow(10, nDpDck);
                else
                    throw new Exception();
            }

            // The format is "0." followed by one zero per decimal place. For example, 2 places
            // gives "0.00".
            StringBuilder sb = new StringBuilder(16);
            sb.Append("0.");
            for (int i = 0; i < nDpDck; i++) sb.Append("0");

            string strDepAlarm = dDepAlarm.ToString(sb.ToString());

            return strDepAlarm;
        }


        /// <summary>
        /// Converts the integer to a string using the reference/feedback info.
        /// </summary>
        /// <param name="nFeedback">The integer reference/feedback value.</param>
        /// <returns>Returns the text representation of the value.</returns>
        public string FeedbackToText(int nFeedback)
        {
            return FeedbackToText(nFeedback, false);
        }

        /// <summary>
        /// Converts the integer to a string using the reference/feedback info.
        /// </summary>
        /// <param name="nFeedback">The integer reference/feedback value.</param>
        /// <param name="isSIConnection">Is this feedback connected to an SI parameter</param>
        public string FeedbackToText(int nFeedback, bool isSIConnection)
        {
            // Only the divisor is checked; zero multiplier or base yields 0.
            if (Last_ReferenceAndFeedbackInfo.nFeedbackDivisor == 0)
                throw new Exception();

            // Bits 12 to 14 of the feedback descriptor give the default number of decimals.
            int nDpDck = (Last_ReferenceAndFeedbackInfo.BOOLArrayFeedbackDescriptor & 0x7000) >> 12;

            int nDepAlarm = 0;
            float fDepAlarm = 0.0f;
            double dDepAlarm = 0;

            if (isSIConnection)
            {
                // Only DriveExplorer clients take the decimal count from the SI info. Other
                // clients keep the descriptor's decimals.
                if (m_DeviceAccess.ClientAppType == eClientApp.DriveExplorer) {
                    nDpDck = Last_SIReferenceAndFeedbackInfo.nFeedbackMaxDecimals;
                }
                fDepAlarm = (((ConvertIntToFloatBitwise(nFeedback)
                    + (int)Last_ReferenceAndFeedbackInfo.nFeedbackOffset)
                    * (ushort)Last_ReferenceAndFeedbackInfo.nFeedbackMutiplier
                    * (ushort)Last_ReferenceAndFeedbackInfo.nFeedbackBase))
                    / (ushort)Last_ReferenceAndFeedbackInfo.nFeedbackDivisor;

                dDepAlarm = (double)fDepAlarm;
            }
            else
            {
                // Rounds to nearest in the same way as ReferenceToText: add half the divisor, then
                // divide.
                nDepAlarm = (((nFeedback
                    + (int)Last_ReferenceAndFeedbackInfo.nFeedbackOffset)
                    * (ushort)Last_ReferenceAndFeedbackInfo.nFeedbackMutiplier
                    * (ushort)Last_ReferenceAndFeedbackInfo.nFeedbackBase)
                    + (ushort)Last_ReferenceAndFeedbackInfo.nFeedbackDivisor / 2)
                    / (ushort)Last_ReferenceAndFeedbackInfo.nFeedbackDivisor;

                if (Math.Pow(10, nDpDck) != 0)
                    dDepAlarm = (double)nDepAlarm / Math.Pow(10, nDpDck);
                else
                    throw new Exception();
            }

            StringBuilder sb = new StringBuilder(16);
            sb.Append("0.");
            for (int i = 0; i < nDpDck; i++) sb.Append("0");

            string strDepAlarm = dDepAlarm.ToString(sb.ToString());

            return strDepAlarm;
        }

        #endregion
    }
}
