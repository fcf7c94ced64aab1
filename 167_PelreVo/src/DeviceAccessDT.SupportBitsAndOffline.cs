using System;
using ZenmeTro;
using System.Diagnostics;
using COMWrapperDT;

namespace PelreVo
{
    public sealed partial class DeviceAccessDT : ZenmeTro.DeviceAccess
    {
        #region "  API Table Access Functions for the host and other"
        /// <summary>
        /// Accessor function for the DeviceAccess class to give the client
        /// access to the Parameter Links of a requested parameter to produce
        /// a properly scaled value in the client application
        /// </summary>
        /// <param name="parameterID">Parameter Number to which the parameter 
        /// multiplier and divisor links is being asked</param>
        /// <param name="nMultiplierLink">Returns the Multiplier link number</param>
        /// <param name="nDivisorLink">Returns the Divisor link number</param>
        /// <returns></returns>
        /// <remarks>with this procedure the client will know if it should either
        /// use Base or not and to use offset or not</remarks>
        public override int GetParameterFormulaLinks(ParameterID parameterID, out int nMultiplierLink, out int nDivisorLink, out int nBaseLink, out int nOffsetLink)
        {
            // The out values are cleared before any early return, so a caller always reads zero
            // links on failure.
            nMultiplierLink = 0;
            nDivisorLink = 0;
            nBaseLink = 0;
            nOffsetLink = 0;

            // check to see if the object has been disposed 
            if (IsDisposed)
            {
                return -1;
            }

            DeviceParameter portParam = GetPort(parameterID.Port);
            if (portParam != null)
            {
                // A parameter that is not valid for this port returns 0 with all four links left
                // at zero, the same result as a valid parameter that has no links. Only -1 and -2
                // mean a failure.
                if (!portParam.IsValidParameter(parameterID.Number, parameterID.Type))
                {
                    return 0;
                }

                try
                {
                    return portParam.GetParameterFormulaLinks
                        (parameterID.Number, parameterID.Type, out nMultiplierLink, out nDivisorLink, 
                        out nBaseLink, out nOffsetLink);
                }
                catch (Exception e)
                {
                    // Errors build up in m_strLastError, separated by newlines, and are not
                    // replaced. Each entry is followed by the name of the function that failed.
                    m_strLastError += (m_strLastError.Length > 0 ? Environment.NewLine : "")
                        + e.Message + Environment.NewLine + string.Format(
                        System.Globalization.CultureInfo.CurrentCulture,
                        PelreVo.My.Resources.PelreVoResource.in_function,
                        "DeviceAccessDT::GetParameterFormulaLinks()");
                    return -2;
                }
            }

            // -1 covers both a disposed object and a port with no parameter table.
            return -1;
        }
        /// <summary>
        ///  Access function for a requested communications accessor needed
        ///  when a client application needs to start an actvity to access the
        ///  requested device
        /// </summary>
        /// <param name="commLostEventHandler">an event call back to report any 
        /// communication failures</param>
        public override ZenmeTro.IRAAcquisitionUpdate GetNewAcquisitionUpdate(
            ZenmeTro.CommLostEventHandler commLostEventHandler)
        {
            try
            {
                // check to see if the object has been disposed 
                if (IsDisposed)
                {
                    return null;
                }

                // Each acquisition update gets its own callback built from the current port
                // schema, host port, port device info and parameter lists.
                ClientDataCallBack cltDataCallBack = new(m_Port_SchemaDict, m_nHostPort,
                    m_PortDeviceInfoList, m_DeviceParamList);

                ZenmeTro.IRAAcquisitionUpdate iAU = new AcquisitionUpdateDT(this,
                    cltDataCallBack, commLostEventHandler);

                // The object is subscribed to the Disposed event before it is added to
                // m_UpdateClasses, so the handler can remove it from the list once the client
                // disposes it.
                iAU.Disposed += AcquisitionUpdateDisposed;
                m_UpdateClasses.Add(iAU);

                return iAU;
            }
            catch 
            { }

            return null;
        }

        /// <summary>
        /// Access check to test if a device is dual port 
        /// </summary>
        /// <param name="nPortValue">Number of the port to error check</param>
        /// <returns>true if is dual port, false if not or is disposed</returns>
        public bool PortIsDualPort(int nPortValue)
        {
            // check to see if the object has been disposed 
            if (IsDisposed)
            {
                return false;
            }

            PortDeviceInfo deviceInfo = GetPortInfo(nPortValue);
            if (deviceInfo != null)
            {
                try
                {
                    // A port is dual port only when it has both a real and a virtual device. This
                    // overload gives false on every failure, so a caller cannot tell an error from
                    // a single port device.
                    return (deviceInfo.HasReal && deviceInfo.HasVirtual);
                }
                catch (Exception e)
                {
                    m_strLastError += (m_strLastError.Length > 0 ? Environment.NewLine : "") + e.Message;
                    m_strLastError += string.Format(
                        System.Globalization.CultureInfo.CurrentCulture,
                        PelreVo.My.Resources.PelreVoResource.in_function,
                        "PortIsDualPort()");

                    return false;
                }
            }

            // return false if the portInfo is null
            return false;
        }

