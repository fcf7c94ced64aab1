using System;
using System.Text;
using Interop.RADrvDBMgr;
using System.Runtime.InteropServices.ComTypes;

namespace COMWrapperDT
{
    /// <summary>
    /// Wraps its own drive-control COM object, separate from the one in DeviceControlState, for
    /// fault handling, scaling info and raw stream exchange. Unlike DeviceControlState, most
    /// methods here turn COM exceptions into a return value of -1 and write the message to the
    /// console.
    /// </summary>
    public class DeviceFaultAlarmWarningAccess
    {
        /// <summary>
        /// Interface object for Control Interface.
        /// </summary>
        protected IRADriveControlWithGenericStreamAccess m_RADriveControlWithGenericStreamAccessObj;
        /// <summary>
        /// SchemaInstance Number for the Object created.
        /// </summary>
        protected int m_nSchemaInstanceNumber;
        /// <summary>
        /// PortNumber for the Object created.
        /// </summary>
        protected int m_nPortValue;

        /// <summary>
        /// Constructor of DeviceFaultAlarmWarningAccess Class.
        /// </summary>
        /// <param name="nPortNumber">
        /// Port number
        /// </param>
        /// <param name="nSchemaInstanceNumber">
        /// Schema Instance Number
        /// </param>
        public DeviceFaultAlarmWarningAccess(int nPortNumber, int nSchemaInstanceNumber)
        {
            //Check for isValid.
            //if not valid throw exception.
            //if valid proceed with the creation of the object.
            if (nSchemaInstanceNumber < 0)
            {
                // Zero is accepted; only negative schema instance numbers are rejected, and they
                // are rejected before the COM object is created.
                throw new NotSupportedException(
                   My.Resources.COMWrapperDTResource.invalid_schema
                   );
            }
        
            m_nSchemaInstanceNumber = nSchemaInstanceNumber;
            m_nPortValue = nPortNumber;
            //creation of the object for the RADriveControlWithGenericStreamAccess class.
            try
            {
                // A creation failure is rethrown as NotSupportedException, so the object is never
                // left half-built with a null COM field.
                m_RADriveControlWithGenericStreamAccessObj = new RADriveControlWithGenericStreamAccess();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Unexpected COM exception: " + ex.Message);
                m_RADriveControlWithGenericStreamAccessObj = null;
                throw new NotSupportedException(My.Resources.COMWrapperDTResource.unex_COM_exception + ex.Message);

            }

        }