        /// <summary>
        ///  access function to test if a device is dual port
        /// </summary>
        /// <param name="nPortValue">Number of the port to error check</param>
        /// <param name="bDualPort">returns true if is dual port, false if not or is disposed</param>
        /// <returns>zero if no error</returns>
        public override int PortIsDualPort(int nPortValue, out bool bDualPort)
        {
            // Return codes: -1 means disposed or an exception, -2 means no device info for the
            // port, and 0 means bDualPort holds the answer.
            bDualPort = false;
            // check to see if the object has been disposed 
            if (IsDisposed)
            {
                return -1;
            }

            PortDeviceInfo deviceInfo = GetPortInfo(nPortValue);
            if (deviceInfo != null)
            {
                try
                {
                    bDualPort = (deviceInfo.HasReal && deviceInfo.HasVirtual);
                }
                catch (Exception e)
                {
                    m_strLastError += (m_strLastError.Length > 0 ? Environment.NewLine : "") + e.Message;
                    m_strLastError += string.Format(
                        System.Globalization.CultureInfo.CurrentCulture,
                        PelreVo.My.Resources.PelreVoResource.in_function,
                        "PortIsDualPort()");
                    return -1;
                }
            }
            else
            {
                return -2;
            }

            return 0;
        }
        /// <summary>
        /// Access function to obtain the Support Options from the requested port
        /// </summary>
        /// <param name="nPortValue">Port Number List value</param>
        /// <param name="supportBits">returns a ProductOptionSupportBits structure</param>
        /// <returns>zero if no error</returns>
        public override int GetPortDeviceSupportBits(int nPortValue, out ProductOptionSupportBits supportBits)
        {
            // The out structure starts empty, so on any failure the caller receives empty bits and
            // not uninitialized ones.
            supportBits = new ProductOptionSupportBits();

            // check to see if the object has been disposed 
            if (IsDisposed)
            {
                return -1;
            }

            PortDeviceInfo deviceInfo = GetPortInfo(nPortValue);
            if (deviceInfo != null)
            {
                try
                {
                    ProductOptionSupportBits suppBits;
                    // The result code from the device info is passed back unchanged, so its own
                    // nonzero codes can reach the caller next to -1 and -2.
                    int nRET = deviceInfo.GetDeviceSupportBits(out suppBits);
                    supportBits = suppBits;
                    return nRET;
                }
                catch (Exception e)
                {
                    m_strLastError += (m_strLastError.Length > 0 ? Environment.NewLine : "")
                        + e.Message + Environment.NewLine + string.Format(
                        System.Globalization.CultureInfo.CurrentCulture, 
                        PelreVo.My.Resources.PelreVoResource.in_function,
                        "DeviceAccessDT::GetPortDeviceSupportBits()");
                    return -2;
                }
            }
            // return -1 if the portInfo is null
            return -1;
        }
        /// <summary>
        /// Access function to obtain the Support Options from the requested port
        /// </summary>
        /// <param name="nPortValue">Port Number List value</param>
        /// <param name="extendedSupportBits">fills in the extended Support bits if available</param>
        /// <returns></returns>
        public override int GetPortDeviceExtendedSupportBits(int nPortValue, out ExtendedProductOptionSupportBits extendedSupportBits)
        {
            extendedSupportBits = new ExtendedProductOptionSupportBits();

            // check to see if the object has been disposed 
            if (IsDisposed)
            {
                return -1;
            }

            PortDeviceInfo deviceInfo = GetPortInfo(nPortValue);
            if (deviceInfo != null)
            {
                try
                {
                    ExtendedProductOptionSupportBits extSuppBits;
                    int nRET = deviceInfo.GetDeviceExtendedSupportBits(out extSuppBits);
                    extendedSupportBits = extSuppBits;
                    return nRET;
                }
                catch (Exception e)
                {
                    m_strLastError += (m_strLastError.Length > 0 ? Environment.NewLine : "")
                        + e.Message + Environment.NewLine + string.Format(
                        System.Globalization.CultureInfo.CurrentCulture, 
                        PelreVo.My.Resources.PelreVoResource.in_function,
                        "DeviceAccessDT::GetPortDeviceExtendedSupportBits()");
                    return -2;
                }
            }
            // return -1 if the portInfo is null
            return -1;
        }
        /// <summary>
        /// Access function to obtain the Support Options from the requested port
        /// </summary>
        /// <param name="nPortValue">Port Number List value</param>
        /// <param name="bVirtual">is a virtual port for a dual port device check</param>
        /// <param name="supportBits">returns a ProductOptionSupportBits structure</param>
        /// <returns>zero if no error</returns>
        public override int GetPortDeviceSupportBits(int nPortValue, bool bVirtual, out ProductOptionSupportBits supportBits)
        {
            supportBits = new ProductOptionSupportBits();

            // check to see if the object has been disposed 
            if (IsDisposed)
            {
                return -1;
            }

            // check for Single vs. Dual port here
            PortDeviceInfo deviceInfo = GetPortInfo(nPortValue);
            if (deviceInfo == null)
            {
                return -1;
            }

            // When the requested side maps to the real device, which covers single port devices,
            // the call goes to the plain overload. Only the virtual side of a dual port device is
            // read below.
            if (deviceInfo.UseReal(bVirtual ? ParameterType.VirtualParameter : ParameterType.RealParameter))
            {
                return GetPortDeviceSupportBits(nPortValue, out supportBits);
            }

            // we must be a dual port device, therefore grab the virtual device support bits
            try
            {
                ProductOptionSupportBits suppBits;
                ExtendedProductOptionSupportBits extSuppBits;
                // The dual port reader fills both the standard and the extended bits, and only the
                // standard bits are kept here. The error text names the extended function, so log
                // entries from this method look like those of the extended overload.
                int nRET = deviceInfo.GetDual_VirtualDeviceSupportBits(out suppBits, out extSuppBits);
                supportBits = suppBits;
                return nRET;
            }
            catch (Exception e)
            {
                m_strLastError += (m_strLastError.Length > 0 ? Environment.NewLine : "")
                    + e.Message + Environment.NewLine + string.Format(
                    System.Globalization.CultureInfo.CurrentCulture, 
                    PelreVo.My.Resources.PelreVoResource.in_function,
                    "DeviceAccessDT::GetPortDeviceExtendedSupportBits()");
                return -2;
            }
        }
        /// <summary>
        /// Access function to obtain the Support Options from the requested port
        /// </summary>
        /// <param name="nPortValue">Port Number List value</param>
        /// <param name="bVirtual">is a virtual port for a dual port device check</param>
        /// <param name="extendedSupportBits">fills in the extended Support bits if available</param>
        /// <returns></returns>
        public override int GetPortDeviceExtendedSupportBits(int nPortValue, bool bVirtual, out ExtendedProductOptionSupportBits extendedSupportBits)
        {
            extendedSupportBits = new ExtendedProductOptionSupportBits();

            // check to see if the object has been disposed 
            if (IsDisposed)
            {
                return -1;
            }

            // check for Single vs. Dual port here
            PortDeviceInfo deviceInfo = GetPortInfo(nPortValue);
            if (deviceInfo == null)
            {
                return -1;
            }

            // Uses the same real or virtual choice as the standard support bits overload above.
            if (deviceInfo.UseReal(bVirtual ? ParameterType.VirtualParameter : ParameterType.RealParameter))
            {
                return GetPortDeviceExtendedSupportBits(nPortValue, out extendedSupportBits);
            }

            // we must be a dual port device, therefore grab the virtual device support bits
            try
            {
                ProductOptionSupportBits suppBits;
                ExtendedProductOptionSupportBits extSuppBits;
                // The same dual port read as in the standard overload, but here only the extended
                // bits are kept.
                int nRET = deviceInfo.GetDual_VirtualDeviceSupportBits(out suppBits, out extSuppBits);
                extendedSupportBits = extSuppBits;
                return nRET;
            }
            catch (Exception e)
            {
                m_strLastError += (m_strLastError.Length > 0 ? Environment.NewLine : "")
                    + e.Message + Environment.NewLine + string.Format(
                    System.Globalization.CultureInfo.CurrentCulture, 
                    PelreVo.My.Resources.PelreVoResource.in_function,
                    "DeviceAccessDT::GetPortDeviceExtendedSupportBits()");
                return -2;
            }
        }
        /// <summary>
        /// Access fuction to obtain the parameters listed, if the indirect parameter
        /// returns a listing of indirectly support parameter names
        /// </summary>
        /// <param name="nPortValue">Port to provide port specific list information</param>
        /// <param name="indirectParameter">Provides the pointing indirect parameter</param>
        /// <param name="parameterIDs"></param>
        /// <returns></returns>
        /// <remarks>If the parameter is a normal parameter will return a list containing
        /// a single entity and the result will be sought out in the routine call
        /// </remarks>
        public override int GetParametersForIndirects(int nPortValue, ParameterID indirectParameter, out ParameterID[] parameterIDs)
        {
            // An empty array, never null, is returned on failure, so callers can iterate the
            // result without a null check.
            parameterIDs = new ParameterID[0];

            // check to see if the object has been disposed 
            if (IsDisposed)
            {
                return -1;
            }

            // The parameter table is chosen from the port stored in the parameter ID, while the
            // device info comes from nPortValue. The two may refer to different ports.
            DeviceParameter portParam = GetPort(indirectParameter.Port);
            PortDeviceInfo deviceInfo = GetPortInfo(nPortValue);
            if (portParam != null && deviceInfo != null)
            {
                try
                {
                    ParameterID[] indirectIDs;
                    // The peripheral flag of the device changes which list the parameter table
                    // builds for the indirect parameter.
                    int nRET = portParam.GetIndirectParameterList(nPortValue, 
                        deviceInfo.IsPeripheral, indirectParameter.Number, 
                        indirectParameter.Type, out indirectIDs);
                    parameterIDs = indirectIDs;
                    return nRET;
                }
                catch (Exception e)
                {
                    m_strLastError += (m_strLastError.Length > 0 ? Environment.NewLine : "")
                        + e.Message + Environment.NewLine + string.Format(
                        System.Globalization.CultureInfo.CurrentCulture, 
                        PelreVo.My.Resources.PelreVoResource.in_function,
                        "DeviceAccessDT::GetParametersForIndirects()");
                    return -2;
                }
            }

            return -1;
        }
        /// <summary>
        /// Overloaded 
        /// </summary>
        /// <param name="nPortValue">Port to provide port specific list information</param>
        /// <param name="indirectParameter">Provides the pointing indirect parameter</param>
        /// <param name="parameterIDs"></param>
        /// <returns></returns>
        /// <remarks>If the parameter is a normal parameter will return a list containing
        /// a single entity and the result will be sought out in the routine call
        /// </remarks>
        public override int GetParametersForIndirects(int nPortValue, ParameterID indirectParameter, out ParameterName_ID[] parameterIDs)
        {
            // Same rules as the overload above; this one returns names with the IDs.
            parameterIDs = new ParameterName_ID[0];
            
            // check to see if the object has been disposed 
            if (IsDisposed)
            {
                return -1;
            }

            DeviceParameter portParam = GetPort(indirectParameter.Port);
            PortDeviceInfo deviceInfo = GetPortInfo(nPortValue);
            if (portParam != null && deviceInfo != null)
            {
                try
                {
                    ParameterName_ID[] indirectIDs;
                    int nRET = portParam.GetIndirectParameterList(nPortValue,
                        deviceInfo.IsPeripheral, indirectParameter.Number,
                        indirectParameter.Type, out indirectIDs);
                    parameterIDs = indirectIDs;
                    return nRET;
                }
                catch (Exception e)
                {
                    m_strLastError += (m_strLastError.Length > 0 ? Environment.NewLine : "")
                        + e.Message + Environment.NewLine + string.Format(
                        System.Globalization.CultureInfo.CurrentCulture, 
                        PelreVo.My.Resources.PelreVoResource.in_function,
                        "DeviceAccessDT::GetParametersForIndirects()");
                    return -2;
                }
            }

            return -1;
        }
        /// <summary>
        /// Support function to handle to query if the port supports
        /// Indirect Selection.
        /// </summary>
        /// <param name="nPortValue">port base zero in control of class</param>
        /// <param name="indirectParameter">provides the initial indirect 
        /// parameter number to determine if parameter type is supported 
        /// by the selection</param>
        /// <param name="IncludesIndirectTypesLists">returns true if the parameter
        /// includes the indirect types lists (BIT, ENUM )else false</param>
        /// <returns>zero if no error</returns>
        public override int GetPortSupportsIndirectSelections(int nPortValue, ParameterID indirectParameter, out bool IncludesIndirectTypesLists)
        {
            IncludesIndirectTypesLists = false;

            // check to see if the object has been disposed 
            if (IsDisposed)
            {
                return -1;
            }

            DeviceParameter portParam = GetPort(indirectParameter.Port);

            if (portParam != null)
            {
                try
                {
                    // Only the parameter table for the indirect parameter's port is needed here;
                    // nPortValue is passed on without a device info lookup. The error text names
                    // GetParametersForIndirects.
                    int nRET = portParam.GetSupportsIndirects(nPortValue, indirectParameter.Number,
                        indirectParameter.Type, out IncludesIndirectTypesLists);
                    return nRET;
                }
                catch (Exception e)
                {
                    m_strLastError += (m_strLastError.Length > 0 ? Environment.NewLine : "")
                        + e.Message + Environment.NewLine + string.Format(
                        System.Globalization.CultureInfo.CurrentCulture, 
                        PelreVo.My.Resources.PelreVoResource.in_function,
                        "DeviceAccessDT::GetParametersForIndirects()");
                    return -2;
                }
            }
            return -1;
        }
        /// <summary>
        /// Creates and processes a generic request from the main client
        /// program and room abstraction for memory high level
        /// device configuraiton and diagnostic customization
        /// </summary>
        /// <param name="nService">Service request, 1 sets the data stream,
        /// any other value gets it</param>
        /// <param name="nClass">Target class number</param>
        /// <param name="nInstance">Target instance of the class</param>
        /// <param name="nAttribute">Target Attribute of the class</param>
        /// <param name="DataArray">Data array to process</param>
        /// <param name="nDataSize">Size of the array to process</param>
        /// <returns>(0=No error, -1 = Configuration Error)</returns>
        public override int SendGeneric(int nPortValue, bool bPortIsVirtual, 
            int nService, int nClass, int nInstance, int nAttribute, ref byte[] DataArray, 
            ref int nDataSize)
        {
            // check to see if the object has been disposed 
            if (IsDisposed)
            {
                return -1;
            }

            // A virtual port is served here through the fault, alarm and warning accessor. A real
            // port is passed on to the overload that has no virtual flag.
            if (bPortIsVirtual)
            {
                // a set request is refused in read only mode
                if (ReadOnlyMode && nService == 1)
                {
                    m_strLastError += (m_strLastError.Length > 0 ? Environment.NewLine : "")
                        + PelreVo.My.Resources.PelreVoResource.read_only;
                    return -1;
                }

                // The accessor is looked up before the SET and GET branches because both branches
                // use it; it may be null, and each branch handles that on its own.
                DeviceFaultAlarmWarningAccess accessor = GetPortFaultAlarmWarningAccess(nPortValue);
                // if the Service request is to SET the memory, process the memory stream first
                if (nService == 1)
                {
                    // The buffer is sized to nDataSize and filled with only the first nDataSize
                    // bytes of DataArray. If nDataSize is larger than the array, or negative,
                    // Write or the constructor throws and the method returns -2 with the error
                    // text recorded.
                    System.IO.MemoryStream memStream = new(nDataSize);
                    try
                    {
                        memStream.Write(DataArray, 0, nDataSize);
                    }
                    catch (Exception e)
                    {
                        m_strLastError += (m_strLastError.Length > 0 ? Environment.NewLine : "") + e.Message;
                        m_strLastError += string.Format(
                            System.Globalization.CultureInfo.CurrentCulture, 
                            PelreVo.My.Resources.PelreVoResource.in_function,
                            "DeviceAccessDT::SendGeneric() with Virtual Port");

                        return -2;
                    }

                    // A null accessor for the port turns a SET into -1, while a null accessor on
                    // the GET path below returns -2.
                    try { return ((accessor != null) ? accessor.SetGenericDataStreamForVirtualPort(nClass,
                        nInstance, nAttribute, memStream) : -1); }
                    catch (Exception e)
                    {
                        m_strLastError += (m_strLastError.Length > 0 ? Environment.NewLine : "") + e.Message;
                        m_strLastError += string.Format(
                            System.Globalization.CultureInfo.CurrentCulture,
                            PelreVo.My.Resources.PelreVoResource.in_function,
                            "DeviceAccessDT::SendGeneric() with Virtual Port SET");

                        return -2;
                    }
                }

                // else the service to GET attribute single is returned
                int nRet = -1;
                long nBufferSize = 0;
                System.IO.Stream iMemStrm = null;
                // A missing accessor on a GET returns -2 without sending anything.
                if (accessor != null)
                {
                    // A positive nDataSize on a GET means DataArray carries request data to send
                    // with the read. Zero or a negative size uses the plain GET with no request
                    // data.
                    if (nDataSize > 0)
                    {
                        try
                        {
                            nRet = accessor.GetGenericDataStreamWithDataForVirtualPort(nClass,
                                nInstance, nAttribute, nDataSize, DataArray, out iMemStrm);
                        }
                        catch (Exception e)
                        {
                            m_strLastError += (m_strLastError.Length > 0 ? Environment.NewLine : "")
                                + e.Message;
                            m_strLastError += string.Format(
                                System.Globalization.CultureInfo.CurrentCulture, 
                                PelreVo.My.Resources.PelreVoResource.in_function,
                                "DeviceAccessDT::SendGeneric() GET with Virtual Port");

                            return -2;
                        }
                    }
                    else
                    {
                        try
                        {
                            nRet = accessor.GetGenericDataStreamForVirtualPort(nClass,
                                nInstance, nAttribute, out iMemStrm);
                        }
                        catch (Exception e)
                        {
                            m_strLastError += (m_strLastError.Length > 0 ? Environment.NewLine : "")
                                + e.Message;
                            m_strLastError += string.Format(
                                System.Globalization.CultureInfo.CurrentCulture, 
                                PelreVo.My.Resources.PelreVoResource.in_function,
                                "DeviceAccessDT::SendGeneric() GET with Virtual Port");

                            return -2;
                        }
                    }
                }
                else
                {
                    return -2;
                }

                // A successful call can still leave no stream, and that is reported as -1.
                if (iMemStrm == null)
                {
                    return -1;
                }

                Type memStreamType = iMemStrm.GetType();
                if (memStreamType is null)
                {
                    return -1;
                }

                nBufferSize = iMemStrm.Length;

                // An empty reply is reported as -2, the same code used for exceptions, and not as
                // -1. A caller cannot tell it apart from a failed call by the code alone.
                if (nBufferSize == 0)
                {
                    return -2;
                }

                // The reply length is returned to the caller through nDataSize, replacing the
                // request size the caller passed in. Convert.ToInt32 throws OverflowException for
                // a stream longer than int.MaxValue bytes, and this line is outside any try block.
                nDataSize = Convert.ToInt32(nBufferSize);

                // The caller's array is replaced only when the reply is larger than it; a larger
                // array is kept, so only the first nDataSize bytes hold the reply and the rest
                // keep whatever the caller had there.
                if (nDataSize > DataArray.Length)
                {
                    DataArray = new byte[nDataSize];
                }
                // The stream is read into a scratch buffer the same length as DataArray and then
                // copied over the whole of DataArray. The copy therefore also overwrites the bytes
                // beyond nDataSize with zeros from the scratch buffer. For example, with a 64 byte
                // DataArray and a 10 byte reply, bytes 10 to 63 end up as zero.
                byte[] byData = new byte[DataArray.GetLength(0)];

                try
                {
                    // The accessor may hand back the stream positioned at its end after writing
                    // it, so the position is reset before reading or the read would return no
                    // bytes.
                    iMemStrm.Seek(0, System.IO.SeekOrigin.Begin);

                    if ((byData != null))
                    {
                        nRet = iMemStrm.Read(byData, 0, nDataSize);
                        Array.Copy(byData, 0, DataArray, 0, byData.GetLength(0));
                    }
                    else
                    {
                        nRet = iMemStrm.Read(DataArray, 0, nDataSize);
                    }

                    // A single Read call may return fewer bytes than asked for. This assertion
                    // reports that case in trace output, but the method still returns 0.
                    Trace.Assert(nRet == nDataSize, "Check Size Returned", "Size of the array is inconsistence");
                }
                catch (Exception e)
                {
                    m_strLastError += (m_strLastError.Length > 0 ? Environment.NewLine : "")
                        + e.Message;
                    m_strLastError += string.Format(
                        System.Globalization.CultureInfo.CurrentCulture, 
                        PelreVo.My.Resources.PelreVoResource.in_function,
                        "DeviceAccessDT::SendGeneric() GET with Virtual Port");
                    // The stream is closed on both the error path and the success path, because it
                    // comes from the accessor and is not wrapped in a using block.
                    iMemStrm.Close();

                    return -2;
                }
                iMemStrm.Close();
                return 0;

            }
            else
            {
                // Real ports are passed on to the overload without the virtual flag, and that
                // overload handles the request from here.
                return SendGeneric(nPortValue, nService, nClass,
                    nInstance, nAttribute, ref DataArray, ref nDataSize);
            }
        } // end of virtual send, receive