        /// <summary>
        /// To Reset the device.
        /// </summary>
        /// <returns>
        /// returns the integer value.
        /// </returns>
        public int ResetDevice()
        {
            try
            {
                // Returns -1 on any exception, with only the message written to the console; the
                // exception itself is not passed on.
                m_RADriveControlWithGenericStreamAccessObj.ResetDevice(m_nSchemaInstanceNumber);
            }

            catch (Exception ex)
            {
                System.Console.WriteLine("Unexpected COM exception: " + ex.Message);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// To clear Device Fault or event.
        /// </summary>
        /// <returns>
        /// returns the integer value.
        /// </returns>
        public int ClearDeviceFaultOrEvent()
        {
            try
            {
                m_RADriveControlWithGenericStreamAccessObj.ClearDeviceFaultOrEvent(m_nSchemaInstanceNumber);
            }

            catch (Exception ex)
            {
                System.Console.WriteLine("Unexpected COM exception: " + ex.Message);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// To clear Device Fault or event queue.
        /// </summary>
        /// <returns>
        /// returns the integer value.
        /// </returns>
        public int ClearDeviceFaultOrEventQueue()
        {
            try
            {
                // Clears the whole fault or event queue. ClearDeviceFaultOrEvent above makes a
                // separate call for a single fault or event.
                m_RADriveControlWithGenericStreamAccessObj.ClearDeviceFaultOrEventQueue(m_nSchemaInstanceNumber);
            }

            catch (Exception ex)
            {
                System.Console.WriteLine("Unexpected COM exception: " + ex.Message);
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// This function used to get Port Number.
        /// </summary>
        public int PortNumber
        {
            get
            {
                return m_nPortValue;
            }
        }

        /// <summary>
        /// This function used to get Schema Instance Number.
        /// </summary>
        public int SchemaInstanceNumber
        {
            get
            {
                return m_nSchemaInstanceNumber;
            }
        }

        /// <summary>
        /// This function is used to set Generic Data stream.
        /// </summary>
        /// <param name="nClass">
        /// Class Value
        /// </param>
        /// <param name="nInstance">
        /// Instance Value.
        /// </param>
        /// <param name="Attribute">
        /// Attribute Value.
        /// </param>
        /// <param name="RawByteStr">
        /// Object of the System.IO.Stream Instance.
        /// </param>
        /// <returns>
        ///  Returns the integer value.
        /// </returns>
        public int SetGenericDataStream(int nClass, int nInstance, int Attribute, System.IO.Stream RawByteStr)
        {
            // Convert.ToInt32 throws OverflowException for streams longer than int.MaxValue. This
            // happens before the try block, so it is not turned into -1. A null stream also throws
            // here.
            long  tmpstrmlen = RawByteStr.Length;
            int strmlen = Convert.ToInt32(tmpstrmlen);
            // The whole stream is sent and strmlen carries its length. The buffer is at least 128
            // bytes, so a shorter stream leaves the rest of the buffer zero.
            byte[] bBuff = new byte[Math.Max(128, strmlen)];

            //rewind the stream to the beggining
            try
            {
                // The stream is rewound first so the bytes are taken from the start whatever the
                // caller's current position is. The stream must be seekable, or this returns -1.
                RawByteStr.Seek(0, System.IO.SeekOrigin.Begin);
                // The count returned by Read is not checked, so any bytes not filled stay zero.
                RawByteStr.Read(bBuff, 0, bBuff.Length);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Unexpected new UCOMIStream exception: " + ex.Message);
                return -1;
            }

            try
            {
                m_RADriveControlWithGenericStreamAccessObj.SetGenericDPIStream(m_nSchemaInstanceNumber, nClass, nInstance, Attribute, strmlen, bBuff);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Unexpected COM exception: " + ex.Message);
                // The stream is closed on both the failure and success paths, so callers must not
                // reuse it after this call. It is not closed when the earlier seek or read fails.
                RawByteStr.Close();
                return -1;
            }

            RawByteStr.Close();

            return 0;
        }

        /// <summary>
        /// This function is used to get Generic Data stream.
        /// </summary>
        /// <param name="nClass">
        /// Class Value
        /// </param>
        /// <param name="nInstance">
        /// Instance Value.
        /// </param>
        /// <param name="Attribute">
        /// Attribute Value.
        /// </param>
        /// <param name="RawByteStr">
        /// Object of the System.IO.Stream Instance.
        /// </param>
        /// <returns>
        ///  Returns the integer value.
        /// </returns>
        public System.Int32 GetGenericDataStream(int nClass, int nInstance, int Attribute, out System.IO.Stream RawByteStr)
        {
            RawByteStr = null;
            Interop.RADrvDBMgr.IStream istrm = null;
            try
            {
                // Returns -1 when the COM call throws, and the out stream stays null.
                m_RADriveControlWithGenericStreamAccessObj.GetGenericDPIStream(m_nSchemaInstanceNumber, nClass, nInstance, Attribute, out istrm);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Unexpected COM exception: " + ex.Message);
                return -1;
            }

            // The returned COM IStream is cast to the ComTypes interface and wrapped so callers
            // can read it as a .NET Stream.
            RawByteStr = new ComStream((System.Runtime.InteropServices.ComTypes.IStream)istrm);

            return 0;
        }

        /// <summary>
        /// Reads reference and feedback scaling in one COM call. All outputs start as zero or null
        /// so they are assigned even when the call fails. On -1, values the COM call already wrote
        /// may remain.
        /// </summary>
        public int GetReferenceOrFeedbackFullInfo(out int BOOLArrayRefDescriptor, out int nRefValue, out int nRefMinValue, out int nRefMaxValue, out short nRefMultiplier, out short nRefDivisor, out short nRefBase, out short nRefOffset, out string strRefUnit,
            out int BOOLArrayFeedbackDescriptor, out int nFeedbackMinValue, out int nFeedbackMaxValue, out short nFeedbackMutiplier, out short nFeedbackDivisor, out short nFeedbackBase, out short nFeedbackOffset, out string strFeedbackUnit)
        {
            BOOLArrayRefDescriptor = 0;
            nRefValue = 0;
            nRefMinValue = 0;
            nRefMaxValue = 0;
            nRefMultiplier = 0;
            nRefDivisor = 0;
            nRefBase = 0;
            nRefOffset = 0;
            strRefUnit = null;

            BOOLArrayFeedbackDescriptor = 0;
            nFeedbackMinValue = 0;
            nFeedbackMaxValue = 0;
            nFeedbackMutiplier = 0;
            nFeedbackDivisor = 0;
            nFeedbackBase = 0;
            nFeedbackOffset = 0;
            strFeedbackUnit = null;

            try
            {
                m_RADriveControlWithGenericStreamAccessObj.GetReferenceOrFeedBackInfoByMembers(m_nSchemaInstanceNumber, out BOOLArrayRefDescriptor, out nRefValue, out nRefMinValue,
                                                                        out nRefMaxValue, out nRefMultiplier, out nRefDivisor, out nRefBase, out nRefOffset, out strRefUnit, out BOOLArrayFeedbackDescriptor,
                                                                        out nFeedbackMinValue, out nFeedbackMaxValue, out nFeedbackMutiplier, out nFeedbackDivisor, out nFeedbackBase, out nFeedbackOffset, out strFeedbackUnit);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Unexpected COM exception: " + ex.Message);
                return -1;
            }

            return 0;
        }
        /// <summary>
        /// Returns -1 on any failure without logging anything. Outputs that were already converted
        /// before the failure keep their values.
        /// </summary>
        public int GetSIReferenceOrFeedback(out byte nRefSignificantDigits, out byte nRefMaxDecimals, out byte nFeedbackSignificantDigits, out byte nFeedbackMaxDecimals, out float fRefPreloadValue, out float fRefMaxValue, out float fRefMinValue, out float fFeedbackMaxValue, out float fFeedbackMinValue, out string strRefUnit, out string strFeedbackUnit)
        {

            nRefSignificantDigits = 0;
            nRefMaxDecimals = 0;
            nFeedbackSignificantDigits = 0;
            nFeedbackMaxDecimals = 0;

            short refSigdigts = 0, refMaxDecimals = 0, feedbackSigdigts = 0, feedbackMaxDecimal = 0;
            int refPreloadInt = 0, refMaxInt = 0, refMinInt = 0, fdbkMaxInt = 0, fdbkMinInt = 0;
            fRefPreloadValue = (float)0.0;
            fRefMaxValue = (float)0.0;
            fRefMinValue = (float)0.0;
            fFeedbackMaxValue = (float)0.0;
            fFeedbackMinValue = (float)0.0;

            // The unit strings start as empty strings here, whereas GetReferenceOrFeedbackFullInfo
            // starts them as null.
            strRefUnit = "";
            strFeedbackUnit = "";

            try
            {
                m_RADriveControlWithGenericStreamAccessObj.GetExtraReferenceAndFeedbackInfoForSIDevice(m_nSchemaInstanceNumber, out refSigdigts, out refMaxDecimals, out feedbackSigdigts, out feedbackMaxDecimal, out refPreloadInt, out refMaxInt, out refMinInt, out fdbkMaxInt, out fdbkMinInt, out strRefUnit, out strFeedbackUnit);

                // Casting short to byte keeps only the low 8 bits in the default unchecked
                // context. For example, 300 becomes 44.
                nRefSignificantDigits = (byte)refSigdigts;
                nRefMaxDecimals = (byte)refMaxDecimals;

                nFeedbackSignificantDigits = (byte)feedbackSigdigts;
                nFeedbackMaxDecimals = (byte)feedbackMaxDecimal;
         
                // The drive returns these values as raw 32-bit patterns, and each one is decoded
                // as a float.
                fRefPreloadValue = ConvertIntToFloatBitwise(refPreloadInt);
                fRefMaxValue = ConvertIntToFloatBitwise(refMaxInt);
                fRefMinValue = ConvertIntToFloatBitwise(refMinInt);
                fFeedbackMaxValue = ConvertIntToFloatBitwise(fdbkMaxInt);
                fFeedbackMinValue = ConvertIntToFloatBitwise(fdbkMinInt);
            }
            catch
            {
                return -1;
            }

            return 0;
        }

        /// <summary>
        /// This function converts integer value to float of bitwise data.
        /// </summary>
        /// <param name="i"></param>
        /// <returns>float</returns>
        public float ConvertIntToFloatBitwise(int i)
            {
            // Drive returns a negative number in the event the actual reference is negative
            // floats use the MSB to represent a negative value so convert the bit wise values.
            float ret;
            // The int is widened to long for this test, so the check matches exactly when the top
            // (sign) bit is set.
            if ((i & 0x80000000) == 0x80000000)
            {
                // The sign bit is cleared, the remaining bits are read as a float, and the result
                // is negated. For example, 0x3F800000 gives 1.0f, and 0xBF800000 becomes
                // 0x3F800000, then 1.0f, then -1.0f.
                i &= 0x7FFFFFFF;
                // BitConverter uses the machine's byte order for both GetBytes and ToSingle, so
                // the bit pattern is kept unchanged.
                ret = BitConverter.ToSingle(BitConverter.GetBytes(i), 0);
                ret = -ret;
             }
            else 
            {
                ret = BitConverter.ToSingle(BitConverter.GetBytes(i), 0);
            }
            return ret;
             }

        /// <summary>
        /// This function is used to set Generic Data stream for Virtual Port.
        /// </summary>
        /// <param name="nClass">
        /// Class Value
        /// </param>
        /// <param name="nInstance">
        /// Instance Value.
        /// </param>
        /// <param name="Attribute">
        /// Attribute Value.
        /// </param>
        /// <param name="RawByteStr">
        /// Object of the System.IO.Stream Instance.
        /// </param>
        /// <returns>
        ///  Returns the integer value.
        /// </returns>
        public System.Int32 SetGenericDataStreamForVirtualPort(int nClass, int nInstance, int Attribute, System.IO.Stream RawByteStr)
        {
            // Same rules as SetGenericDataStream: the whole stream is sent with its length, and
            // the stream is closed after the COM call.
            long tmpstrmlen = RawByteStr.Length;
            int strmlen = Convert.ToInt32(tmpstrmlen);
            byte[] bBuff = new byte[Math.Max(128, strmlen)];

            //rewind the srream to the begining
            try
            {
                RawByteStr.Seek(0, System.IO.SeekOrigin.Begin);
                RawByteStr.Read(bBuff, 0, bBuff.Length);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Unexpected new UCOMIStream exception: " + ex.Message);
                return -1;
            }

            try
            {
                m_RADriveControlWithGenericStreamAccessObj.SetGenericDPIStreamForVirtualPort(m_nSchemaInstanceNumber, nClass, nInstance, Attribute, strmlen, bBuff);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Unexpected COM exception: " + ex.Message);
                RawByteStr.Close();
                return -1;
            }

            RawByteStr.Close();

            return 0;
        }

        /// <summary>
        /// This function is used to get Generic Data stream for virtual Port.
        /// </summary>
        /// <param name="nClass">
        /// Class Value
        /// </param>
        /// <param name="nInstance">
        /// Instance Value.
        /// </param>
        /// <param name="Attribute">
        /// Attribute Value.
        /// </param>
        /// <param name="RawByteStr">
        /// Object of the System.IO.Stream Instance.
        /// </param>
        /// <returns>
        ///  Returns the integer value.
        /// </returns>
        public System.Int32 GetGenericDataStreamForVirtualPort(int nClass, int nInstance, int Attribute, out System.IO.Stream RawByteStr)
        {
            RawByteStr = null;
            Interop.RADrvDBMgr.IStream istrm = null;
            try
            {
                // Returns -1 when the COM call throws, and the out stream stays null.
                m_RADriveControlWithGenericStreamAccessObj.GetGenericDPIStreamForVirtualPort(m_nSchemaInstanceNumber, nClass, nInstance, Attribute, out istrm);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Unexpected COM exception: " + ex.Message);
                return -1;
            }

            RawByteStr = new ComStream((System.Runtime.InteropServices.ComTypes.IStream)istrm);

            return 0;
        }

        /// <summary>
        /// This function is used to get Generic Data stream.
        /// </summary>
        /// <param name="nClass">
        /// Class Value
        /// </param>
        /// <param name="nInstance">
        /// Instance Value.
        /// </param>
        /// <param name="Attribute">
        /// Attribute Value.
        /// </param>
        /// <param name="RawByteStr">
        /// Object of the System.IO.Stream Instance.
        /// </param>
        /// <returns>
        ///  Returns the integer value.
        /// </returns>
        public System.Int32 GetGenericDataStreamWithData(int nClass, int nInstance, int Attribute,
            int bufferSize, byte[] bArrayBuffer, out System.IO.Stream RawByteStr)
        {
            RawByteStr = null;
            Interop.RADrvDBMgr.IStream istrm = null;
            try
            {
                // bufferSize and bArrayBuffer are passed to the COM call exactly as given, and
                // nothing here checks that they agree.
                m_RADriveControlWithGenericStreamAccessObj.GetGenericDPIStreamWithData(m_nSchemaInstanceNumber, nClass, nInstance, Attribute, bufferSize, bArrayBuffer, out istrm);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Unexpected COM exception: " + ex.Message);
                return -1;
            }

            // The resulting COM stream is wrapped so callers can read it as a .NET Stream.
            RawByteStr = new ComStream((System.Runtime.InteropServices.ComTypes.IStream)istrm);

            return 0;
        }

        /// <summary>
        /// This function is used to get Generic Data stream for Virtual port.
        /// </summary>
        /// <param name="nClass">
        /// Class Value
        /// </param>
        /// <param name="nInstance">
        /// Instance Value.
        /// </param>
        /// <param name="Attribute">
        /// Attribute Value.
        /// </param>
        /// <param name="RawByteStr">
        /// Object of the System.IO.Stream Instance.
        /// </param>
        /// <returns>
        ///  Returns the integer value.
        /// </returns>
        public System.Int32 GetGenericDataStreamWithDataForVirtualPort(int nClass, int nInstance, int Attribute,
            int bufferSize, byte[] bArrayBuffer, out System.IO.Stream RawByteStr)
        {
            RawByteStr = null;
            Interop.RADrvDBMgr.IStream istrm = null;
            try
            {
                // Virtual-port form of GetGenericDataStreamWithData. It is handled the same way:
                // -1 and a null stream on failure.
                m_RADriveControlWithGenericStreamAccessObj.GetGenericDPIStreamWithDataForVirtualPort(m_nSchemaInstanceNumber, nClass, nInstance, Attribute, bufferSize, bArrayBuffer, out istrm);
            }
            catch (Exception ex)
            {
                System.Console.WriteLine("Unexpected COM exception: " + ex.Message);
                return -1;
            }

            RawByteStr = new ComStream((System.Runtime.InteropServices.ComTypes.IStream)istrm);

            return 0;
        }

        /// <summary>
        /// This function is used to dispose unmanaged code.
        /// </summary>
        public void Dispose()
        {
            // The null check and reset make repeated Dispose calls do nothing after the first.
            // Later calls on this object will fail on the null field.
            if (m_RADriveControlWithGenericStreamAccessObj != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_RADriveControlWithGenericStreamAccessObj);
                m_RADriveControlWithGenericStreamAccessObj = null;
            }
        }
    }
}