        /// <summary>
        /// This function allows access to the Parameter Attribute Class 
        /// information as if it were already in the device's 
        /// driver File for the Paremter Class Attribute (9) 
        /// </summary>
        /// <param name="parameterID"></param>
        /// <param name="structFullParameterOffline"></param>
        /// <returns></returns>
        public override int GetFullParameterOfflineDescription(ParameterID parameterID, out structFullParameterOfflineInfo structFullParameterOffline)
        {
            // The output is reset before any early return, so the caller never receives stale
            // data. Every failure path sets Exists_Valid to false.
            structFullParameterOffline = new structFullParameterOfflineInfo();

            // check to see if the object has been disposed 
            if (IsDisposed)
            {
                return -1;
            }

            // prepare the preformed structures
            structParameterDescriptorAttributes descriptorAttributes;
            descriptorAttributes = new structParameterDescriptorAttributes();
            ExtendedDescriptorAttributes extDescriptorAttributes;
            extDescriptorAttributes = new ExtendedDescriptorAttributes();

            // get the access to the Paramter Number now we need the port information
            DeviceParameter portParam = GetPort(parameterID.Port);
            PortDeviceInfo deviceInfo = GetPortInfo(parameterID.Port);

            if (portParam != null)
            {

                uint m_nMax = 0, m_nMin = 0, m_nDefault = 0;
                string m_strName = "";
                string m_strUnit = "";
                ushort m_nMinInstance = 0, m_nMaxInstance = 0, m_nDefaultInstance = 0;
                int m_nMultiLink = 0, m_nDivisorLink = 0;
                int m_nBaseLink = 0, m_nOffsetLink = 0;
                int m_nFormulaNumber = 0;
                ushort m_nHelpInstance = 0;
                int m_nMultValue = 0, m_nDivValue = 0, m_nScalingType = 0, m_nOffValue = 0;
                uint m_nPresetValue = 0;

                int nRET = -1;
                // The validity check comes before any read from the device description, so
                // reserved parameter numbers never reach the reader that could fail on them.
                if (!portParam.IsValidParameter(parameterID.Number, parameterID.Type))
                {
                    // An invalid or reserved parameter still returns 0 with a filled placeholder:
                    // a padded "Reserved" name, unit scaling with multiplier, divisor and base all
                    // set to 1, the INTEGER8 type, and Exists_Valid set to false. Callers must
                    // check Exists_Valid as well as the return code.
                    structFullParameterOffline.strName = "Reserved        ";
                    structFullParameterOffline.strUnit = "    ";
                    structFullParameterOffline.nBase = 1;
                    structFullParameterOffline.nDefaultValue = 0;
                    structFullParameterOffline.nDivisor = 1;
                    structFullParameterOffline.nMaxValue = 0;
                    structFullParameterOffline.nMinValue = 0;
                    structFullParameterOffline.nMultiplier = 1;
                    structFullParameterOffline.nOffset = 0;
                    structFullParameterOffline.nValue = 0;
                    structFullParameterOffline.nBaseParameterInstance = 0;
                    structFullParameterOffline.nDefaultValue = 0;
                    structFullParameterOffline.nDefautParameterInstance = 0;
                    structFullParameterOffline.nDivisorParameterInstance = 0;
                    structFullParameterOffline.nFormulaNumber = 0;
                    structFullParameterOffline.nHelpInstance = 0;
                    structFullParameterOffline.nMaxParameterInstance = 0;
                    structFullParameterOffline.nMinParameterInstance = 0;
                    structFullParameterOffline.nMultiplierParameterInstance = 0;
                    structFullParameterOffline.nOffsetParameterInstance = 0;
                    // The empty descriptor structure is assigned first, so that the data type set
                    // on the next line overrides only that one field.
                    structFullParameterOffline.descriptorAttributes = descriptorAttributes;
                    structFullParameterOffline.descriptorAttributes.nParameterDataType =
                        eRADrvDataType._DATATYPE_INT_8;
                    structFullParameterOffline.extendedDescriptorAttributes = extDescriptorAttributes;
                    structFullParameterOffline.Exists_Valid = false;
                    return 0;
                }

                try
                {
                    nRET = portParam.GetFullParameterDescriptionOffline(parameterID.Number,
                        parameterID.Type, out m_nMin, out m_nMax, out m_nDefault,
                        out m_strName, out m_strUnit, out m_nMinInstance, out m_nMaxInstance,
                        out m_nDefaultInstance, out m_nMultiLink, out m_nDivisorLink,
                        out m_nBaseLink, out m_nOffsetLink, out m_nFormulaNumber,
                        out m_nHelpInstance, out m_nPresetValue, out m_nMultValue,
                        out m_nDivValue, out m_nScalingType, out m_nOffValue);
                }
                catch (Exception e)
                {
                    m_strLastError += (m_strLastError.Length > 0 ? Environment.NewLine : "") +
                        e.Message;
                    m_strLastError += string.Format(
                        System.Globalization.CultureInfo.CurrentCulture, 
                        PelreVo.My.Resources.PelreVoResource.in_function,
                        "DeviceAccessDT::GetFullParameterOfflineDescription()");
                    structFullParameterOffline.Exists_Valid = false;
                    return -2;
                }

                // A nonzero code from the description read is passed through unchanged. The
                // descriptor attributes are then not read at all.
                if (nRET != 0)
                {
                    structFullParameterOffline.Exists_Valid = false;
                    return nRET;
                }

                // The scaling type goes into nBase, while the base link goes into
                // nBaseParameterInstance. Narrowing casts such as (short) and (byte) truncate
                // values outside the target range, and the uint values cast to int wrap above
                // int.MaxValue. For example, a minimum of 0xFFFFFFFF becomes -1.
                structFullParameterOffline.nBase = (short)m_nScalingType;
                structFullParameterOffline.nBaseParameterInstance = (short)m_nBaseLink;
                structFullParameterOffline.nDefaultValue = (int)m_nDefault;
                structFullParameterOffline.nDefautParameterInstance = (short)m_nDefaultInstance;
                structFullParameterOffline.nDivisor = (short)m_nDivValue;
                structFullParameterOffline.nDivisorParameterInstance = (short)m_nDivisorLink;
                structFullParameterOffline.nFormulaNumber = (byte)m_nFormulaNumber;
                structFullParameterOffline.nHelpInstance = m_nHelpInstance;
                structFullParameterOffline.nMaxParameterInstance = (short)m_nMaxInstance;
                structFullParameterOffline.nMaxValue = (int)m_nMax;
                structFullParameterOffline.nMinParameterInstance = (short)m_nMinInstance;
                structFullParameterOffline.nMinValue = (int)m_nMin;
                structFullParameterOffline.nMultiplier = (short)m_nMultValue;
                structFullParameterOffline.nMultiplierParameterInstance = (short)m_nMultiLink;
                structFullParameterOffline.nOffset = (short)m_nOffValue;
                structFullParameterOffline.nOffsetParameterInstance = (short)m_nOffsetLink;
                structFullParameterOffline.nValue = (int)m_nPresetValue;
                // The version is fixed at 1 for every description built here.
                structFullParameterOffline.nVersion = 1;
                structFullParameterOffline.strName = m_strName;
                structFullParameterOffline.strUnit = m_strUnit;

                int m_nDataType = 0;
                bool m_bSigned = false;
                bool m_bHidden = false;
                bool m_bLinkSink = false;
                bool m_bNVSRecallable = false;
                bool m_bTextReported = false;
                bool m_bWritableInRun = false;
                bool m_bWritable = false;
                bool m_bOfflineEdit = false;
                bool m_bHasFormulaLinks = false;
                bool m_bIndexed = false;
                bool m_bWritableEnums = false;
                bool m_bEnhancedEnums = false;
                bool m_bEnhancedBitEnums = false;
                bool m_bLinkSource = false;
                int m_nDecimalDigits = 0;
                bool m_bExtendedParameter = false;
                bool m_bAlwaysLoad = false;
                try
                {
                    // The descriptor flags are read in a separate call, and the order of its out
                    // arguments differs from the field order of the structure filled below.
                    nRET = portParam.GetDescriptorAttributes(parameterID.Number,
                        parameterID.Type, out m_nDataType, out m_bSigned, out m_bHidden,
                        out m_bLinkSink, out m_bNVSRecallable, out m_bTextReported,
                        out m_bWritable, out m_bWritableInRun, out m_bIndexed,
                        out m_nDecimalDigits, out m_bOfflineEdit, out m_bHasFormulaLinks,
                        out m_bWritableEnums, out m_bLinkSource, out m_bEnhancedBitEnums,
                        out m_bEnhancedEnums, out m_bExtendedParameter, out m_bAlwaysLoad);
                }
                catch (Exception e)
                {
                    m_strLastError += (m_strLastError.Length > 0 ? Environment.NewLine : "") +
                        e.Message;
                    m_strLastError += string.Format(
                        System.Globalization.CultureInfo.CurrentCulture, 
                        PelreVo.My.Resources.PelreVoResource.in_function,
                        "DeviceAccessDT::GetFullParameterOfflineDescription()");
                    structFullParameterOffline.Exists_Valid = false;
                    return -2;
                }

                // The descriptor attributes are copied only after a zero result, so a failed read
                // leaves the structure partly filled but marked not valid.
                if (nRET != 0)
                {
                    structFullParameterOffline.Exists_Valid = false;
                    return nRET;
                }

                structFullParameterOffline.descriptorAttributes.bParameterAlwaysLoadType = m_bAlwaysLoad;
                structFullParameterOffline.descriptorAttributes.bParameterEnhancedBitEnumType = m_bEnhancedBitEnums;
                structFullParameterOffline.descriptorAttributes.bParameterEnhancedEnumType = m_bEnhancedEnums;
                structFullParameterOffline.descriptorAttributes.bParameterEnumTextType = m_bTextReported;
                structFullParameterOffline.descriptorAttributes.bParameterExtendedDescriptorType = m_bExtendedParameter;
                structFullParameterOffline.descriptorAttributes.bParameterFormulaLinksType = m_bHasFormulaLinks;
                structFullParameterOffline.descriptorAttributes.bParameterHiddenType = m_bHidden;
                structFullParameterOffline.descriptorAttributes.bParameterIndexedType = m_bIndexed;
                structFullParameterOffline.descriptorAttributes.bParameterLinkSinkType = m_bLinkSink;
                structFullParameterOffline.descriptorAttributes.bParameterLinkSourceType = m_bLinkSource;
                structFullParameterOffline.descriptorAttributes.bParameterNVSRecallableType = m_bNVSRecallable;
                structFullParameterOffline.descriptorAttributes.bParameterOfflineEditType = m_bOfflineEdit;
                structFullParameterOffline.descriptorAttributes.bParameterSignedType = m_bSigned;
                structFullParameterOffline.descriptorAttributes.bParameterWritableEnumsType = m_bWritableEnums;
                structFullParameterOffline.descriptorAttributes.bParameterWritableInRunType = m_bWritableInRun;
                structFullParameterOffline.descriptorAttributes.bParameterWritableType = m_bWritable;
                structFullParameterOffline.descriptorAttributes.nParameterDecimalDigits = m_nDecimalDigits;

                // the device data type codes 1 to 17 match the API data type codes,
                // any other code is reported as the unknown type
                if (m_nDataType >= 1 && m_nDataType <= 17)
                {
                    structFullParameterOffline.descriptorAttributes.nParameterDataType =
                        (eRADrvDataType)m_nDataType;
                }
                else
                {
                    structFullParameterOffline.descriptorAttributes.nParameterDataType =
                        default(eRADrvDataType);
                }

                try
                {
                    // deviceInfo is dereferenced here without a null check, even though it comes
                    // from a separate lookup from portParam. When SkipVirtual is set the extended
                    // attributes are not read and stay as the empty structure created at the
                    // start.
                    if (!deviceInfo.SkipVirtual)
                    {
                        bool m_bDataLinkOut = false;
                        bool m_bDataLinkIn = false;
                        bool m_bHideDisable = false;
                        bool m_bIsWritableReferencedParameter = false;
                        bool m_bNotWritableWhileIOActive = false;
                        bool m_bIncludeAnalogInputList = false;
                        bool m_bIsDigitalIndirectSelector = false;
                        bool m_bIncludeDigitalInputList = false;
                        bool m_bIncludeAnalogOutputList = false;
                        bool m_bIncludeDigitalOutputList = false;
                        bool m_bIncludeFeedbackList = false;
                        bool m_bIncludeType05List = false;
                        bool m_bIncludeType06List = false;
                        bool m_bIncludeType07List = false;
                        bool m_bIncludeType08List = false;
                        bool m_bIncludeType09List = false;
                        bool m_bIncludeType10List = false;
                        bool m_bIncludeType11List = false;
                        bool m_bIncludeType12List = false;
                        bool m_bIncludeType13List = false;
                        bool m_bIncludeType14List = false;
                        bool m_bIsExtendedParameterReference = false;
                        bool m_bUseRatingTable = false;
                        bool m_bCommandParameter = false;
                        bool m_bCurrentValueIsDefault = false;
                        bool m_bUseZeroText = false;
                        int m_nFloatingPointMaxDecimals = 0;
                        // The extended flags are read only for ports that do not skip the virtual
                        // side.
                        nRET = portParam.GetExtendedDescriptorAttributes(parameterID.Number,
                            parameterID.Type, out m_bIsDigitalIndirectSelector,
                            out m_bIncludeAnalogInputList, out m_bIncludeDigitalInputList,
                            out m_bIncludeFeedbackList, out m_bIncludeAnalogOutputList,
                            out m_bIncludeDigitalOutputList, out m_bIncludeType05List,
                            out m_bIncludeType06List, out m_bIncludeType07List,
                            out m_bIncludeType08List, out m_bIncludeType09List,
                            out m_bIncludeType10List, out m_bIncludeType11List,
                            out m_bIncludeType12List, out m_bIncludeType13List,
                            out m_bIncludeType14List, out m_nFloatingPointMaxDecimals,
                            out m_bIsExtendedParameterReference, out m_bUseRatingTable,
                            out m_bIsWritableReferencedParameter, out m_bHideDisable,
                            out m_bDataLinkOut, out m_bDataLinkIn, out m_bNotWritableWhileIOActive,
                            out m_bCommandParameter, out m_bCurrentValueIsDefault, out m_bUseZeroText);
                        if (nRET != 0)
                        {
                            structFullParameterOffline.Exists_Valid = false;
                            return nRET;
                        }
                        structFullParameterOffline.extendedDescriptorAttributes.CommandParameter = m_bCommandParameter;
                        structFullParameterOffline.extendedDescriptorAttributes.CurrentValueIsDefault = m_bCurrentValueIsDefault;
                        structFullParameterOffline.extendedDescriptorAttributes.DatalinkIn = m_bDataLinkIn;
                        structFullParameterOffline.extendedDescriptorAttributes.DatalinkOut = m_bDataLinkOut;
                        structFullParameterOffline.extendedDescriptorAttributes.FloatingPointMaxDecimals = m_nFloatingPointMaxDecimals;
                        structFullParameterOffline.extendedDescriptorAttributes.IncludeAnalogInputList = m_bIncludeAnalogInputList;
                        structFullParameterOffline.extendedDescriptorAttributes.IncludeAnalogOutputList = m_bIncludeAnalogOutputList;
                        structFullParameterOffline.extendedDescriptorAttributes.IncludeDigitalInputList = m_bIncludeDigitalInputList;
                        structFullParameterOffline.extendedDescriptorAttributes.IncludeDigitalOutputList = m_bIncludeDigitalOutputList;
                        structFullParameterOffline.extendedDescriptorAttributes.IncludeFeedbackList = m_bIncludeFeedbackList;
                        structFullParameterOffline.extendedDescriptorAttributes.IncludeType05List = m_bIncludeType05List;
                        structFullParameterOffline.extendedDescriptorAttributes.IncludeType06List = m_bIncludeType06List;
                        structFullParameterOffline.extendedDescriptorAttributes.IncludeType07List = m_bIncludeType07List;
                        structFullParameterOffline.extendedDescriptorAttributes.IncludeType08List = m_bIncludeType08List;
                        structFullParameterOffline.extendedDescriptorAttributes.IncludeType09List = m_bIncludeType09List;
                        structFullParameterOffline.extendedDescriptorAttributes.IncludeType10List = m_bIncludeType10List;
                        structFullParameterOffline.extendedDescriptorAttributes.IncludeType11List = m_bIncludeType11List;
                        structFullParameterOffline.extendedDescriptorAttributes.IncludeType12List = m_bIncludeType12List;
                        structFullParameterOffline.extendedDescriptorAttributes.IncludeType13List = m_bIncludeType13List;
                        structFullParameterOffline.extendedDescriptorAttributes.IncludeType14List = m_bIncludeType14List;
                        structFullParameterOffline.extendedDescriptorAttributes.IsDigitalIndirectSelector = m_bIsDigitalIndirectSelector;
                        structFullParameterOffline.extendedDescriptorAttributes.IsExtendedParameterReference = m_bIsExtendedParameterReference;
                        structFullParameterOffline.extendedDescriptorAttributes.IsWritableReferencedParameter = m_bIsWritableReferencedParameter;
                        structFullParameterOffline.extendedDescriptorAttributes.NotWritableWhileIOActive = m_bNotWritableWhileIOActive;
                        structFullParameterOffline.extendedDescriptorAttributes.HideDisableSelection = m_bHideDisable;
                        structFullParameterOffline.extendedDescriptorAttributes.UseRatingTable = m_bUseRatingTable;
                        structFullParameterOffline.extendedDescriptorAttributes.UseZeroText = m_bUseZeroText;
                    }
                }
                catch (Exception e)
                {
                    m_strLastError += (m_strLastError.Length > 0 ? Environment.NewLine : "") +
                        e.Message;
                    m_strLastError += string.Format(
                        System.Globalization.CultureInfo.CurrentCulture, 
                        PelreVo.My.Resources.PelreVoResource.in_function,
                        "DeviceAccessDT::GetFullParameterOfflineDescription()");
                    structFullParameterOffline.Exists_Valid = false;
                    return -2;
                }
                // nRET here is 0 unless the extended attribute read ran and succeeded with a
                // nonzero code, which already returned above. So Exists_Valid is true only when
                // every read that ran returned 0.
                structFullParameterOffline.Exists_Valid = nRET == 0;
                return nRET;
            }

            structFullParameterOffline.Exists_Valid = false;
            return -1;
        }

        /// <summary>
        /// Obtain the device information about the paramter as provided by the
        /// Paremter Class instance attribute information
        /// </summary>
        /// <param name="parameterID">Numeric identifier to the parameter</param>
        /// <returns>(0=No error, -1 = Configuration Error)</returns>
        public override int ShowParameterPropertiesWindow(ParameterID parameterID)
        {
            // check to see if the object has been disposed 
            if (IsDisposed)
            {
                return -1;
            }

            // The properties window comes from its own per-port lookup, separate from the
            // parameter table used by the other methods.
            DeviceParamProp portParamProp = GetParameterProperties(parameterID.Port);
            if (portParamProp != null)
            {
                try
                {
                    // The data log editor client always opens the properties window with editing
                    // forbidden; every other client type may edit.
                    bool bEditForbidden = (ClientAppType == eClientApp.peiClientAppDataLogEditor);
                    int nRET = portParamProp.ShowParameterProperties(parameterID.Number,
                        parameterID.Type, bEditForbidden);
                    return nRET;
                }
                catch (Exception e)
                {
                    m_strLastError += (m_strLastError.Length > 0 ? Environment.NewLine : "")
                        + e.Message + Environment.NewLine + string.Format(
                        System.Globalization.CultureInfo.CurrentCulture, 
                        PelreVo.My.Resources.PelreVoResource.in_function,
                        "DeviceAccessDT::ShowParameterPropertiesWindow()");
                    return -2;
                }
            }

            // -1 means disposed or no properties handler for the port; -2 means the window call
            // threw.
            return -1;
        }
        #endregion
    }
}
