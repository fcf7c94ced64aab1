/*
 * Wraps four COM objects from the drive database manager, for real parameters, virtual parameters,
 * diagnostic items and the schema manager, and exposes value, link, text, attribute and
 * unit-conversion calls on one schema instance. A constructor stores the port, the internal schema
 * instance, the display schema instance and a PortDeviceInfo, then Initialize creates the COM
 * objects that the later calls read. Overloads that take a ParameterType ask PortDeviceInfo's
 * UseDiagnostic, UseVirtual and UseReal predicates which COM object should answer; the overloads
 * without it go straight to the real-parameter object. Status comes back as an int: 0 for success,
 * -1 when the needed object is null or no route matches, and 1 for an overflow in the value
 * conversions. Number text is moved between the invariant format exchanged with COM and the
 * current thread culture. Dispose releases the COM objects, and afterwards the calls that check
 * for null return -1 or false.
 */
using System;
using System.Collections.Generic;
using Interop.RADrvDBMgr;
using ZenmeTro;

namespace COMWrapperDT
{
    /// <summary>
    /// Class which wraps the COM interfaces.
    /// </summary>
    public class DeviceParameter
    {

        #region Public Properties

        /// <summary>
        /// The Port Number that the SchemaInstanceNumber is for
        /// </summary>
        public int PortNumber
        {
            // Returns the port number given to a constructor. The COM calls in this class are
            // keyed by the schema instance numbers, not by this value.
            get
            {
                return m_nPortNumber;
            }
        }

        /// <summary>
        /// The schema instance to obtain parameter information from, using the data in the schema instance
        /// </summary>
        public int SchemaInstanceNumber
        {
            // The internal schema instance that the value, attribute and link queries pass to COM.
            // The property has no setter, so the value comes from the constructor.
            get
            {
                return m_nSchemaInstanceNumber;
            }
        }

        /// <summary>
        /// The schema instance whose display settings drive engineering-unit conversion and enum
        /// text. The three-argument constructor makes it equal to SchemaInstanceNumber, and that
        /// puts the string methods on their one-call path instead of read-then-convert.
        /// </summary>
        public int DisplaySchemaInstanceNumber
        {
            get
            {
                return m_nDisplaySchemaInstanceNumber;
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// This class uses an internal schema instance number to query parameters from, whereas the
        /// display schema instance number is used to convert internal values to their display preferences based 
        /// on the display settings (spolo or metric, 0 for do not convert).  The display schema nstance is typically
        /// the port's schema instance.  Port 0 uses 0 for internal and display.
        /// </summary>
        /// <param name="nPortNumber">The Port Number that it is for - if offline, may need to use the port number displayed in drive programming studio</param>
        /// <param name="nSchemaInstanceNumber">The schema instance in drive programming studio</param>
        /// <param name="portDevice">If offline, the drive being queried</param>
        public DeviceParameter(int nPortNumber, int nSchemaInstanceNumber, PortDeviceInfo portDevice)
        {
            // With the same instance used for internal access and display, every
            // m_nSchemaInstanceNumber == m_nDisplaySchemaInstanceNumber test below is true.
            // Conversions then use this instance's own display settings.
            this.m_nSchemaInstanceNumber = nSchemaInstanceNumber;
            this.m_nDisplaySchemaInstanceNumber = nSchemaInstanceNumber;
            this.m_nPortNumber = nPortNumber;
            // portDevice is kept for routing. Initialize dereferences it at once, and the typed
            // overloads consult it on each call.
            this.m_PortDeviceInfo = portDevice;
            // Initialize has to run after m_PortDeviceInfo is assigned, because it reads
            // SkipVirtual to decide whether to create the virtual-parameter object.
            Initialize();
        }

        /// <summary>
        /// This class uses an internal schema instance number to query parameters from, whereas the
        /// display schema instance number is used to convert internal values to their display preferences based 
        /// on the display settings (spolo or metric, 0 for do not convert).  The display schema nstance is typically
        /// the port's schema instance.  Port 0 uses 0 for internal and display.
        /// </summary>
        /// <param name="nPortNumber">The Port Number that it is for - if offline, may need to use the port number displayed in drive programming studio</param>
        /// <param name="nSchemaInstanceNumber">The schema instance in drive programming studio</param>
        /// <param name="portDevice">The drive being queried</param>
        public DeviceParameter(int nPortNumber, int nSchemaInstanceNumber, int nDisplaySchemaInstance, PortDeviceInfo portDevice)
        {
            m_nSchemaInstanceNumber = nSchemaInstanceNumber;
            // Here internal reads and display conversion can use different instances. When they
            // differ, the string methods read the raw value from the internal instance and convert
            // it with the display instance. For example, internal 3 and display 5 mean
            // GetParameterValue on 3 and then ConvertInternalToEngineering on 5.
            m_nDisplaySchemaInstanceNumber = nDisplaySchemaInstance;
            m_nPortNumber = nPortNumber;
            m_PortDeviceInfo = portDevice;
            // Creates the COM objects only after every field is set, since Initialize reads
            // m_PortDeviceInfo.
            Initialize();
        }

        /// <summary>
        /// Creates the COM objects that the other methods use. The schema manager is assigned last,
        /// so it stays null whenever an earlier creation throws. The catch then nulls the
        /// parameter, diagnostic and virtual objects, so methods that test for null return -1. A
        /// null portDevice also throws inside the try and ends the same way, after the parameter
        /// object was created.
        /// </summary>
        private void Initialize()
        {
            try
            {
                m_IRADrvParamObj = new RADriveParameter();
                // When SkipVirtual is set, no virtual-parameter object exists. Virtual routes that
                // check for null then return -1, false or an empty string.
                if (m_PortDeviceInfo.SkipVirtual)
                    m_IRADrvVirtParamObj = null;
                else
                    m_IRADrvVirtParamObj = new RADriveVirtualParameter();
                m_IRADrvDiagItemObj = new RADriveDiagnosticItem();
                m_IRADrvSchemaManObj = new RADriveSchemaManager();
            }
            catch (Exception e)
            {
                // The failure is only written to the console. Callers see it later through the -1
                // results of methods that find a null object.
                Console.WriteLine("Unexpected COM exception: " + e.Message);
                m_IRADrvParamObj = null;
                m_IRADrvDiagItemObj = null;
                m_IRADrvVirtParamObj = null;
            }
        }

        /// <summary>
        /// Get the current parameter value.
        /// </summary>
        /// <param name="nParameterNumber">The definition number of the parameter</param>
        /// <param name="nParameterValue">The value of the drive parameter currently</param>
        /// <returns>Returns 0 if OK</returns>
        public int GetValue(int nParameterNumber, out uint nParameterValue)
        {
            // The out value is zeroed first, so a caller sees 0 when -1 is returned. The read asks
            // for instance 1 of the parameter on the internal schema instance. 0 is returned
            // whenever the object exists; this method does not turn a failure inside the COM call
            // into -1.
            nParameterValue = 0;
            if (m_IRADrvParamObj != null)
            {
                nParameterValue = 0;
                m_IRADrvParamObj.GetParameterValue(m_nSchemaInstanceNumber, nParameterNumber, 1, out nParameterValue);
                return 0;
            }
            else
                return -1;
        }

        /// <summary>
        /// Routing order is diagnostic, then virtual, then real. The first PortDeviceInfo predicate
        /// that answers true picks the COM object, and a null object on that route returns -1
        /// without trying the others. An unmatched type also returns -1, with the value still 0.
        /// </summary>
        public int GetValue(int nParameterNumber, ParameterType type, out uint nParameterValue)
        {
            nParameterValue = 0;
            if (m_PortDeviceInfo.UseDiagnostic(type))
            {
                if (m_IRADrvDiagItemObj != null)
                {
                    nParameterValue = 0;
                    // Diagnostic items are read with GetItemValue, using the same instance-1
                    // convention as parameters.
                    m_IRADrvDiagItemObj.GetItemValue(m_nSchemaInstanceNumber, nParameterNumber, 1, out nParameterValue);
                    return 0;
                }
                else
                    return -1;
            }
            else if (m_PortDeviceInfo.UseVirtual(type))
            {
                if (m_IRADrvVirtParamObj != null)
                {
                    nParameterValue = 0;
                    // Virtual parameters are read with GetVirtualParameterValue on the internal
                    // instance, again for instance 1.
                    m_IRADrvVirtParamObj.GetVirtualParameterValue(m_nSchemaInstanceNumber, nParameterNumber, 1, out nParameterValue);
                    return 0;
                }
                else
                    return -1;
            }
            else if (m_PortDeviceInfo.UseReal(type))
            {
                if (m_IRADrvParamObj != null)
                {
                    nParameterValue = 0;
                    m_IRADrvParamObj.GetParameterValue(m_nSchemaInstanceNumber, nParameterNumber, 1, out nParameterValue);
                    return 0;
                }
                else
                    return -1;
            }
            else
                return -1;
        }
		
		/// <summary>
		/// nInRange starts at -1 and only a COM range check overwrites it, so a null object or an
		/// unmatched type yields false. The int is cast to uint without a check, so -1 is tested as
		/// 4294967295.
		/// </summary>
		public bool IsParameterInRange(int nParameterNumber, ParameterType type, int nParameterValue)
        {
            int nInRange = -1;
            if (m_PortDeviceInfo.UseDiagnostic(type))
            {
                if (m_IRADrvDiagItemObj != null)
                {
                    m_IRADrvDiagItemObj.IsValueInRange(m_nSchemaInstanceNumber, nParameterNumber, (uint)nParameterValue, out nInRange);
                }
            }
            else if (m_PortDeviceInfo.UseVirtual(type))
            {
                if (m_IRADrvVirtParamObj != null)
                {
                    m_IRADrvVirtParamObj.IsValueInRange(m_nSchemaInstanceNumber, nParameterNumber, (uint)nParameterValue, out nInRange);
                }
            }
            else if (m_PortDeviceInfo.UseReal(type))
            {
                if (m_IRADrvParamObj != null)
                {
                    m_IRADrvParamObj.IsValueInRange(m_nSchemaInstanceNumber, nParameterNumber, (uint)nParameterValue, out nInRange);
                }
            }
            // Only a strictly positive answer from the COM check counts as in range; 0 and
            // negative answers both give false.
            return nInRange > 0;
        }

        /// <summary>
        /// Set the current parameter value.
        /// </summary>
        /// <param name="nParameterNumber">The definition number of the parameter</param>
        /// <param name="nParameterValue">The value to set</param>
        /// <returns>Returns 0 if OK</returns>
        public int SetValue(int nParameterNumber, int nParameterValue)
        {
			// Writes only after IsValueInRange reports a positive result. An out-of-range value
			// therefore returns -1 with nothing written, the same code as a null object. The value
			// goes to COM as the uint bit pattern of the int.
			if (m_IRADrvParamObj != null)
			{
                int nInRange = -1;
                m_IRADrvParamObj.IsValueInRange(m_nSchemaInstanceNumber, nParameterNumber, (uint)nParameterValue, out nInRange);
                if (nInRange > 0)
                {
                    m_IRADrvParamObj.SetParameterValue(m_nSchemaInstanceNumber, nParameterNumber, (uint)nParameterValue);
                    return 0;
                }
			}
            return -1;
        }

        /// <summary>
        /// Applies the untyped SetValue's range-check-then-write rule to whichever object the type
        /// routes to. Each branch falls through to the final -1 when its object is null or the
        /// value is out of range.
        /// </summary>
        public int SetValue(int nParameterNumber, ParameterType type, int nParameterValue)
        {
            if (m_PortDeviceInfo.UseDiagnostic(type))
            {
                if (m_IRADrvDiagItemObj != null)
                {
                    int nInRange = -1;
                    m_IRADrvDiagItemObj.IsValueInRange(m_nSchemaInstanceNumber, nParameterNumber, (uint)nParameterValue, out nInRange);
                    if (nInRange > 0)
                    {
                        // Diagnostic items are written with SetItemValue, after their own
                        // IsValueInRange check, as the uint bit pattern of the int.
                        m_IRADrvDiagItemObj.SetItemValue(m_nSchemaInstanceNumber, nParameterNumber, (uint)nParameterValue);
                        return 0;
                    }
                }
            }
            else if (m_PortDeviceInfo.UseVirtual(type))
            {
                if (m_IRADrvVirtParamObj != null)
                {
                    int nInRange = -1;
                    m_IRADrvVirtParamObj.IsValueInRange(m_nSchemaInstanceNumber, nParameterNumber, (uint)nParameterValue, out nInRange);
                    if (nInRange > 0)
                    {
                        m_IRADrvVirtParamObj.SetVirtualParameterValue(m_nSchemaInstanceNumber, nParameterNumber, (uint)nParameterValue);
                        return 0;
                    }
                }
            }
            else if (m_PortDeviceInfo.UseReal(type))
            {
                if (m_IRADrvParamObj != null)
                {
                    int nInRange = -1;
                    m_IRADrvParamObj.IsValueInRange(m_nSchemaInstanceNumber, nParameterNumber, (uint)nParameterValue, out nInRange);
                    if (nInRange > 0)
                    {
                        m_IRADrvParamObj.SetParameterValue(m_nSchemaInstanceNumber, nParameterNumber, (uint)nParameterValue);
                        return 0;
                    }
                }
            }
            // Reached for an unmatched type, a null route object, or a value that failed the range
            // check.
            return -1;
        }

        /// <summary>
        /// Get the link value for parameters in the link list.
        /// </summary>
        /// <param name="nSinkParameter">The sink parameter - used to obtain the info</param>
        /// <param name="nLinkValue">The parameter number of the source parameter </param>
        /// <returns>Returns 0 if OK</returns>
        public int GetLinkValue(int nSinkParameter, out int nLinkValue)
        {
			// nLinkValue is preset to -1, so a caller that ignores the return code still reads -1
			// when the object is null. GetLinkSource fills in the source parameter currently
			// linked to the given sink on the internal instance.
			nLinkValue = -1;
			if (m_IRADrvParamObj != null)
			{
                m_IRADrvParamObj.GetLinkSource(m_nSchemaInstanceNumber, nSinkParameter, out nLinkValue);
                return 0;
			}
			else
                return -1;
        }

        /// <summary>
        /// Unlike the untyped overload, the diagnostic and virtual routes succeed with link value 0
        /// instead of failing. Only the real route asks COM for a link source.
        /// </summary>
        public int GetLinkValue(int nSinkParameter, ParameterType type, out int nLinkValue)
        {
            nLinkValue = -1;
            if (m_PortDeviceInfo.UseDiagnostic(type))
            {
                // diagnostic items do not have links
                nLinkValue = 0;
                return 0;
            }
            else if (m_PortDeviceInfo.UseVirtual(type))
            {
                // virtual parameters do not have links
                nLinkValue = 0;
                return 0;
            }
            else if (m_PortDeviceInfo.UseReal(type))
            {
                if (m_IRADrvParamObj != null)
                {
                    m_IRADrvParamObj.GetLinkSource(m_nSchemaInstanceNumber, nSinkParameter, out nLinkValue);
                    return 0;
                }
                else
                    return -1;
            }

            // Only reached when no PortDeviceInfo predicate matches; nLinkValue is still -1 at
            // that point.
            return -1;
        }

        /// <summary>
        /// Set the link list item to be linked to the source parameter.
        /// </summary>
        /// <param name="nSinkParameter">The sink parameter to be linked to the source parameter</param>
        /// <param name="nSourceParameter">The source parameter to link to the sink parameter</param>
        /// <returns>Returns 0 if OK</returns>
        public int SetLinkValue(int nSinkParameter, int nSourceParameter)
        {
            // Unlike SetValue, this catches an exception from SetLinkSource, writes it to the
            // console and returns -1, so a COM failure does not reach the caller as an exception.
            if (m_IRADrvParamObj != null)
            {
                try
                {
                    m_IRADrvParamObj.SetLinkSource(m_nSchemaInstanceNumber, nSinkParameter, nSourceParameter);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Unexpected COM exception: " + e.Message);
                    return -1;
                }
                return 0;
               
            }
            else
                return -1;
        }

        /// <summary>
        /// Diagnostic and virtual types return -1 because they take no links, which matches the 0
        /// link value that GetLinkValue reports for them. The real route behaves like the untyped
        /// overload, including its catch.
        /// </summary>
        public int SetLinkValue(int nSinkParameter, ParameterType type, int nSourceParameter)
        {
            if (m_PortDeviceInfo.UseDiagnostic(type))
            {
                // diagnostic items do not have links
                return -1;
            }
            else if (m_PortDeviceInfo.UseVirtual(type))
            {
                // virtual parameters do not have links
                return -1;
            }
            else if (m_PortDeviceInfo.UseReal(type))
            {
                if (m_IRADrvParamObj != null)
                {
                    try
                    {
                        m_IRADrvParamObj.SetLinkSource(m_nSchemaInstanceNumber, nSinkParameter, nSourceParameter);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Unexpected COM exception: " + e.Message);
                        return -1;
                    }
                    return 0;

                }
            }
            // Reached for an unmatched type or when the real-parameter object is null.
            return -1;
        }

        /// <summary>
        /// Get the current parameter value in the display setting format (Engineering - Imperial or Metric).
        /// </summary>
        /// <param name="nParameterNumber">The definition number of the parameter</param>
        /// <param name="strParameterString">The value of the drive parameter in the display settings format (String)</param>
        /// <returns>Returns 0 if OK</returns>
        public int GetParameterStringValue(int nParameterNumber, out string strParameterString)
        {
            // Builds display text in three steps. It gets engineering text from COM, reads the
            // precision and data-type attributes, then reformats the number for the current
            // culture with the four-argument ConvertInvariantToCulture. The empty preset is what
            // the caller gets on the -1 path.
            strParameterString = "";

            if (m_IRADrvParamObj != null)
            {
                int nInstance = 1;
                // With a shared instance, COM produces the engineering text in one call. Otherwise
                // the raw value is read from the internal instance and converted using the display
                // instance's units.
                if (m_nSchemaInstanceNumber == m_nDisplaySchemaInstanceNumber)
                {
                    m_IRADrvParamObj.GetParameterEngValue_1(m_nSchemaInstanceNumber, nParameterNumber, nInstance, out strParameterString);
                }
                else
                {
                    uint nParameterValue;
                    m_IRADrvParamObj.GetParameterValue(m_nSchemaInstanceNumber, nParameterNumber, nInstance, out nParameterValue);
                    m_IRADrvParamObj.ConvertInternalToEngineering(m_nDisplaySchemaInstanceNumber, nParameterNumber, nParameterValue, out strParameterString);
                }

                int nPrecisionPoint;
                int localFP_precision = 0;
                // PrecisionPoint is the significant-digit count for REAL_32 truncation and the
                // decimal count for integer types in ConvertInvariantToCulture.
                m_IRADrvParamObj.GetParameterAttribute(m_nSchemaInstanceNumber, nParameterNumber, (int)AttributeTypes.PrecisionPoint, out nPrecisionPoint);
                int nLocalDrvDataType;
                m_IRADrvParamObj.GetSDKDataType(m_nSchemaInstanceNumber, nParameterNumber, out nLocalDrvDataType);
                // When SkipVirtual is set, FPDecimalPoint is not read and 0 is used. REAL_32
                // values then take the plain double ToString path instead of an optional-digit
                // pattern.
                if (m_PortDeviceInfo.SkipVirtual)
                    localFP_precision = 0;
                else
                    m_IRADrvParamObj.GetParameterAttribute(m_nSchemaInstanceNumber, nParameterNumber, (int)AttributeTypes.FPDecimalPoint, out localFP_precision);
                // Precision, FP precision and data type come from the internal instance even when
                // the text was converted by the display instance.
                strParameterString = ConvertInvariantToCulture(
                    nLocalDrvDataType, strParameterString, nPrecisionPoint, localFP_precision);
                return 0;
            }

            return -1;
        }

        /// <summary>
        /// Get the current parameter value in the display setting format (Engineering - Imperial or Metric).
        /// </summary>
        /// <param name="nParameterNumber">The definition number of the parameter</param>
        /// <param name="strParameterString">The value of the drive parameter in the display settings format (String)</param>
        /// <returns>Returns 0 if OK</returns>
        public int GetParameterStringValue(int nParameterNumber, ParameterType type, out string strParameterString)
        {
            // Fetches the text along the same two paths as the untyped overload, but on the routed
            // object. The culture step is the typed ConvertInvariantToCulture, which reads
            // precision and data type from that same route. Returns -1 with an empty string when
            // the route's object is null or no type matches.
            strParameterString = "";
            if (m_PortDeviceInfo.UseDiagnostic(type))
            {
                if (m_IRADrvDiagItemObj != null)
                {
                    int nInstance = 1;
                    if (m_nSchemaInstanceNumber == m_nDisplaySchemaInstanceNumber)
                    {
                        // Diagnostic items use GetItemEngValue_1 when the instances match, and
                        // GetItemValue plus ConvertInternalToEngineering otherwise. Their data
                        // type for the culture step comes from GetDataType's old-type mapping.
                        m_IRADrvDiagItemObj.GetItemEngValue_1(m_nSchemaInstanceNumber, nParameterNumber, nInstance, out strParameterString);
                    }
                    else
                    {
                        uint nParameterValue;
                        m_IRADrvDiagItemObj.GetItemValue(m_nSchemaInstanceNumber, nParameterNumber, nInstance, out nParameterValue);
                        m_IRADrvDiagItemObj.ConvertInternalToEngineering(m_nDisplaySchemaInstanceNumber, nParameterNumber, nParameterValue, out strParameterString);
                    }

                    strParameterString = ConvertInvariantToCulture(nParameterNumber, type, strParameterString);
                    return 0;
                }
            }
            else if (m_PortDeviceInfo.UseVirtual(type))
            {
                if (m_IRADrvVirtParamObj != null)
                {
                    int nInstance = 1;
                    if (m_nSchemaInstanceNumber == m_nDisplaySchemaInstanceNumber)
                    {
                        // Virtual parameters follow the same pattern through their own EngValue_1,
                        // value read and conversion calls.
                        m_IRADrvVirtParamObj.GetVirtualParameterEngValue_1(m_nSchemaInstanceNumber, nParameterNumber, nInstance, out strParameterString);
                    }
                    else
                    {
                        uint nParameterValue;
                        m_IRADrvVirtParamObj.GetVirtualParameterValue(m_nSchemaInstanceNumber, nParameterNumber, nInstance, out nParameterValue);
                        m_IRADrvVirtParamObj.ConvertInternalToEngineering(m_nDisplaySchemaInstanceNumber, nParameterNumber, nParameterValue, out strParameterString);
                    }

                    strParameterString = ConvertInvariantToCulture(nParameterNumber, type, strParameterString);
                    return 0;
                }
            }
            else if (m_PortDeviceInfo.UseReal(type))
            {
                if (m_IRADrvParamObj != null)
                {
                    int nInstance = 1;
                    if (m_nSchemaInstanceNumber == m_nDisplaySchemaInstanceNumber)
                    {
                        m_IRADrvParamObj.GetParameterEngValue_1(m_nSchemaInstanceNumber, nParameterNumber, nInstance, out strParameterString);
                    }
                    else
                    {
                        uint nParameterValue;
                        m_IRADrvParamObj.GetParameterValue(m_nSchemaInstanceNumber, nParameterNumber, nInstance, out nParameterValue);
                        m_IRADrvParamObj.ConvertInternalToEngineering(m_nDisplaySchemaInstanceNumber, nParameterNumber, nParameterValue, out strParameterString);
                    }
                    
                    strParameterString = ConvertInvariantToCulture(nParameterNumber, type, strParameterString);
                    return 0;
                }
            }
            // Reached for a null route object or an unmatched type; strParameterString is still
            // empty.
            return -1;
        }

        /// <summary>
        /// Reformats invariant-culture number text into current-culture text. REAL_32 values are
        /// cut down to Precision significant digits and then formatted. Integer types are shown
        /// with Precision decimals. Any other data type, and any text that does not parse as a
        /// number, comes back unchanged.
        /// </summary>
        public string ConvertInvariantToCulture(int DataType, string ParameterValue, int Precision, int FP_Precision)
        {
            switch(DataType)
            { 
                case (int)SDKDataTypes._SDK_DATATYPE_REAL_32:
                double dblParameterValue;
                // Parsing uses NumberStyles.Any with the invariant format, so the COM text is read
                // with a period as the decimal point whatever the thread culture is.
                if (double.TryParse(ParameterValue, System.Globalization.NumberStyles.Any, System.Globalization.NumberFormatInfo.InvariantInfo, out dblParameterValue))
                {
                    // exponent is log10 of the magnitude truncated toward zero. For example,
                    // 123.456 gives a log10 of about 2.09, so exponent is 2.
                    long exponent = (long)(Math.Log10(Math.Abs(dblParameterValue)));
                    // For 0, Log10 returns negative infinity, so exponent is reset to 0 to keep
                    // the divisor finite. A negative input makes Log10 return NaN here rather than
                    // negative infinity, so it keeps the exponent computed from its absolute
                    // value.
                    if (Double.NegativeInfinity == Math.Log10(dblParameterValue))
                    {
                        exponent = 0;
                    }
                    // The divisor is one unit of the last significant digit kept. With exponent 2
                    // and Precision 4 it is 10^(2-4+1) = 0.1.
                    decimal dec_divisor = (decimal)Math.Pow((double)10, (double)(exponent - Precision + 1));
                    decimal dec_parameterValue = (decimal)dblParameterValue;
                    // Subtracting the remainder truncates toward zero instead of rounding. 123.456
                    // % 0.1 is 0.056, which leaves 123.4. The modulo is done in decimal, so the
                    // 0.1 step is exact.
                    dec_parameterValue -= (dec_parameterValue % dec_divisor);
                    // A positive FP_Precision builds an optional-digit pattern; 2 gives 0.##. So
                    // 123.4 prints as 123.4 and 123 prints as 123, with no trailing zeros, and the
                    // current culture supplies the decimal separator.
                    if (FP_Precision > 0)
                    {
                        string dec_format_string = "0." + new String('#', FP_Precision);
                        ParameterValue = dec_parameterValue.ToString(dec_format_string);
                    }
                    else
                    {
                        // Without an FP precision, the truncated value goes back through double
                        // and uses the default current-culture ToString, so it can show more
                        // digits than FP_Precision would allow.
                        ParameterValue = ((double)dec_parameterValue).ToString();
                    }
                }
                break;
            // cases that need conversion to current thread locale radix character
            case (int)SDKDataTypes._SDK_DATATYPE_INT_8:
            case (int)SDKDataTypes._SDK_DATATYPE_UINT_8:
            case (int)SDKDataTypes._SDK_DATATYPE_INT_16:
            case (int)SDKDataTypes._SDK_DATATYPE_UINT_16:
            case (int)SDKDataTypes._SDK_DATATYPE_INT_32:
            case (int)SDKDataTypes._SDK_DATATYPE_UINT_32:
                double dblDataTypeValue;
                if (double.TryParse(ParameterValue, System.Globalization.NumberStyles.Any,
                    System.Globalization.NumberFormatInfo.InvariantInfo,
                    out dblDataTypeValue))
                {
                    // Integer types are parsed as double and printed with exactly Precision
                    // decimals in the current culture. For example, invariant 12.5 with Precision
                    // 2 becomes 12.50, or 12,50 under a culture that uses a comma.
                    ParameterValue = dblDataTypeValue.ToString("f" + Precision.ToString());
                }
                break;
        
            }
            // BOOL, enum, CHAR and unknown types, and text that fails to parse, return the input
            // string unchanged.
            return ParameterValue;
        }

        /// <summary>
        /// Reads precision, data type and FP precision from the routed COM object, then calls the
        /// numeric overload. When the route's object is null or no type matches, it returns an
        /// empty string, not the input text.
        /// </summary>
        public string ConvertInvariantToCulture(int nParameterNumber, ParameterType type, string ParameterValue)
        {
            int nDataType = -1;
            int ParameterPrecision = 0, ParameterFPPrecision = 0;
            if (m_PortDeviceInfo.UseDiagnostic(type))
            {
                if (m_IRADrvDiagItemObj != null)
                {
                    // Diagnostic items get no FP decimal read here, so their FP precision stays 0
                    // and REAL_32 items use plain double formatting. Their data type comes from
                    // GetDataType's mapping of the old type and flags.
                    m_IRADrvDiagItemObj.GetItemAttribute(m_nSchemaInstanceNumber, nParameterNumber, (int)AttributeTypes.PrecisionPoint, out ParameterPrecision);
                    GetDataType(nParameterNumber, type, out nDataType);
                }
                else
                    return "";
            }
            else if (m_PortDeviceInfo.UseVirtual(type))
            {
                if (m_IRADrvVirtParamObj != null)
                {
                    m_IRADrvVirtParamObj.GetVirtualParameterAttribute(m_nSchemaInstanceNumber, nParameterNumber, (int)AttributeTypes.PrecisionPoint, out ParameterPrecision);
                    // Virtual parameters report their SDK data type directly. Their FP precision
                    // follows the same SkipVirtual rule as the real route.
                    m_IRADrvVirtParamObj.GetSDKDataType(m_nSchemaInstanceNumber, nParameterNumber, out nDataType);
                    if (m_PortDeviceInfo.SkipVirtual)
                        ParameterFPPrecision = 0;
                    else
                        m_IRADrvVirtParamObj.GetVirtualParameterAttribute(m_nSchemaInstanceNumber, nParameterNumber, (int)AttributeTypes.FPDecimalPoint, out ParameterFPPrecision);
                }
                else
                    return "";
            }
            else if (m_PortDeviceInfo.UseReal(type))
            {
                if (m_IRADrvParamObj != null)
                {
                    m_IRADrvParamObj.GetParameterAttribute(m_nSchemaInstanceNumber, nParameterNumber, (int)AttributeTypes.PrecisionPoint, out ParameterPrecision);
                    m_IRADrvParamObj.GetSDKDataType(m_nSchemaInstanceNumber, nParameterNumber, out nDataType);
                    if (m_PortDeviceInfo.SkipVirtual)
                        ParameterFPPrecision = 0;
                    else
                        m_IRADrvParamObj.GetParameterAttribute(m_nSchemaInstanceNumber, nParameterNumber, (int)AttributeTypes.FPDecimalPoint, out ParameterFPPrecision);
                }
                else
                    return "";
            }
            else
                return "";
            // If GetDataType fails for a diagnostic item, nDataType is -1. That matches no case,
            // so the text comes back unchanged.
            return ConvertInvariantToCulture(nDataType, ParameterValue, ParameterPrecision, ParameterFPPrecision);
        }

        /// <summary>
        /// Set the value of a parameter in the display setting format.
        /// </summary>
        /// <param name="nParameterNumber">The definition number of the parameter</param>
        /// <param name="strParameterString">The value to set (String)</param>
        /// <returns>Returns 0 if OK</returns>
        public int SetParameterStringValue(int nParameterNumber, string strParameterString)
        {
            // Takes user text in the current culture, turns numeric text into invariant form, and
            // writes it either as engineering text or as a converted raw value, depending on
            // whether the display instance differs. Non-numeric data types, and numeric text that
            // fails to parse, go to COM as typed.
            if (m_IRADrvParamObj != null)
            {
                int nDataType;
                m_IRADrvParamObj.GetSDKDataType(m_nSchemaInstanceNumber, nParameterNumber, out nDataType);
                switch (nDataType)
                {
                    case (int)SDKDataTypes._SDK_DATATYPE_INT_8:
                    case (int)SDKDataTypes._SDK_DATATYPE_UINT_8:
                    case (int)SDKDataTypes._SDK_DATATYPE_INT_16:
                    case (int)SDKDataTypes._SDK_DATATYPE_UINT_16:
                    case (int)SDKDataTypes._SDK_DATATYPE_INT_32:
                    case (int)SDKDataTypes._SDK_DATATYPE_UINT_32:
                    case (int)SDKDataTypes._SDK_DATATYPE_REAL_32:
                        double dblDateTypeValue = 0;
                        // Example under a culture with a comma decimal separator: 1,5 parses to
                        // 1.5 and is re-emitted as 1.5 for COM. NumberStyles.Any also accepts the
                        // current culture's thousands separators and currency symbols.
                        if (double.TryParse(strParameterString, System.Globalization.NumberStyles.Any, 
                            System.Globalization.NumberFormatInfo.CurrentInfo, out dblDateTypeValue))
                        {
                            strParameterString =
                                dblDateTypeValue.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                        }
                        break;
                }
                // With separate instances, the display instance converts the engineering text to a
                // raw value and that value is written to the internal instance. No IsValueInRange
                // call is made on either path of this method.
                if (m_nSchemaInstanceNumber == m_nDisplaySchemaInstanceNumber)
                    m_IRADrvParamObj.SetParameterEngValue(m_nSchemaInstanceNumber, nParameterNumber, strParameterString);
                else
                {
                    uint nParameterValue;
                    m_IRADrvParamObj.ConvertEngineeringToInternal(m_nDisplaySchemaInstanceNumber, nParameterNumber, strParameterString, out nParameterValue);
                    m_IRADrvParamObj.SetParameterValue(m_nSchemaInstanceNumber, nParameterNumber, nParameterValue);
                }
                // 0 means the COM calls returned without throwing. Exceptions from them are not
                // caught here and reach the caller.
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// Applies the untyped overload's culture normalisation and two-path write on the routed
        /// object. Each branch asks its own object for the SDK data type that decides whether the
        /// text is normalised.
        /// </summary>
        public int SetParameterStringValue(int nParameterNumber, ParameterType type, string strParameterString)
        {
            if (m_PortDeviceInfo.UseDiagnostic(type))
            {
                if (m_IRADrvDiagItemObj != null)
                {
                    int nDataType;
                    m_IRADrvDiagItemObj.GetSDKDataType(m_nSchemaInstanceNumber, nParameterNumber, out nDataType);
                    switch (nDataType)
                    {
                        case (int)SDKDataTypes._SDK_DATATYPE_INT_8:
                        case (int)SDKDataTypes._SDK_DATATYPE_UINT_8:
                        case (int)SDKDataTypes._SDK_DATATYPE_INT_16:
                        case (int)SDKDataTypes._SDK_DATATYPE_UINT_16:
                        case (int)SDKDataTypes._SDK_DATATYPE_INT_32:
                        case (int)SDKDataTypes._SDK_DATATYPE_UINT_32:
                        case (int)SDKDataTypes._SDK_DATATYPE_REAL_32:
                            double dblDateTypeValue = 0;
                            if (double.TryParse(strParameterString, System.Globalization.NumberStyles.Any, 
                                System.Globalization.NumberFormatInfo.CurrentInfo, out dblDateTypeValue))
                            {
                                strParameterString =
                                    dblDateTypeValue.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                            }
                            break;
                    }
                    // Diagnostic items are written through SetItemEngValue or SetItemValue,
                    // matching the reads in GetParameterStringValue.
                    if (m_nSchemaInstanceNumber == m_nDisplaySchemaInstanceNumber)
                        m_IRADrvDiagItemObj.SetItemEngValue(m_nSchemaInstanceNumber, nParameterNumber, strParameterString);
                    else
                    {
                        uint nParameterValue;
                        m_IRADrvDiagItemObj.ConvertEngineeringToInternal(m_nDisplaySchemaInstanceNumber, nParameterNumber, strParameterString, out nParameterValue);
                        m_IRADrvDiagItemObj.SetItemValue(m_nSchemaInstanceNumber, nParameterNumber, nParameterValue);
                    }
                    return 0;
                }
            }
            else if (m_PortDeviceInfo.UseVirtual(type))
            {
                if (m_IRADrvVirtParamObj != null)
                {
                    int nDataType;
                    m_IRADrvVirtParamObj.GetSDKDataType(m_nSchemaInstanceNumber, nParameterNumber, out nDataType);
                    switch (nDataType)
                    {
                        case (int)SDKDataTypes._SDK_DATATYPE_INT_8:
                        case (int)SDKDataTypes._SDK_DATATYPE_UINT_8:
                        case (int)SDKDataTypes._SDK_DATATYPE_INT_16:
                        case (int)SDKDataTypes._SDK_DATATYPE_UINT_16:
                        case (int)SDKDataTypes._SDK_DATATYPE_INT_32:
                        case (int)SDKDataTypes._SDK_DATATYPE_UINT_32:
                        case (int)SDKDataTypes._SDK_DATATYPE_REAL_32:
                            double dblDateTypeValue = 0;
                            if (double.TryParse(strParameterString, System.Globalization.NumberStyles.Any, 
                                System.Globalization.NumberFormatInfo.CurrentInfo, out dblDateTypeValue))
                            {
                                strParameterString =
                                    dblDateTypeValue.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                            }
                            break;
                    }
                    // Virtual parameters are written through SetVirtualParameterEngValue or
                    // SetVirtualParameterValue, with the display instance doing the conversion
                    // when the instances differ.
                    if (m_nSchemaInstanceNumber == m_nDisplaySchemaInstanceNumber)
                        m_IRADrvVirtParamObj.SetVirtualParameterEngValue(m_nSchemaInstanceNumber, nParameterNumber, strParameterString);
                    else
                    {
                        uint nParameterValue;
                        m_IRADrvVirtParamObj.ConvertEngineeringToInternal(m_nDisplaySchemaInstanceNumber, nParameterNumber, strParameterString, out nParameterValue);
                        m_IRADrvVirtParamObj.SetVirtualParameterValue(m_nSchemaInstanceNumber, nParameterNumber, nParameterValue);
                    }
                    return 0;
                }
            }
            else if (m_PortDeviceInfo.UseReal(type))
            {
                if (m_IRADrvParamObj != null)
                {
                    int nDataType;
                    m_IRADrvParamObj.GetSDKDataType(m_nSchemaInstanceNumber, nParameterNumber, out nDataType);
                    switch (nDataType)
                    {
                        case (int)SDKDataTypes._SDK_DATATYPE_INT_8:
                        case (int)SDKDataTypes._SDK_DATATYPE_UINT_8:
                        case (int)SDKDataTypes._SDK_DATATYPE_INT_16:
                        case (int)SDKDataTypes._SDK_DATATYPE_UINT_16:
                        case (int)SDKDataTypes._SDK_DATATYPE_INT_32:
                        case (int)SDKDataTypes._SDK_DATATYPE_UINT_32:
                        case (int)SDKDataTypes._SDK_DATATYPE_REAL_32:
                            double dblDateTypeValue = 0;
                            if (double.TryParse(strParameterString, System.Globalization.NumberStyles.Any, 
                                System.Globalization.NumberFormatInfo.CurrentInfo, out dblDateTypeValue))
                            {
                                strParameterString =
                                    dblDateTypeValue.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                            }
                            break;
                    }
                    if (m_nSchemaInstanceNumber == m_nDisplaySchemaInstanceNumber)
                        m_IRADrvParamObj.SetParameterEngValue(m_nSchemaInstanceNumber, nParameterNumber, strParameterString);
                    else
                    {
                        uint nParameterValue;
                        m_IRADrvParamObj.ConvertEngineeringToInternal(m_nDisplaySchemaInstanceNumber, nParameterNumber, strParameterString, out nParameterValue);
                        m_IRADrvParamObj.SetParameterValue(m_nSchemaInstanceNumber, nParameterNumber, nParameterValue);
                    }
                    return 0;
                }
            }
            
            // Reached when the route's object is null or no type matches; nothing is written.
            return -1;
        }

        /// <summary>
        /// Get the device text (User text to describe the drive).
        /// </summary>
        /// <param name="strDeviceUserText">The string containing the device user text.</param>
        /// <returns>Returns 0 if OK</returns>
        public int GetDeviceUserText(out string strDeviceUserText)
        {
            // Reads the device's user text only when the schema manager reports a positive
            // RAPTDeviceTextSupported flag. A device without that support returns -1 with an empty
            // string.
            strDeviceUserText = "";

            if (m_IRADrvSchemaManObj != null)
            {
                int nExists = -1;
                // The support flag is queried again on each call; nothing here caches it.
                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, (int)DeviceAttributeTypes.RAPTDeviceTextSupported, out nExists);
                if (nExists > 0)
                {
                    try
                    {
                        m_IRADrvSchemaManObj.GetDeviceTextAttribute(m_nSchemaInstanceNumber, (int)DeviceTextAttributeTypes.HMIDeviceText, out strDeviceUserText);
                    }
                    catch (Exception e)
                    {
                        string strException = e.Message;
                        strException += COMWrapperDT.My.Resources.COMWrapperDTResource.unex_COM_exception + "GetDeviceUserText()";
                        // Unlike most methods here, a COM failure is rethrown as an
                        // ApplicationException. Its message is the COM message followed by a
                        // resource text and the method name, and the caught exception is not
                        // attached as InnerException.
                        throw new ApplicationException(strException);
                    }

                    return 0;
                }

                else
                    return -1;
            }

            return -1;
        }

        /// <summary>
        /// Set the device text (User text to describe the drive).
        /// </summary>
        /// <param name="strDeviceUserText">The string containing the device user text.</param>
        /// <returns>Returns 0 if OK</returns>
        public int SetDeviceUserText(string strDeviceUserText)
        {
            // Mirrors GetDeviceUserText. It writes the HMIDeviceText attribute only when the
            // device reports text support, returns -1 otherwise, and rethrows COM failures as
            // ApplicationException with the method name appended.
            if (m_IRADrvSchemaManObj != null)
            {
                int nExists=-1;
                m_IRADrvSchemaManObj.GetDeviceAttributeFlag(m_nSchemaInstanceNumber, (int)DeviceAttributeTypes.RAPTDeviceTextSupported, out nExists);
                if (nExists > 0)
                {
                    try
                    {
                        m_IRADrvSchemaManObj.SetDeviceTextAttribute(m_nSchemaInstanceNumber, (int)DeviceTextAttributeTypes.HMIDeviceText, strDeviceUserText);
                    }
                    catch (Exception e)
                    {
                        string strException = e.Message;
                        strException += COMWrapperDT.My.Resources.COMWrapperDTResource.unex_COM_exception + "SetDeviceUserText()";
                        throw new ApplicationException(strException);
                    }
                    
                    return 0;
                }

                else
                    return -1;
            }

            return -1;
        }

        /// <summary>
        /// If the parameter is a signed type, the parameter will be interpreted as such and likely need to be cast n as a sint32 or a sbyte.
        /// </summary>
        /// <param name="nParameterNumber">The definition number of the parameter</param>
        /// <param name="strEnumText">Returns the enumerated text to display for the value</param>
        /// <returns>Returns 0 if OK</returns>
        public int GetEnumText(int nParameterNumber, int nEnumValue, out string strEnumText)
        {
            // Enum text is looked up on the display instance, not the internal one. nEnumValue is
            // passed as its uint bit pattern, so a signed value of -1 is looked up as 4294967295.
            strEnumText = "";
            if (m_IRADrvParamObj != null)
            {
                m_IRADrvParamObj.GetParameterEnumText(m_nDisplaySchemaInstanceNumber, nParameterNumber, (uint)nEnumValue, out strEnumText);
                return 0;
            }
            return -1;
        }

        /// <summary>
        /// If the parameter is a signed type, the parameter will be interpreted as such and likely need to be cast n as a sint32 or a sbyte.
        /// </summary>
        /// <param name="nParameterNumber">The definition number of the parameter</param>
        /// <param name="strEnumText">Returns the enumerated text to display for the value</param>
        /// <returns>Returns 0 if OK</returns>
        public int GetEnumText(int nParameterNumber, ParameterType type, int nEnumValue, out string strEnumText)
        {
            // Does the same display-instance lookup on the routed object. Returns -1 with empty
            // text for a null object or an unmatched type.
            strEnumText = "";
            if (m_PortDeviceInfo.UseDiagnostic(type))
            {
                if (m_IRADrvDiagItemObj != null)
                {
                    m_IRADrvDiagItemObj.GetItemEnumText(m_nDisplaySchemaInstanceNumber, nParameterNumber, (uint)nEnumValue, out strEnumText);
                    return 0;
                }
            }
            else if (m_PortDeviceInfo.UseVirtual(type))
            {
                if (m_IRADrvVirtParamObj != null)
                {
                    m_IRADrvVirtParamObj.GetVirtualParameterEnumText(m_nDisplaySchemaInstanceNumber, nParameterNumber, (uint)nEnumValue, out strEnumText);
                    return 0;
                }
            }
            else if (m_PortDeviceInfo.UseReal(type))
            {
                if (m_IRADrvParamObj != null)
                {
                    m_IRADrvParamObj.GetParameterEnumText(m_nDisplaySchemaInstanceNumber, nParameterNumber, (uint)nEnumValue, out strEnumText);
                    return 0;
                }
            }
            return -1;
        }

        /// <summary>
        /// Get the parameter values when the drive is online
        /// </summary>
        /// <param name="nParameterNumber">The parameter number to obtain the information for</param>
        /// <returns>Returns 0 if OK.</returns>
        public int GetFullParameterDescriptionOnline(int nParameterNumber, out uint uParameterValue, out uint uDefaultValue, out int nSourceParameter, out string strParameterName, 
            out string strEngUnits, out uint uMinValue, out uint uMaxValue, out int nPrevParameter, out int nNextParameter, 
            out float fMult, out float fDiv, out float fBase, out float fOffset, out int eLocalDrvDataType)
        {
            // Every output gets a default first, so it is defined on the -1 path: multiplier,
            // divisor and base 1, offset 0, source -1, data type -1, and 0 for the value, bounds
            // and neighbours.
            eLocalDrvDataType = -1;
			uDefaultValue = 0;
			uParameterValue = 0;
			strEngUnits = "";
            nSourceParameter = -1;
            strParameterName = "";
            strEngUnits = "";
            uMinValue = 0;
            uMaxValue = 0;
            nPrevParameter = 0;
            nNextParameter = 0;
            fMult = 1;
            fDiv = 1;
            fBase = 1;
			fOffset = 0;

            if (m_IRADrvParamObj != null)
            {
                string strMinValue =  "";
                string strMaxValue =  "";
                string strParameterValueString =  "";
                string strDefaultValueString =  "";
                string strPrecisionSupport =  "";
                string strFPSupport =  "";
                int eDataType = 0;
                uint nAttributes = 0;
                // Only the first instance of the parameter is read.
                int nInstance = (int)AttributeInstanceTypes.FirstInstance;

                // From this value read, only uParameterValue and nSourceParameter reach the
                // caller; the value text and the min/max text stay in locals.
                string tempstring = "";
                // obtain the current value of the parameter
                m_IRADrvParamObj.GetParameterDataFull_1(m_nSchemaInstanceNumber, nParameterNumber, nInstance, 
                    out uParameterValue, out strParameterValueString, out tempstring,
                    out strMinValue, out strMaxValue, out nSourceParameter);

                // obtain the remainder of the parameter number information
                m_IRADrvParamObj.GetParameterAttributesFull(m_nSchemaInstanceNumber, nParameterNumber, 
                    out strParameterName, out strEngUnits, out uDefaultValue, out uMinValue, out uMaxValue, 
                    out strPrecisionSupport, out strFPSupport,
                    out strDefaultValueString, out eDataType, out nAttributes);
                
                // When the instances differ, name, units and the precision strings are read again
                // from the display instance and overwrite the first call's strings. The default,
                // min, max, data type and attribute numbers from the internal instance are kept by
                // sending the display copies to throwaway locals.
                if (m_nSchemaInstanceNumber != m_nDisplaySchemaInstanceNumber)
                {
                    // get the units of measure at the display precision
                    uint tempuint, tempuint1, tempuint2, tempuint3;
                    int tempint;
                    m_IRADrvParamObj.GetParameterAttributesFull(m_nDisplaySchemaInstanceNumber, nParameterNumber,
                        out strParameterName, out strEngUnits, out tempuint, out tempuint1, out tempuint2,
                        out strPrecisionSupport, out strFPSupport, out strDefaultValueString, out tempint, out tempuint3);
                }

                // determine bounding parameters
                m_IRADrvParamObj.GetPreviousParameterNumber(m_nSchemaInstanceNumber, nParameterNumber, out nPrevParameter);
                // Neighbouring parameter numbers come from the internal instance, not the display
                // one.
                m_IRADrvParamObj.GetNextParameterNumber(m_nSchemaInstanceNumber, nParameterNumber, out nNextParameter);

                // now we need to know the formula links for reading and writing
                int nFormulaNumber;
                // Only the Value formula is requested. Its multiplier, divisor, base and offset
                // replace the defaults of 1, 1, 1 and 0, and the formula number is discarded.
                m_IRADrvParamObj.GetActiveFormulaData(m_nSchemaInstanceNumber, nParameterNumber, (int)FormulaTypes.Value, out fMult, out fDiv, out fBase, out fOffset, out nFormulaNumber);
                // The SDK data type is read last; on the -1 path it stays -1.
                m_IRADrvParamObj.GetSDKDataType(m_nSchemaInstanceNumber, nParameterNumber, out eLocalDrvDataType);
                
                return 0;
            }

            return -1;
        }

        /// <summary>
        /// Get the parameter values when the drive is online
        /// </summary>
        /// <param name="nParameterNumber">The parameter number to obtain the information for</param>
        /// <returns>Returns 0 if OK.</returns>
        public int GetFullParameterDescriptionOnline(int nParameterNumber, ParameterType type, out uint uParameterValue, out uint uDefaultValue, out int nSourceParameter, out string strParameterName, 
            out string strEngUnits, out uint uMinValue, out uint uMaxValue, out int nPrevParameter, out int nNextParameter, 
            out float fMult, out float fDiv, out float fBase, out float fOffset, out int eLocalDrvDataType)
        {
            // Sets up the defaults and string locals once; the routed branch then fills them the
            // way the untyped overload does.
            eLocalDrvDataType = -1;
            uDefaultValue = 0;
            uParameterValue = 0;
            strEngUnits = "";
            nSourceParameter = -1;
            strParameterName = "";
            strEngUnits = "";
            uMinValue = 0;
            uMaxValue = 0;
            nPrevParameter = 0;
            nNextParameter = 0;
            fMult = 1;
            fDiv = 1;
            fBase = 1;
            fOffset = 0;

            string strMinValue = "";
            string strMaxValue = "";
            string strParameterValueString = "";
            string strDefaultValueString = "";
            string strPrecisionSupport = "";
            string strFPSupport = "";
            int eDataType = 0;
            uint nAttributes = 0;

            if (m_PortDeviceInfo.UseDiagnostic(type))
            {
                if (m_IRADrvDiagItemObj != null)
                {
                    int nInstance = (int)AttributeInstanceTypes.FirstInstance;

                    // obtain the current value of the parameter
                    string tempstring = "";
                    m_IRADrvDiagItemObj.GetItemDataFull_1(m_nSchemaInstanceNumber, nParameterNumber, nInstance,
                        out uParameterValue, out strParameterValueString, out tempstring);
                    // Diagnostic items report source 0, the same no-link value GetLinkValue gives
                    // them, and their value read returns no min/max text.
                    nSourceParameter = 0;

                    // obtain the remainder of the parameter number information
                    m_IRADrvDiagItemObj.GetItemAttributesFull(m_nSchemaInstanceNumber, nParameterNumber, out strParameterName,
                        out strEngUnits, out uDefaultValue, out uMinValue, out uMaxValue, out strPrecisionSupport,
                        out strFPSupport, out strDefaultValueString, out eDataType, out nAttributes);
                    if (m_nSchemaInstanceNumber != m_nDisplaySchemaInstanceNumber)
                    {
                        // get the units of measure at the display precision
                        uint tempuint, tempuint1, tempuint2, tempuint3;
                        int tempint;

                        m_IRADrvDiagItemObj.GetItemAttributesFull(m_nDisplaySchemaInstanceNumber, nParameterNumber, out strParameterName,
                            out strEngUnits, out tempuint, out tempuint1, out tempuint2, out strPrecisionSupport,
                            out strFPSupport, out strDefaultValueString, out tempint, out tempuint3);
                    }

                    // determine bounding parameters
                    m_IRADrvDiagItemObj.GetPreviousItemNumber(m_nSchemaInstanceNumber, nParameterNumber, out nPrevParameter);
                    m_IRADrvDiagItemObj.GetNextItemNumber(m_nSchemaInstanceNumber, nParameterNumber, out nNextParameter);

                    // now we need to know the formula links for reading and writing
                    int nFormulaNumber;
                    m_IRADrvDiagItemObj.GetActiveFormulaData(m_nSchemaInstanceNumber, nParameterNumber, (int)FormulaTypes.Value, out fMult, out fDiv, out fBase, out fOffset, out nFormulaNumber);

                    // The diagnostic data type comes from GetDataType's old-type mapping. It
                    // re-routes on the type and leaves -1 in eLocalDrvDataType if it fails.
                    GetDataType(nParameterNumber, type, out eLocalDrvDataType);

                    return 0;
                }
            }
            else if (m_PortDeviceInfo.UseVirtual(type))
            {
                if (m_IRADrvVirtParamObj != null)
                {
                    int nInstance = (int)AttributeInstanceTypes.FirstInstance;

                    // obtain the current value of the parameter
                    string tempstring = "";
                    m_IRADrvVirtParamObj.GetVirtualParameterDataFull_1(m_nSchemaInstanceNumber, nParameterNumber, nInstance,
                        out uParameterValue, out strParameterValueString, out tempstring, out strMinValue, out strMaxValue);
                    // Virtual parameters take no links, so the source is set to 0 after the read.
                    nSourceParameter = 0;

                    // obtain the remainder of the parameter number information
                    m_IRADrvVirtParamObj.GetVirtualParameterAttributesFull(m_nSchemaInstanceNumber, nParameterNumber, out strParameterName,
                        out strEngUnits, out uDefaultValue, out uMinValue, out uMaxValue, out strPrecisionSupport,
                        out strFPSupport, out strDefaultValueString, out eDataType, out nAttributes);
                    if (m_nSchemaInstanceNumber != m_nDisplaySchemaInstanceNumber)
                    {
                        // get the units of measure at the display precision
                        uint tempuint, tempuint1, tempuint2, tempuint3;
                        int tempint;
                        m_IRADrvVirtParamObj.GetVirtualParameterAttributesFull(m_nDisplaySchemaInstanceNumber, nParameterNumber,
                            out strParameterName, out strEngUnits, out tempuint, out tempuint1, out tempuint2,
                            out strPrecisionSupport, out strFPSupport, out strDefaultValueString,
                            out tempint, out tempuint3);
                    }

                    // determine bounding parameters
                    m_IRADrvVirtParamObj.GetPreviousVirtualParameterNumber(m_nSchemaInstanceNumber, nParameterNumber, out nPrevParameter);
                    m_IRADrvVirtParamObj.GetNextVirtualParameterNumber(m_nSchemaInstanceNumber, nParameterNumber, out nNextParameter);

                    // now we need to know the formula links for reading and writing
                    int nFormulaNumber;
                    m_IRADrvVirtParamObj.GetActiveFormulaData(m_nSchemaInstanceNumber, nParameterNumber, (int)FormulaTypes.Value, out fMult, out fDiv, out fBase, out fOffset, out nFormulaNumber);
                    m_IRADrvVirtParamObj.GetSDKDataType(m_nSchemaInstanceNumber, nParameterNumber, out eLocalDrvDataType);

                    return 0;
                }
            }
            else if (m_PortDeviceInfo.UseReal(type))
            {
                if (m_IRADrvParamObj != null)
                {
                    int nInstance = (int)AttributeInstanceTypes.FirstInstance;

                    // obtain the current value of the parameter
                    string tempstring = "";
                    // The real route reads value and link source in one call, exactly as the
                    // untyped overload does.
                    m_IRADrvParamObj.GetParameterDataFull_1(m_nSchemaInstanceNumber, nParameterNumber, nInstance,
                        out uParameterValue, out strParameterValueString, out tempstring,
                        out strMinValue, out strMaxValue, out nSourceParameter);

                    // obtain the remainder of the parameter number information
                    m_IRADrvParamObj.GetParameterAttributesFull(m_nSchemaInstanceNumber, nParameterNumber, out strParameterName,
                        out strEngUnits, out uDefaultValue, out uMinValue, out uMaxValue, out strPrecisionSupport,
                        out strFPSupport, out strDefaultValueString, out eDataType, out nAttributes);
                    if (m_nSchemaInstanceNumber != m_nDisplaySchemaInstanceNumber)
                    {
                        // get the units of measure at the display precision
                        uint tempuint, tempuint1, tempuint2, tempuint3;
                        int tempint;
                        m_IRADrvParamObj.GetParameterAttributesFull(m_nDisplaySchemaInstanceNumber, nParameterNumber, out strParameterName,
                            out strEngUnits, out tempuint, out tempuint1, out tempuint2, out strPrecisionSupport,
                            out strFPSupport, out strDefaultValueString, out tempint, out tempuint3);
                    }

                    // determine bounding parameters
                    m_IRADrvParamObj.GetPreviousParameterNumber(m_nSchemaInstanceNumber, nParameterNumber, out nPrevParameter);
                    m_IRADrvParamObj.GetNextParameterNumber(m_nSchemaInstanceNumber, nParameterNumber, out nNextParameter);

                    // now we need to know the formula links for reading and writing
                    int nFormulaNumber;
                    m_IRADrvParamObj.GetActiveFormulaData(m_nSchemaInstanceNumber, nParameterNumber, (int)FormulaTypes.Value, out fMult, out fDiv, out fBase, out fOffset, out nFormulaNumber);
                    m_IRADrvParamObj.GetSDKDataType(m_nSchemaInstanceNumber, nParameterNumber, out eLocalDrvDataType);

                    return 0;
                }
            }
            // Reached for a null route object or an unmatched type, with every output at its
            // default.
            return -1;
        }

        /// <summary>
        /// Returns the descriptive part of GetFullParameterDescriptionOnline: attributes,
        /// display-instance names and units, neighbours and the Value formula. It reads neither the
        /// current value nor the link source, and has no data-type output.
        /// </summary>
        public int GetNonValueOnlineParameterInfo(int nParameterNumber, ParameterType type, out uint uParameterValue, out uint uDefaultValue, out int nSourceParameter,
            out string strParameterName, out string strEngUnits, out uint uMinValue, out uint uMaxValue,
            out int nPrevParameter, out int nNextParameter, out float fMult, out float fDiv, out float fBase,
            out float fOffset)
        {
            uDefaultValue = 0;
            uParameterValue = 0;    // force value to 0 since we are only getting descriptive info
            strEngUnits = "";
            nSourceParameter = -1;  // this information is only available in full online queries
            strParameterName = "";
            strEngUnits = "";
            uMinValue = 0;
            uMaxValue = 0;
            nPrevParameter = 0;
            nNextParameter = 0;
            fMult = 1;
            fDiv = 1;
            fBase = 1;
            fOffset = 0;
            
            // used by all the query operations
            string strDefaultValueString, strPrecisionSupport, strFPSupport;
            int eDataType;
            uint nAttributes;

            if (m_PortDeviceInfo.UseDiagnostic(type))
            {
                if (m_IRADrvDiagItemObj != null)
                {
                    // Default, min and max come from the internal instance; the display pass below
                    // replaces only name, units and the strings.
                    m_IRADrvDiagItemObj.GetItemAttributesFull(m_nSchemaInstanceNumber, nParameterNumber, out strParameterName,
                        out strEngUnits, out uDefaultValue, out uMinValue, out uMaxValue, out strPrecisionSupport,
                        out strFPSupport, out strDefaultValueString, out eDataType, out nAttributes);

                    if (m_nSchemaInstanceNumber != m_nDisplaySchemaInstanceNumber)
                    {
                        // get the units of measure at the display precision
                        uint tempuint, tempuint1, tempuint2, tempuint3;
                        int tempint;

                        m_IRADrvDiagItemObj.GetItemAttributesFull(m_nDisplaySchemaInstanceNumber, nParameterNumber, out strParameterName,
                            out strEngUnits, out tempuint, out tempuint1, out tempuint2, out strPrecisionSupport,
                            out strFPSupport, out strDefaultValueString, out tempint, out tempuint3);
                    }

                    // determine bounding parameters
                    m_IRADrvDiagItemObj.GetPreviousItemNumber(m_nSchemaInstanceNumber, nParameterNumber, out nPrevParameter);
                    m_IRADrvDiagItemObj.GetNextItemNumber(m_nSchemaInstanceNumber, nParameterNumber, out nNextParameter);

                    // now we need to know the formula links for reading and writing
                    int nFormulaNumber;
                    // The diagnostic object's Value formula replaces the 1, 1, 1, 0 defaults; the
                    // formula number is dropped.
                    m_IRADrvDiagItemObj.GetActiveFormulaData(
                        m_nSchemaInstanceNumber, nParameterNumber, (int)FormulaTypes.Value,
                        out fMult, out fDiv, out fBase, out fOffset, out nFormulaNumber);

                    return 0;
                }
            }
            else if (m_PortDeviceInfo.UseVirtual(type))
            {
                if (m_IRADrvVirtParamObj != null)
                {
                    m_IRADrvVirtParamObj.GetVirtualParameterAttributesFull(m_nSchemaInstanceNumber, nParameterNumber, out strParameterName,
                        out strEngUnits, out uDefaultValue, out uMinValue, out uMaxValue, out strPrecisionSupport,
                        out strFPSupport, out strDefaultValueString, out eDataType, out nAttributes);

                    if (m_nSchemaInstanceNumber != m_nDisplaySchemaInstanceNumber)
                    {
                        // get the units of measure at the display precision
                        uint tempuint, tempuint1, tempuint2, tempuint3;
                        int tempint;
                        m_IRADrvVirtParamObj.GetVirtualParameterAttributesFull(m_nDisplaySchemaInstanceNumber, nParameterNumber, out strParameterName,
                            out strEngUnits, out tempuint, out tempuint1, out tempuint2, out strPrecisionSupport,
                            out strFPSupport, out strDefaultValueString, out tempint, out tempuint3);
                    }

                    // determine bounding parameters
                    m_IRADrvVirtParamObj.GetPreviousVirtualParameterNumber(m_nSchemaInstanceNumber, nParameterNumber, out nPrevParameter);
                    m_IRADrvVirtParamObj.GetNextVirtualParameterNumber(m_nSchemaInstanceNumber, nParameterNumber, out nNextParameter);

                    // now we need to know the formula links for reading and writing
                    int nFormulaNumber;
                    m_IRADrvVirtParamObj.GetActiveFormulaData(
                        m_nSchemaInstanceNumber, nParameterNumber, (int)FormulaTypes.Value,
                        out fMult, out fDiv, out fBase, out fOffset, out nFormulaNumber);

                    return 0;
                }
            }
            else if (m_PortDeviceInfo.UseReal(type))
            {
                if (m_IRADrvParamObj != null)
                {
                    // obtain the remainder of the parameter number information
                    m_IRADrvParamObj.GetParameterAttributesFull(m_nSchemaInstanceNumber, nParameterNumber, out strParameterName,
                        out strEngUnits, out uDefaultValue, out uMinValue, out uMaxValue, out strPrecisionSupport,
                        out strFPSupport, out strDefaultValueString, out eDataType, out nAttributes);

                    if (m_nSchemaInstanceNumber != m_nDisplaySchemaInstanceNumber)
                    {
                        // get the units of measure at the display precision
                        uint tempuint, tempuint1, tempuint2, tempuint3;
                        int tempint;
                        m_IRADrvParamObj.GetParameterAttributesFull(m_nDisplaySchemaInstanceNumber, nParameterNumber, out strParameterName,
                            out strEngUnits, out tempuint, out tempuint1, out tempuint2,
                            out strPrecisionSupport, out strFPSupport, out strDefaultValueString, out tempint, out tempuint3);
                    }

                    // determine bounding parameters
                    m_IRADrvParamObj.GetPreviousParameterNumber(m_nSchemaInstanceNumber, nParameterNumber, out nPrevParameter);
                    m_IRADrvParamObj.GetNextParameterNumber(m_nSchemaInstanceNumber, nParameterNumber, out nNextParameter);

                    // now we need to know the formula links for reading and writing
                    int nFormulaNumber;
                    m_IRADrvParamObj.GetActiveFormulaData(m_nSchemaInstanceNumber, nParameterNumber, (int)FormulaTypes.Value, 
                        out fMult, out fDiv, out fBase, out fOffset, out nFormulaNumber);

                    return 0;
                }
            }
            // Reached for a null route object or an unmatched type; the outputs keep their
            // defaults.
            return -1;
        }

        /// <summary>
        /// Get the parameter values when the drive is offline
        /// </summary>
        /// <param name="nParameterNumber">The parameter number to obtain the information for</param>
        /// <returns>Returns 0 if OK.</returns>
        public int GetFullParameterDescriptionOffline(int nParameterNumber, ParameterType type, out uint uMinValue, out uint uMaxValue, out uint uDefaultValue,
            out string strParameterName, out string strEngUnits, out ushort usMinParamInst, out ushort usMaxParamInst,
            out ushort usDefaultParamInst, out int nMultParamInst, out int nDivParamInst, out int nBaseParamInst, out int nOffParamInst,
            out int nFormulaNumber, out ushort usHelpInst, out uint uParameterValue, out int nMult, out int nDiv, out int nBase, out int nOffset)
        {
            // Defaults follow the online methods: multiplier, divisor and base 1, offset 0, and
            // every instance number and the formula number 0.
            uMinValue = 0;
            uMaxValue = 0;
            uDefaultValue = 0;
            strParameterName = "";
            strEngUnits = "";
            usMinParamInst = 0;
            usMaxParamInst = 0;
            usDefaultParamInst = 0;
            nMultParamInst = 0;
            nDivParamInst = 0;
            nBaseParamInst = 0;
            nOffParamInst = 0;
            nFormulaNumber = 0;
            usHelpInst = 0;
            uParameterValue = 0;
            nMult = 1;
            nDiv = 1;
            nBase = 1;
            nOffset = 0;

			// The value and attribute reads below ask for instance 1 of the parameter.
			int nInstance = 1;
            string strParameterValue = "";
            string strDefaultValue = "";
            string strMinString = "";
            string strMaxString = "";

            string strPrecisionSupport, strFPSupport;
            int nUnused1;
            uint uUnused;
            object strMultiplier, strDivisor, strBase, strOffset;

            // The help, min, max and default instance numbers are read first, each through the
            // typed Get32bitAttribute. That call also rejects parameters for which
            // IsValidParameter answers false.
            int nParameterAttributeType = (int)AttributeTypes.HelpInstance;
            int nNewValue = 0;

            // Retrieve numeric attributes
            int nResult;
            nResult = Get32bitAttribute(nParameterNumber, type, nParameterAttributeType,
                    	out nNewValue);
            // The first failure returns its code before any value is read, leaving the later
            // outputs at their defaults. Each instance number is narrowed to ushort, so an
            // attribute of 65536 or more wraps; 65537, for example, becomes 1.
            if (nResult != 0)
                return nResult;
            else
                usHelpInst = (ushort)nNewValue;

            nParameterAttributeType = (int)AttributeTypes.MinInstance;
            nResult = Get32bitAttribute(nParameterNumber, type, nParameterAttributeType,
                    	out nNewValue);
            if (nResult != 0)
                return nResult;
            else
                usMinParamInst = (ushort)nNewValue;

            nParameterAttributeType = (int)AttributeTypes.MaxInstance;
            nResult = Get32bitAttribute(nParameterNumber, type, nParameterAttributeType,
                    	out nNewValue);
            if (nResult != 0)
                return nResult;
            else
                usMaxParamInst = (ushort)nNewValue;

            nParameterAttributeType = (int)AttributeTypes.DefaultInstance;
            nResult = Get32bitAttribute(nParameterNumber, type, nParameterAttributeType,
                    	out nNewValue);
            if (nResult != 0)
                return nResult;
            else
                usDefaultParamInst = (ushort)nNewValue;

            // A 0 from the typed Get32bitAttribute above means the routed COM object was not null,
            // so the branches below rely on that.
            if (m_PortDeviceInfo.UseDiagnostic(type))
            {
                // obtain the current value of the parameter
                string tempstring;
                m_IRADrvDiagItemObj.GetItemDataFull_1(m_nSchemaInstanceNumber, nParameterNumber, nInstance,
                    out uParameterValue, out strParameterValue, out tempstring);
                // There is no link or formula - it just won't get values from those objects
                // since it is a local item (like a pseudo-parameter number)
                nMultParamInst = (int)Instances.NoInstance;
                nDivParamInst = (int)Instances.NoInstance;
                nBaseParamInst = (int)Instances.NoInstance;
                nOffParamInst = (int)Instances.NoInstance;
                // No formula - just use direct values since there are no equations
                nFormulaNumber = -1;
                float fMult, fDiv, fBase, fOffset;
                // The float formula factors are truncated to int by the casts below, so 2.5
                // becomes 2 and 0.5 becomes 0.
                m_IRADrvDiagItemObj.GetActiveFormulaData(m_nSchemaInstanceNumber, nParameterNumber, (int)FormulaTypes.Value,
                    out fMult, out fDiv, out fBase, out fOffset, out nUnused1);
                nMult = (int)fMult;
                nDiv = (int)fDiv;
                nBase = (int)fBase;
                nOffset = (int)fOffset;

                // From this call only name, units, default, min and max reach the caller; the
                // string, type and attribute outputs land in locals.
                m_IRADrvDiagItemObj.GetItemAttributesFull(m_nSchemaInstanceNumber, nParameterNumber, out strParameterName,
                    out strEngUnits, out uDefaultValue, out uMinValue, out uMaxValue,
                    out strMinString, out strMaxString, out strPrecisionSupport, out nUnused1, out uUnused);

                if (m_nSchemaInstanceNumber != m_nDisplaySchemaInstanceNumber)
                {
                    // get the units of measure at the display precision
                    uint tempuint, tempuint1, tempuint2, tempuint3;
                    m_IRADrvDiagItemObj.GetItemAttributesFull(m_nDisplaySchemaInstanceNumber,
                        nParameterNumber, out strParameterName, out strEngUnits, out tempuint, 
                        out tempuint1, out tempuint2, out strMinString, out strMaxString,
                        out strFPSupport, out nUnused1, out tempuint3);
                }
            }
            else if (m_PortDeviceInfo.UseVirtual(type))
            {
                // obtain the current value of the parameter
                string tempstring;
                // From this read only uParameterValue reaches the caller; the value text and the
                // min/max text stay local.
                m_IRADrvVirtParamObj.GetVirtualParameterDataFull_1(m_nSchemaInstanceNumber, nParameterNumber, nInstance,
                    out uParameterValue, out tempstring, out strParameterValue, out strMinString, out strMaxString);

                // obtain the formula links
                m_IRADrvVirtParamObj.VB_GetConversionFormula(m_nSchemaInstanceNumber, nParameterNumber, 
                    (int)FormulaTypes.Value, out strMultiplier, out strDivisor, out strBase, 
                    out strOffset, out nMultParamInst, out nDivParamInst, out nBaseParamInst,
                    out nOffParamInst, out nUnused1, out nFormulaNumber);
                // VB_GetConversionFormula returns the factors as object. Convert.ToInt32 gives 0
                // for null, and for a boxed double it rounds to nearest with ties to even, so 2.5
                // becomes 2 and 3.5 becomes 4. The diagnostic branch truncates instead.
                nMult = System.Convert.ToInt32(strMultiplier);
                // The four formula link instances and the formula number go from the same COM call
                // straight into the caller's outputs.
                nDiv = System.Convert.ToInt32(strDivisor);
                nBase = System.Convert.ToInt32(strBase);
                nOffset = System.Convert.ToInt32(strOffset);

                m_IRADrvVirtParamObj.GetVirtualParameterAttributesFull(m_nSchemaInstanceNumber, nParameterNumber, out strParameterName,
                    out strEngUnits, out uDefaultValue, out uMinValue, out uMaxValue,
                    out strMinString, out strMaxString, out strPrecisionSupport, out nUnused1, out uUnused);

                if (m_nSchemaInstanceNumber != m_nDisplaySchemaInstanceNumber)
                {
                    // get the units of measure at the display precision
                    uint tempuint, tempuint1, tempuint2, tempuint3;
                    // When the instances differ, only name and units are taken from the display
                    // instance; the numeric results are discarded into locals.
                    m_IRADrvVirtParamObj.GetVirtualParameterAttributesFull(m_nDisplaySchemaInstanceNumber, nParameterNumber, out strParameterName,
                        out strEngUnits, out tempuint, out tempuint1, 
                        out tempuint2, out strMinString, out strMaxString, out strPrecisionSupport, 
                        out nUnused1, out tempuint3);
                }
            }
            else if (m_PortDeviceInfo.UseReal(type))
            {
                 // obtain the current value of the parameter
                string tempstring;
                // The real route reads the value and conversion formula the same way as the
                // virtual route, through the real-parameter object.
                m_IRADrvParamObj.GetParameterDataFull_1(m_nSchemaInstanceNumber, nParameterNumber, nInstance,
                    out uParameterValue, out tempstring, out strParameterValue,
                    out strMinString, out strMaxString, out nUnused1);

                // obtain the formula links
                m_IRADrvParamObj.VB_GetConversionFormula(m_nSchemaInstanceNumber, nParameterNumber, 
                    (int)FormulaTypes.Value, out strMultiplier, out strDivisor, out strBase, out strOffset,
                    out nMultParamInst, out nDivParamInst, out nBaseParamInst, out nOffParamInst, out nUnused1, out nFormulaNumber);
                nMult = System.Convert.ToInt32(strMultiplier);
                nDiv = System.Convert.ToInt32(strDivisor);
                nBase = System.Convert.ToInt32(strBase);
                nOffset = System.Convert.ToInt32(strOffset);

                m_IRADrvParamObj.GetParameterAttributesFull(m_nSchemaInstanceNumber, nParameterNumber, out strParameterName,
                    out strEngUnits, out uDefaultValue, out uMinValue, out uMaxValue,
                    out strMinString, out strMaxString, out strPrecisionSupport, out nUnused1, out uUnused);

                if (m_nSchemaInstanceNumber != m_nDisplaySchemaInstanceNumber)
                {
                    // get the units of measure at the display precision
                    uint tempuint, tempuint1, tempuint2, tempuint3;
                    m_IRADrvParamObj.GetParameterAttributesFull(m_nDisplaySchemaInstanceNumber, nParameterNumber, out strParameterName,
                        out strEngUnits, out tempuint, out tempuint1, out tempuint2,
                        out strMinString, out strMaxString, out strPrecisionSupport, 
                        out nUnused1, out tempuint3);
                }
            }
            else
                return -1;
            
            // An unmatched type returns -1 only after the four instance numbers have already been
            // filled in.
            return 0;
        }

        /// <summary>
        /// Get the descriptor attributes.
        /// </summary>
        /// <param name="nParameterNumber">The parameter number</param>
        /// <param name="nDBMgrDataType">The data type (size) to use for the parameter - use enum definitions</param>
        /// <param name="bSignedType">True is signed</param>
        /// <param name="bHiddenValue">True is hidden</param>
        /// <param name="bLinkSinkType">True is link sink</param>
        /// <param name="NVSRecallableType">True is recallable</param>
        /// <param name="EnumTextType">True is enumerated type</param>
        /// <param name="WritableType">True is writable</param>
        /// <param name="WritableInRunType">True is writable while in run</param>
        /// <param name="IndexedType">True is indexed</param>
        /// <param name="DecimalDigits">Imperial Offset in decimal digits</param>
        /// <param name="OfflineEditType">True if Offline Edit</param>
        /// <param name="FormulaLinksType">True if Formula Links Supported</param>
        /// <param name="WritableEnumsType">True if Writable Enums</param>
        /// <param name="LinkSourceType">True if Link Source</param>
        /// <param name="EnhancedBitEnumType">True if enhanced bitenum type</param>
        /// <param name="EnhancedEnumType">True if enhanced enumerated type</param>
        /// <param name="ExtendedDescriptorType">True if supports the extended descriptor (used for New style Selectors)</param>
        /// <param name="AlwaysLoadType">True if Always load</param>
        /// <returns>0 if OK</returns>
        public int GetDescriptorAttributes(int nParameterNumber, ParameterType type, out int nDBMgrDataType, 
            out bool bSignedType, out bool bHiddenType, out bool bLinkSinkType,
            out bool NVSRecallableType, out bool EnumTextType, out bool WritableType,
            out bool WritableInRunType, out bool IndexedType, out int DecimalDigits, 
            out bool OfflineEditType, out bool FormulaLinksType, out bool WritableEnumsType, 
            out bool LinkSourceType, out bool EnhancedBitEnumType, out bool EnhancedEnumType,
            out bool ExtendedDescriptorType, out bool AlwaysLoadType)
        {
            // Defaults describe an unknown parameter: data type -1, hidden true and every
            // capability false. On an early error return the parameter therefore reads as hidden
            // with no capabilities.
            nDBMgrDataType = -1;
            bSignedType = false;
            bHiddenType = true;
            bLinkSinkType = false;
            NVSRecallableType = false;
            EnumTextType = false;
            WritableType = false;
            WritableInRunType = false;
            IndexedType = false;
            DecimalDigits = 0;
            OfflineEditType = false;
            FormulaLinksType = false;
            WritableEnumsType = false;
            LinkSourceType = false;
            EnhancedBitEnumType = false;
            EnhancedEnumType = false;
            ExtendedDescriptorType = false;
            AlwaysLoadType = false;
            // DecimalDigits is the PrecisionPoint attribute, read through Get32bitAttribute, so an
            // invalid parameter returns -1 before anything else is filled.
            int nAttributeType = (int)AttributeTypes.PrecisionPoint;
            int nParameterValue = 0;

            // Precision decimals
            int nResult = Get32bitAttribute(nParameterNumber, type, nAttributeType, out nParameterValue);
            if (nResult != 0)
                return nResult;
            else
                DecimalDigits = nParameterValue;

            // The data type comes from the typed GetDataType, so diagnostic items get a type
            // mapped from their old data type and flags.
            nResult = GetDataType(nParameterNumber, type, out nDBMgrDataType);
            if (nResult != 0)
                return nResult;
            
            string strSDK_name;
            string strSDK_units;
            string strSDK_min;
            string strSDK_max;
            uint uSDK_default;
            uint uSDK_min;
            uint uSDK_max;
            string strSDK_default;
            int eSDK_datatype;
            uint uSDK_attributes;

            // Only uSDK_attributes is used from this call. The earlier 0 from Get32bitAttribute on
            // the same route means the routed object is not null.
            if (m_PortDeviceInfo.UseDiagnostic(type))
            {
                m_IRADrvDiagItemObj.GetItemAttributesFull(m_nSchemaInstanceNumber, nParameterNumber, out strSDK_name,
                    out strSDK_units, out uSDK_default, out uSDK_min, out uSDK_max,
                    out strSDK_min, out strSDK_max, out strSDK_default, out eSDK_datatype, out uSDK_attributes);
            }
            else if (m_PortDeviceInfo.UseVirtual(type))
            {
                m_IRADrvVirtParamObj.GetVirtualParameterAttributesFull(m_nSchemaInstanceNumber, nParameterNumber, out strSDK_name,
                    out strSDK_units, out uSDK_default, out uSDK_min, out uSDK_max,
                    out strSDK_min, out strSDK_max, out strSDK_default, out eSDK_datatype, out uSDK_attributes);
            }
            else if (m_PortDeviceInfo.UseReal(type))
            {
                m_IRADrvParamObj.GetParameterAttributesFull(m_nSchemaInstanceNumber, nParameterNumber, out strSDK_name,
                    out strSDK_units, out uSDK_default, out uSDK_min, out uSDK_max,
                    out strSDK_min, out strSDK_max, out strSDK_default, out eSDK_datatype, out uSDK_attributes);
            }
            else
                return -1;

            // Bit 0x1 works the other way round: the parameter counts as signed when that bit is
            // clear.
            bSignedType = ((uSDK_attributes & 0x00000001u) == 0);

            // The remaining outputs are true when their bit is set in the attribute word. The
            // tests are independent, so any combination can be reported.
            bHiddenType = ((uSDK_attributes & 0x00000002u) != 0);

            bLinkSinkType = ((uSDK_attributes & 0x00020000u) != 0);

            NVSRecallableType = ((uSDK_attributes & 0x00008000u) != 0);

            EnumTextType = ((uSDK_attributes & 0x00000010u) != 0);

            WritableType = ((uSDK_attributes & 0x00000020u) != 0);

            WritableInRunType = ((uSDK_attributes & 0x00000040u) != 0);

            IndexedType = ((uSDK_attributes & 0x00000080u) != 0);

            OfflineEditType = ((uSDK_attributes & 0x00000200u) != 0);

            FormulaLinksType = ((uSDK_attributes & 0x00000800u) != 0);

            WritableEnumsType = ((uSDK_attributes & 0x00001000u) != 0);

            // LinkSourceType tests bit 0x4; it is independent of bLinkSinkType, which tests bit
            // 0x00020000.
            LinkSourceType = ((uSDK_attributes & 0x00000004u) != 0);

            EnhancedBitEnumType = ((uSDK_attributes & 0x00080000u) != 0);

            EnhancedEnumType = ((uSDK_attributes & 0x00100000u) != 0);

            ExtendedDescriptorType = ((uSDK_attributes & 0x00400000u) != 0);

            AlwaysLoadType = ((uSDK_attributes & 0x00800000u) != 0);

            return 0;
        }



        /// <summary>
        /// Get the parameter's extended descriptor attributes.
        /// </summary>
        /// <param name="nParameterNumber">The parameter number</param>
        /// <returns>0 if OK</returns>
        public int GetExtendedDescriptorAttributes(
            int nParameterNumber,
            ParameterType type,
            out bool IsDigitalIndirectSelector,
            out bool IncludeAnalogInputList,
            out bool IncludeDigitalInputList,
            out bool IncludeFeedbackList,
            out bool IncludeAnalogOutputList,
            out bool IncludeDigitalOutputList,
            out bool IncludeType05List,
            out bool IncludeType06List,
            out bool IncludeType07List,
            out bool IncludeType08List,
            out bool IncludeType09List,
            out bool IncludeType10List,
            out bool IncludeType11List,
            out bool IncludeType12List,
            out bool IncludeType13List,
            out bool IncludeType14List,
            out int FloatingPointMaxDecimals,
            out bool IsExtendedParameterReference,
            out bool UsesRatingTable,
            out bool IsWritableReferencedParameter,
            out bool HideDisableSelection,
            out bool DatalinkOut,
            out bool DatalinkIn,
            out bool NotWritableWhileIOActive,
            out bool CommandedParameter,
            out bool CurrentValueIsDefault,
            out bool bUseZeroText)
        {
            // All outputs start false, and FloatingPointMaxDecimals starts at 0, until the
            // FPDecimalPoint read succeeds; a failure there returns its code with everything else
            // at the defaults.
            IsDigitalIndirectSelector =false;
            IncludeAnalogInputList =false;
            IncludeDigitalInputList =false;
            IncludeFeedbackList =false;
            IncludeAnalogOutputList =false;
            IncludeDigitalOutputList =false;
            IncludeType05List =false;
            IncludeType06List =false;
            IncludeType07List =false;
            IncludeType08List =false;
            IncludeType09List =false;
            IncludeType10List =false;
            IncludeType11List =false;
            IncludeType12List =false;
            IncludeType13List =false;
            IncludeType14List =false;
            FloatingPointMaxDecimals =0;
            IsExtendedParameterReference =false;
            UsesRatingTable =false;
            IsWritableReferencedParameter =false;
            HideDisableSelection =false;
            DatalinkOut =false;
            DatalinkIn =false;
            NotWritableWhileIOActive =false;
            CommandedParameter =false;
            CurrentValueIsDefault=false;
            bUseZeroText = false;
            // FloatingPointMaxDecimals is the FPDecimalPoint attribute, the same value the string
            // methods use to build their optional-digit pattern.
            int nAttributeType = (int)AttributeTypes.FPDecimalPoint;
            int nParameterValue = 0;

            // Precision decimals
            int nResult = Get32bitAttribute(nParameterNumber, type, nAttributeType, out nParameterValue);
            if (nResult != 0)
                return nResult;
            else
                FloatingPointMaxDecimals = nParameterValue;

            uint uSDKExtAttributes = 0;

            // The earlier 0 from Get32bitAttribute on the same route means the routed object is
            // not null here.
            if (m_PortDeviceInfo.UseDiagnostic(type))
                m_IRADrvDiagItemObj.GetItemExtendedAttributeFlags(m_nSchemaInstanceNumber, nParameterNumber, out uSDKExtAttributes);
            else if (m_PortDeviceInfo.UseVirtual(type))
                m_IRADrvVirtParamObj.GetVirtualParameterExtendedAttributeFlags(m_nSchemaInstanceNumber, nParameterNumber, out uSDKExtAttributes);
            else if (m_PortDeviceInfo.UseReal(type))
                m_IRADrvParamObj.GetParameterExtendedAttributeFlags(m_nSchemaInstanceNumber, nParameterNumber, out uSDKExtAttributes);
            else
                return -1;

            // Each output is true when its ExtAttributesFlags bit is set in the extended flag
            // word; flagType is reused as scratch for every test.
            ExtAttributesFlags flagType = ExtAttributesFlags.IsDigitalIndirectOrReferenceParameter;
            IsDigitalIndirectSelector = ((uSDKExtAttributes & (uint)flagType) != 0);

            flagType = ExtAttributesFlags.UsesAnalogInputIndirectList;
            IncludeAnalogInputList = ((uSDKExtAttributes & (uint)flagType) != 0);

            flagType = ExtAttributesFlags.UsesDigitalInputIndirectList;
            IncludeDigitalInputList = ((uSDKExtAttributes & (uint)flagType) != 0);

            flagType = ExtAttributesFlags.UsesFeedbackIndirectList;
            IncludeFeedbackList = ((uSDKExtAttributes & (uint)flagType) != 0);

            flagType = ExtAttributesFlags.UsesAnalogOutputIndirectList;
            IncludeAnalogOutputList = ((uSDKExtAttributes & (uint)flagType) != 0);

            flagType = ExtAttributesFlags.UsesDigitalOutputIndirectList;
            IncludeDigitalOutputList = ((uSDKExtAttributes & (uint)flagType) != 0);

            flagType = ExtAttributesFlags.UsesType5IndirectList;
            IncludeType05List = ((uSDKExtAttributes & (uint)flagType) != 0);

            flagType = ExtAttributesFlags.UsesType6IndirectList;
            IncludeType06List = ((uSDKExtAttributes & (uint)flagType) != 0);

            flagType = ExtAttributesFlags.UsesType7IndirectList;
            IncludeType07List = ((uSDKExtAttributes & (uint)flagType) != 0);

            flagType = ExtAttributesFlags.UsesType8IndirectList;
            IncludeType08List = ((uSDKExtAttributes & (uint)flagType) != 0);

            flagType = ExtAttributesFlags.UsesType9IndirectList;
            IncludeType09List = ((uSDKExtAttributes & (uint)flagType) != 0);

            flagType = ExtAttributesFlags.UsesType10IndirectList;
            IncludeType10List = ((uSDKExtAttributes & (uint)flagType) != 0);

            flagType = ExtAttributesFlags.UsesType11IndirectList;
            IncludeType11List = ((uSDKExtAttributes & (uint)flagType) != 0);

            flagType = ExtAttributesFlags.UsesType12IndirectList;
            IncludeType12List = ((uSDKExtAttributes & (uint)flagType) != 0);

            flagType = ExtAttributesFlags.UsesType13IndirectList;
            IncludeType13List = ((uSDKExtAttributes & (uint)flagType) != 0);

            flagType = ExtAttributesFlags.UsesType14IndirectList;
            IncludeType14List = ((uSDKExtAttributes & (uint)flagType) != 0);

            flagType = ExtAttributesFlags.IsExtendedParameterReference;
            IsExtendedParameterReference = ((uSDKExtAttributes & (uint)flagType) != 0);

            flagType = ExtAttributesFlags.UsesRatingTable;
            UsesRatingTable = ((uSDKExtAttributes & (uint)flagType) != 0);

            flagType = ExtAttributesFlags.WritableReferencedParameter;
            IsWritableReferencedParameter = ((uSDKExtAttributes & (uint)flagType) != 0);

            flagType = ExtAttributesFlags.HideDisableSelection;
            HideDisableSelection = ((uSDKExtAttributes & (uint)flagType) != 0);

            flagType = ExtAttributesFlags.DatalinkOut;
            DatalinkOut = ((uSDKExtAttributes & (uint)flagType) != 0);
            
            flagType = ExtAttributesFlags.DatalinkIn;
            DatalinkIn = ((uSDKExtAttributes & (uint)flagType) != 0);

            flagType = ExtAttributesFlags.NotWritableWhileIOActive;
            NotWritableWhileIOActive = ((uSDKExtAttributes & (uint)flagType) != 0);

            flagType = ExtAttributesFlags.CommandedParameter;
            CommandedParameter = ((uSDKExtAttributes & (uint)flagType) != 0);

            flagType = ExtAttributesFlags.CurrentValueIsDefault;
            CurrentValueIsDefault = ((uSDKExtAttributes & (uint)flagType) != 0);

            flagType = ExtAttributesFlags.UseZeroText;
            bUseZeroText = ((uSDKExtAttributes & (uint)flagType) != 0);

            return 0;
        }



        /// <summary>
        /// Convert the value to the engineering format used by the drive.
        /// </summary>
        /// <param name="nParameterNumber">The parameter number to convert</param>
        /// <param name="nParameterValue">The value to convert to engineering format</param>
        /// <param name="strParameterEngineerValue">Returns the engineered value</param>
        /// <returns>0 if OK</returns>
        public int ConvertParameterInternalValueToEngineer(int nParameterNumber, int nParameterValue, out string strParameterEngineerValue)
        {
            // Converts a raw int value to display text. The value is reinterpreted as uint,
            // converted by the display instance, then reformatted with the internal instance's
            // data type and precision.
            strParameterEngineerValue = "";
			uint nParameterInternalValue = 0;
            try
            {
                // Without arithmetic overflow checking the cast does not throw: -1 becomes
                // 4294967295, and the catch takes effect only when checking is on.
                nParameterInternalValue = (uint)nParameterValue;
            }
            catch (System.OverflowException)
            {
                Console.WriteLine("Overflow in int to unsigned int conversion.");
                // Returns 1 for the overflow case, distinct from -1 for a null object.
                return 1;
            }

            if (m_IRADrvParamObj != null)
            {
                nParameterValue = 0;
                // Conversion uses the display instance, so the units follow the display settings
                // even when the internal and display instances differ.
                m_IRADrvParamObj.ConvertInternalToEngineering(m_nDisplaySchemaInstanceNumber, nParameterNumber, nParameterInternalValue, out strParameterEngineerValue);

                int nLocalDrvDataType;
                m_IRADrvParamObj.GetSDKDataType(m_nSchemaInstanceNumber, nParameterNumber, out nLocalDrvDataType);

                int nPrecisionPoint;
                m_IRADrvParamObj.GetParameterAttribute(m_nSchemaInstanceNumber, nParameterNumber, (int)AttributeTypes.PrecisionPoint, out nPrecisionPoint);

                int localFP_precision = 0;
                // The SkipVirtual rule matches GetParameterStringValue: FP precision 0 makes
                // REAL_32 values print through double ToString.
                if (m_PortDeviceInfo.SkipVirtual)
                    localFP_precision = 0;
                else
                    m_IRADrvParamObj.GetParameterAttribute(m_nSchemaInstanceNumber, nParameterNumber, (int)AttributeTypes.FPDecimalPoint, out localFP_precision);
                strParameterEngineerValue = ConvertInvariantToCulture(nLocalDrvDataType, strParameterEngineerValue, nPrecisionPoint, localFP_precision);

                return 0;
            }

            return -1;
        }

        /// <summary>
        /// Convert the value to the engineering format used by the drive.
        /// </summary>
        /// <param name="nParameterNumber">The parameter number to convert</param>
        /// <param name="nParameterValue">The value to convert to engineering format</param>
        /// <param name="strParameterEngineerValue">Returns the engineered value</param>
        /// <returns>0 if OK</returns>
        public int ConvertParameterInternalValueToEngineer(int nParameterNumber, ParameterType type, int nParameterValue, out string strParameterEngineerValue)
        {
            // In this overload the uint cast has no catch, and the culture step is the typed
            // ConvertInvariantToCulture on the routed object.
            strParameterEngineerValue = "";
            uint nParameterInternalValue = 0;
            nParameterInternalValue = (uint)nParameterValue;

            if (m_PortDeviceInfo.UseDiagnostic(type))
            {
                if (m_IRADrvDiagItemObj != null)
                {
                    nParameterValue = 0;
                    m_IRADrvDiagItemObj.ConvertInternalToEngineering(m_nDisplaySchemaInstanceNumber, nParameterNumber, nParameterInternalValue, out strParameterEngineerValue);
                    strParameterEngineerValue = ConvertInvariantToCulture(nParameterNumber, type, strParameterEngineerValue);
                    return 0;
                }
            }
            else if (m_PortDeviceInfo.UseVirtual(type))
            {
                if (m_IRADrvVirtParamObj != null)
                {
                    nParameterValue = 0;
                    m_IRADrvVirtParamObj.ConvertInternalToEngineering(m_nDisplaySchemaInstanceNumber, nParameterNumber, nParameterInternalValue, out strParameterEngineerValue);
                    strParameterEngineerValue = ConvertInvariantToCulture(nParameterNumber, type, strParameterEngineerValue);
                    return 0;
                }
            }
            else if (m_PortDeviceInfo.UseReal(type))
            {
                if (m_IRADrvParamObj != null)
                {
                    nParameterValue = 0;
                    m_IRADrvParamObj.ConvertInternalToEngineering(m_nDisplaySchemaInstanceNumber, nParameterNumber, nParameterInternalValue, out strParameterEngineerValue);
                    strParameterEngineerValue = ConvertInvariantToCulture(nParameterNumber, type, strParameterEngineerValue);
                    return 0;
                }
            }

            return -1;
        }

		public int ConvertIndirectOrReferenceInternalToText(int nParameterNumber, ParameterType type, int nParameterValue, out string strParameterEngineerValue)
        {
            // Turns a raw selector value into text on the display instance. Diagnostic items have
            // no such text, so that route returns -1 with an empty string whether or not the
            // object exists; a null object ends at the final -1.
            strParameterEngineerValue = "";
            uint nParameterInternalValue = 0;
            nParameterInternalValue = (uint)nParameterValue;

            if (m_PortDeviceInfo.UseDiagnostic(type))
            {
                if (m_IRADrvDiagItemObj != null)
                {
                    strParameterEngineerValue = "";
					return -1;
                }
            }
            else if (m_PortDeviceInfo.UseVirtual(type))
            {
                if (m_IRADrvVirtParamObj != null)
                {
					nParameterValue = 0;
                    // No culture conversion is applied to this text, unlike the engineering-value
                    // methods.
                    m_IRADrvVirtParamObj.ConvertIndirectOrReferenceInternalToText (m_nDisplaySchemaInstanceNumber, nParameterNumber, nParameterInternalValue, out strParameterEngineerValue);
                    return 0;
                }
            }
            else if (m_PortDeviceInfo.UseReal(type))
            {
                if (m_IRADrvParamObj != null)
                {
					nParameterValue = 0;
					m_IRADrvParamObj.ConvertIndirectOrReferenceInternalToText (m_nDisplaySchemaInstanceNumber, nParameterNumber, nParameterInternalValue, out strParameterEngineerValue);
                    return 0;
                }
            }

            return -1;
		}

        /// <summary>
        /// Convert the value to the internal format used by the drive.
        /// </summary>
        /// <param name="nParameterNumber">The parameter number to convert</param>
        /// <param name="strParameterEngineerValue">The value to convert to engineering format</param>
        /// <param name="nParameterValue">Returns the value in internal format</param>
        /// <returns>0 if OK</returns>
        public int ConvertParameterEngineerValueStringToInternal(int nParameterNumber, string strParameterEngineerValue, out int nParameterValue)
        {
			// Does the reverse of ConvertParameterInternalValueToEngineer. Current-culture numeric
			// text is normalised to invariant, converted to a raw uint by the display instance,
			// then narrowed to int according to the parameter's signedness.
			nParameterValue = 0;
			uint nParameterInternalValue = 0;

            if (m_IRADrvParamObj != null)
            {
                int nDataType;
                m_IRADrvParamObj.GetSDKDataType(m_nSchemaInstanceNumber, nParameterNumber, out nDataType);
                switch (nDataType)
                {
                    case (int)SDKDataTypes._SDK_DATATYPE_INT_8:
                    case (int)SDKDataTypes._SDK_DATATYPE_UINT_8:
                    case (int)SDKDataTypes._SDK_DATATYPE_INT_16:
                    case (int)SDKDataTypes._SDK_DATATYPE_UINT_16:
                    case (int)SDKDataTypes._SDK_DATATYPE_INT_32:
                    case (int)SDKDataTypes._SDK_DATATYPE_UINT_32:
                    case (int)SDKDataTypes._SDK_DATATYPE_REAL_32:
                        double dblDateTypeValue = 0;
                        // This is the same normalisation as SetParameterStringValue; text that
                        // does not parse goes to COM unchanged.
                        if (double.TryParse(strParameterEngineerValue, System.Globalization.NumberStyles.Any, 
                            System.Globalization.NumberFormatInfo.CurrentInfo, 
                            out dblDateTypeValue))
                        {
                            strParameterEngineerValue = dblDateTypeValue.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                        }
                        break;
                }

                nParameterValue = 0;
                m_IRADrvParamObj.ConvertEngineeringToInternal(m_nDisplaySchemaInstanceNumber, nParameterNumber, strParameterEngineerValue, out nParameterInternalValue);

                // now deal with overflow issues if the value will be written to a real drive
                try
                {
                    int nIndex = 0;
                    int sdk_attribute = (int)AttributeTypes.DataType;
                    m_IRADrvParamObj.GetParameterAttributeFlag(m_nSchemaInstanceNumber, nParameterNumber, sdk_attribute, out nIndex);
                    // For a signed parameter the uint bits are reinterpreted, so 4294967295 gives
                    // -1 without an exception when overflow checking is off. For an unsigned one,
                    // Convert.ToInt32 throws above int.MaxValue; 3000000000, for example, returns
                    // 1 with nParameterValue left at 0.
                    if (nIndex == (int)DataTypeTypes.Signed)
                        nParameterValue = Convert.ToInt32((int)nParameterInternalValue);
                    else
                        nParameterValue = Convert.ToInt32(nParameterInternalValue);
                }
                catch (System.OverflowException)
                {
                    Console.WriteLine("Overflow in uint to int conversion.");
                    return 1;
                }

                return 0;
            }

            return -1;
        }

        /// <summary>
        /// Convert the value to the internal format used by the drive.
        /// </summary>
        /// <param name="nParameterNumber">The parameter number to convert</param>
        /// <param name="strParameterEngineerValue">The value to convert to engineering format</param>
        /// <param name="nParameterValue">Returns the value in internal format</param>
        /// <returns>0 if OK</returns>
        public int ConvertParameterEngineerValueStringToInternal(int nParameterNumber, ParameterType type, string strParameterEngineerValue, out int nParameterValue)
        {
            // In this overload the diagnostic route takes its data type from GetDataType and its
            // signedness from GetItemAttributeFlag; the other routes ask their own objects.
            nParameterValue = 0;
            uint nParameterInternalValue = 0;

            if (m_PortDeviceInfo.UseDiagnostic(type))
            {
                if (m_IRADrvDiagItemObj != null)
                {
                    int nDataType;
                    GetDataType(nParameterNumber, type, out nDataType);
                    switch (nDataType)
                    {
                        case (int)SDKDataTypes._SDK_DATATYPE_INT_8:
                        case (int)SDKDataTypes._SDK_DATATYPE_UINT_8:
                        case (int)SDKDataTypes._SDK_DATATYPE_INT_16:
                        case (int)SDKDataTypes._SDK_DATATYPE_UINT_16:
                        case (int)SDKDataTypes._SDK_DATATYPE_INT_32:
                        case (int)SDKDataTypes._SDK_DATATYPE_UINT_32:
                        case (int)SDKDataTypes._SDK_DATATYPE_REAL_32:
                            double dblDateTypeValue = 0;
                            if (double.TryParse(strParameterEngineerValue, System.Globalization.NumberStyles.Any, 
                                System.Globalization.NumberFormatInfo.CurrentInfo, 
                                out dblDateTypeValue))
                            {
                                strParameterEngineerValue = dblDateTypeValue.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                            }
                            break;
                    }

                    nParameterValue = 0;
                    m_IRADrvDiagItemObj.ConvertEngineeringToInternal(m_nDisplaySchemaInstanceNumber, nParameterNumber, strParameterEngineerValue, out nParameterInternalValue);
                    
                    // now deal with overflow issues if the value will be written to a real drive
                    try
                    {
                        int nIndex = 0;
                        int sdk_attribute = (int)AttributeTypes.DataType;
                        m_IRADrvDiagItemObj.GetItemAttributeFlag(m_nSchemaInstanceNumber, nParameterNumber, sdk_attribute, out nIndex);
                        // Signedness decides the narrowing as in the untyped overload: a signed
                        // item is reinterpreted, and an unsigned one above int.MaxValue returns 1.
                        if (nIndex == (int)DataTypeTypes.Signed)
                            nParameterValue = Convert.ToInt32((int)nParameterInternalValue);
                        else
                            nParameterValue = Convert.ToInt32(nParameterInternalValue);

                    }
                    catch (System.OverflowException)
                    {
                        Console.WriteLine("Overflow in uint to int conversion.");
                        return 1;
                    }
                    
                    return 0;
                }
            }
            else if (m_PortDeviceInfo.UseVirtual(type))
            {
                if (m_IRADrvVirtParamObj != null)
                {
                    int nDataType;
                    m_IRADrvVirtParamObj.GetSDKDataType(m_nSchemaInstanceNumber, nParameterNumber, out nDataType);
                    switch (nDataType)
                    {
                        case (int)SDKDataTypes._SDK_DATATYPE_INT_8:
                        case (int)SDKDataTypes._SDK_DATATYPE_UINT_8:
                        case (int)SDKDataTypes._SDK_DATATYPE_INT_16:
                        case (int)SDKDataTypes._SDK_DATATYPE_UINT_16:
                        case (int)SDKDataTypes._SDK_DATATYPE_INT_32:
                        case (int)SDKDataTypes._SDK_DATATYPE_UINT_32:
                        case (int)SDKDataTypes._SDK_DATATYPE_REAL_32:
                            double dblDateTypeValue = 0;
                            if (double.TryParse(strParameterEngineerValue, System.Globalization.NumberStyles.Any, 
                                System.Globalization.NumberFormatInfo.CurrentInfo,
                                out dblDateTypeValue))
                            {
                                strParameterEngineerValue = dblDateTypeValue.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                            }
                            break;
                    }

                    nParameterValue = 0;
                    m_IRADrvVirtParamObj.ConvertEngineeringToInternal(m_nDisplaySchemaInstanceNumber, nParameterNumber, strParameterEngineerValue, out nParameterInternalValue);
                    
                    // now deal with overflow issues if the value will be written to a real drive
                    try
                    {
                        int nIndex = 0;
                        int sdk_attribute = (int)AttributeTypes.DataType;
                        m_IRADrvVirtParamObj.GetVirtualParameterAttributeFlag(m_nSchemaInstanceNumber, nParameterNumber, sdk_attribute, out nIndex);
                        if (nIndex == (int)DataTypeTypes.Signed)
                            nParameterValue = Convert.ToInt32((int)nParameterInternalValue);
                        else
                            nParameterValue = Convert.ToInt32(nParameterInternalValue);

                    }
                    catch (System.OverflowException)
                    {
                        Console.WriteLine("Overflow in uint to int conversion.");
                        return 1;
                    }
					
                    return 0;
                }
            }
            else if (m_PortDeviceInfo.UseReal(type))
            {
                if (m_IRADrvParamObj != null)
                {
                    int nDataType;
                    m_IRADrvParamObj.GetSDKDataType(m_nSchemaInstanceNumber, nParameterNumber, out nDataType);
                    switch (nDataType)
                    {
                        case (int)SDKDataTypes._SDK_DATATYPE_INT_8:
                        case (int)SDKDataTypes._SDK_DATATYPE_UINT_8:
                        case (int)SDKDataTypes._SDK_DATATYPE_INT_16:
                        case (int)SDKDataTypes._SDK_DATATYPE_UINT_16:
                        case (int)SDKDataTypes._SDK_DATATYPE_INT_32:
                        case (int)SDKDataTypes._SDK_DATATYPE_UINT_32:
                        case (int)SDKDataTypes._SDK_DATATYPE_REAL_32:
                            double dblDateTypeValue = 0;
                            if (double.TryParse(strParameterEngineerValue, System.Globalization.NumberStyles.Any, 
                                System.Globalization.NumberFormatInfo.CurrentInfo,
                                out dblDateTypeValue))
                            {
                                strParameterEngineerValue = dblDateTypeValue.ToString(System.Globalization.NumberFormatInfo.InvariantInfo);
                            }
                            break;
                    }

                    nParameterValue = 0;
                    m_IRADrvParamObj.ConvertEngineeringToInternal(m_nDisplaySchemaInstanceNumber, nParameterNumber, strParameterEngineerValue, out nParameterInternalValue);

                    // now deal with overflow issues if the value will be written to a real drive
                    try
                    {                             
                        int nIndex = 0;
                        int sdk_attribute = (int)AttributeTypes.DataType;
                        m_IRADrvParamObj.GetParameterAttributeFlag(m_nSchemaInstanceNumber, nParameterNumber, sdk_attribute, out nIndex);
                        if (nIndex == (int)DataTypeTypes.Signed)
                            nParameterValue = Convert.ToInt32((int)nParameterInternalValue);
                        else
                            nParameterValue = Convert.ToInt32(nParameterInternalValue);

                    }
                    catch (System.OverflowException)
                    {
                        Console.WriteLine("Overflow in uint to int conversion.");
                        return 1;
                    }
					
					return 0;
                }
            }

            // Reached for a null route object or an unmatched type, with nParameterValue 0.
            return -1;
        }
        /// <summary>
        /// Retrieve the last error text string if available
        /// </summary>
        /// <param name="strErrorText">Returns the last error text</param>
        /// <returns>0 if OK</returns>
        public int GetLastErrorText(out string strErrorText)
        {
            // Reads the schema manager's generic text data for the internal instance as the error
            // text; the attribute and data-type outputs are discarded. A null schema manager
            // returns -1, which happens after Dispose or a failed Initialize.
            strErrorText = "";
            if (m_IRADrvSchemaManObj == null)
                return -1;

            int nMethodAttributes;
            int nGenericDataType;
            int nMethodData = (int)MethodTypes.TextOrSpecialData;  

            m_IRADrvSchemaManObj.GetGenericData(m_nSchemaInstanceNumber, nMethodData, out strErrorText, out nMethodAttributes, out nGenericDataType);

            return 0;
        }

        /// <summary>
        /// Is the parameter number valid?
        /// </summary>
        /// <param name="nParameterNumber">The parameter number to check</param>
        /// <returns>True if it is a valid parameter number, otherwises it is an invalid parameter number</returns>
        public bool IsValidParameter(int nParameterNumber)
        {
            // Validity is read from the HiddenParameter attribute flag, and any nonzero value
            // counts as valid. nValidParameter starts at -1, so a null object also yields true.
            int nValidParameter = -1;
            if (m_IRADrvParamObj != null)
            {
                try
                {
                    m_IRADrvParamObj.GetParameterAttributeFlag(m_nSchemaInstanceNumber, nParameterNumber, (int)AttributeTypes.HiddenParameter, out nValidParameter);
                }
                catch (Exception e)
                {
                    Console.WriteLine("Unexpected COM exception: " + e.Message);
                    // A COM exception is logged and also answered with true, so callers such as
                    // Get32bitAttribute go on to their own query, which reports the failure.
                    return true;
                }
            }
            if (nValidParameter != 0)
                return true;
            else
                return false;
        }

		/// <summary>
		/// Unlike the untyped overload, a null object on the matched route returns false. An
		/// unmatched type leaves -1 and returns true, and a COM exception still returns true.
		/// </summary>
		public bool IsValidParameter(int nParameterNumber, ParameterType type)
        {
            int nValidParameter = -1;
            if (m_PortDeviceInfo.UseDiagnostic(type))
            {
                if (m_IRADrvDiagItemObj != null)
                {
                    try
                    {
                        m_IRADrvDiagItemObj.GetItemAttributeFlag(m_nSchemaInstanceNumber, nParameterNumber, (int)AttributeTypes.HiddenParameter, out nValidParameter);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Unexpected COM exception: " + e.Message);
                        return true;
                    }
                }
                else
                    return false;
            }
            else if (m_PortDeviceInfo.UseVirtual(type))
            {
                if (m_IRADrvVirtParamObj != null)
                {
                    try
                    {
                        m_IRADrvVirtParamObj.GetVirtualParameterAttributeFlag(m_nSchemaInstanceNumber, nParameterNumber, (int)AttributeTypes.HiddenParameter, out nValidParameter);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Unexpected COM exception: " + e.Message);
                        return true;
                    }
                }
                else
                    return false;
            }
            else if (m_PortDeviceInfo.UseReal(type))
            {
                if (m_IRADrvParamObj != null)
                {
                    try
                    {
                        m_IRADrvParamObj.GetParameterAttributeFlag(m_nSchemaInstanceNumber, nParameterNumber, (int)AttributeTypes.HiddenParameter, out nValidParameter);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Unexpected COM exception: " + e.Message);
                        return true;
                    }
                }
                else
                    return false;
            }
            if (nValidParameter != 0)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Get an attribute value from an attribute flag type
        /// </summary>
        /// <param name="nParameterNumber">The parameter number</param>
        /// <param name="nAttributeType">The attribute type to check (enum)</param>
        /// <param name="nAttributeValue">The attribute value returned</param>
        /// <returns>0 if OK, -1 if error</returns>
        public int GetAttributeFlagValue(int nParameterNumber, int nAttributeType, out int nAttributeValue)
        {
            // IsValidParameter is checked first, so a parameter whose HiddenParameter flag reads 0
            // returns -1 without the requested attribute being queried. A COM error on the read
            // becomes -1 after a console message.
            nAttributeValue = -1;
            
            if (!IsValidParameter(nParameterNumber))
                return -1;
                
            if (m_IRADrvParamObj != null)
            {
                int nRet;
                try
                {
                    m_IRADrvParamObj.GetParameterAttributeFlag(m_nSchemaInstanceNumber, nParameterNumber, nAttributeType, out nAttributeValue);
                    nRet = 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine("Unexpected COM exception: " + e.Message);
					nRet = -1;
                }
				return nRet;
            }

            return -1;
        }

		public int GetAttributeFlagValue(int nParameterNumber, ParameterType type, int nAttributeType, out int nAttributeValue)
        {
            nAttributeValue = -1;
            
            // The routed validity check runs first; a 0 from it returns -1 with nAttributeValue
            // still -1.
            if (!IsValidParameter(nParameterNumber, type))
                return -1;

            if (m_PortDeviceInfo.UseDiagnostic(type))
            {
                if (m_IRADrvDiagItemObj != null)
                {
                    try
                    {
                        m_IRADrvDiagItemObj.GetItemAttributeFlag(m_nSchemaInstanceNumber, nParameterNumber, nAttributeType, out nAttributeValue);
                        return 0;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Unexpected COM exception: " + e.Message);
                        return -1;
                    }
                }
            }
            else if (m_PortDeviceInfo.UseVirtual(type))
            {
                if (m_IRADrvVirtParamObj != null)
                {
                    try
                    {
                        m_IRADrvVirtParamObj.GetVirtualParameterAttributeFlag(m_nSchemaInstanceNumber, nParameterNumber, nAttributeType, out nAttributeValue);
                        return 0;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Unexpected COM exception: " + e.Message);
                        return -1;
                    }
                }
            }
            else if (m_PortDeviceInfo.UseReal(type))
            {
                if (m_IRADrvParamObj != null)
                {
                    try
                    {
                        m_IRADrvParamObj.GetParameterAttributeFlag(m_nSchemaInstanceNumber, nParameterNumber, nAttributeType, out nAttributeValue);
                        return 0;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Unexpected COM exception: " + e.Message);
                        return -1;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Get a 32 bit attribute
        /// </summary>
        /// <param name="nParameterNumber">The parameter number</param>
        /// <param name="nAttributeType">The attribute type to check (enum)</param>
        /// <param name="nAttributeValue">The attribute value returned</param>
        /// <returns>0 if OK, -1 if error</returns>
        public int Get32bitAttribute(int nParameterNumber, int nAttributeType, out int nAttributeValue)
        {
            // Reads a 32-bit attribute from the real-parameter object after the validity check. A
            // COM exception becomes -1 with the value left at -1.
            nAttributeValue = -1;

            if (!IsValidParameter(nParameterNumber))
                return -1;

            if (m_IRADrvParamObj != null)
            {
                int nRet;
                try
                {
                    m_IRADrvParamObj.GetParameterAttribute(m_nSchemaInstanceNumber, nParameterNumber, nAttributeType, out nAttributeValue);
                    nRet = 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine("Unexpected COM exception: " + e.Message);
                    nRet = -1;
                }
                return nRet;
            }

            return -1;
        }

        /// <summary>
        /// The routed form used by GetFullParameterDescriptionOffline, GetDescriptorAttributes and
        /// GetExtendedDescriptorAttributes. A 0 result guarantees that the routed object exists,
        /// because each branch that returns 0 first checks its object for null.
        /// </summary>
        public int Get32bitAttribute(int nParameterNumber, ParameterType type, int nAttributeType, out int nAttributeValue)
        {
            nAttributeValue = -1;

            if (!IsValidParameter(nParameterNumber, type))
                return -1;

            if (m_PortDeviceInfo.UseDiagnostic(type))
            {
                if (m_IRADrvDiagItemObj != null)
                {
                    try
                    {
                        m_IRADrvDiagItemObj.GetItemAttribute(m_nSchemaInstanceNumber, nParameterNumber, nAttributeType, out nAttributeValue);
                        return 0;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Unexpected COM exception: " + e.Message);
                        return -1;
                    }
                }
            }
            else if (m_PortDeviceInfo.UseVirtual(type))
            {
                if (m_IRADrvVirtParamObj != null)
                {
                    try
                    {
                        m_IRADrvVirtParamObj.GetVirtualParameterAttribute(m_nSchemaInstanceNumber, nParameterNumber, nAttributeType, out nAttributeValue);
                        return 0;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Unexpected COM exception: " + e.Message);
                        return -1;
                    }
                }
            }
            else if (m_PortDeviceInfo.UseReal(type))
            {
                if (m_IRADrvParamObj != null)
                {
                    try
                    {
                        m_IRADrvParamObj.GetParameterAttribute(m_nSchemaInstanceNumber, nParameterNumber, nAttributeType, out nAttributeValue);
                        return 0;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Unexpected COM exception: " + e.Message);
                        return -1;
                    }
                }
            }

            return -1;
        }

        /// <summary>
        /// Retrieve the SDK definition of a parameter's data type.
        /// </summary>
        /// <param name="nParameterNumber">The parameter number to check</param>
        /// <param name="nDBMgrDataType">The data type see AllGlobals.ParameterDataTypeValues</param>
        /// <returns>0 if OK, -1 if error</returns>
        public int GetDataType(int nParameterNumber, out int nDBMgrDataType)
        {
            // Returns the SDK data type from the real-parameter object. A COM exception gives -1
            // and leaves the type at -1.
            nDBMgrDataType = -1;
            if (m_IRADrvParamObj != null)
            {
                int nRet;
                try
                {
                    m_IRADrvParamObj.GetSDKDataType(m_nSchemaInstanceNumber, nParameterNumber, out nDBMgrDataType);
                    nRet = 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine("Unexpected COM exception: " + e.Message);
                    nRet = -1;
                }

                return nRet;
            }

            return -1;
        }

        /// <summary>
        /// The virtual and real routes report the SDK type directly. The diagnostic route builds it
        /// from the item's old data type plus an enum flag and a signedness flag.
        /// </summary>
        public int GetDataType(int nParameterNumber, ParameterType type, out int nDBMgrDataType)
        {
            nDBMgrDataType = -1;
            if (m_PortDeviceInfo.UseDiagnostic(type))
            {
                if (m_IRADrvDiagItemObj != null)
                {
                    try
                    {
                        int nOldDataType = -1;
                        // _DATA_TYPE gives the old type code. The flag at _ATTRIBUTE_OFFSET is
                        // read into bEnumType, and the DataType flag into bUnsigned.
                        m_IRADrvDiagItemObj.GetItemAttribute(m_nSchemaInstanceNumber, nParameterNumber, (int)AttributeTypes._DATA_TYPE, out nOldDataType);
                        int nFlag = 0;
                        m_IRADrvDiagItemObj.GetItemAttributeFlag(m_nSchemaInstanceNumber, nParameterNumber, (int)AttributeTypes._ATTRIBUTE_OFFSET, out nFlag);
                        bool bEnumType = nFlag != 0;
                        m_IRADrvDiagItemObj.GetItemAttributeFlag(m_nSchemaInstanceNumber, nParameterNumber, (int)AttributeTypes.DataType, out nFlag);
                        bool bUnsigned = nFlag != 0;
                        // The enum flag takes precedence over signedness, so an enum WORD maps to
                        // UINT_16_ENUM. Example: old type WORD with enum flag 0 and DataType flag
                        // nonzero gives UINT_16, value 11; with the DataType flag 0 it gives
                        // INT_16, value 10.
                        switch ((OldDataTypes)nOldDataType)
                        {
                            case OldDataTypes._DATATYPE_BOOL_8:
                                if (bEnumType)
                                    nDBMgrDataType = (int)SDKDataTypes._SDK_DATATYPE_BOOL_8_ENUM;
                                else
                                    nDBMgrDataType = (int)SDKDataTypes._SDK_DATATYPE_BOOL_8;
                                break;
                            case OldDataTypes._DATATYPE_BOOL_16:
                                if (bEnumType)
                                    nDBMgrDataType = (int)SDKDataTypes._SDK_DATATYPE_BOOL_16_ENUM;
                                else
                                    nDBMgrDataType = (int)SDKDataTypes._SDK_DATATYPE_BOOL_16;
                                break;
                            case OldDataTypes._DATATYPE_BOOL_32:
                                if (bEnumType)
                                    nDBMgrDataType = (int)SDKDataTypes._SDK_DATATYPE_BOOL_32_ENUM;
                                else
                                    nDBMgrDataType = (int)SDKDataTypes._SDK_DATATYPE_BOOL_32;
                                break;
                            case OldDataTypes._DATATYPE_BYTE:
                                if (bEnumType)
                                    nDBMgrDataType = (int)SDKDataTypes._SDK_DATATYPE_UINT_8_ENUM;
                                else if (bUnsigned)
                                    nDBMgrDataType = (int)SDKDataTypes._SDK_DATATYPE_UINT_8;
                                else
                                    nDBMgrDataType = (int)SDKDataTypes._SDK_DATATYPE_INT_8;
                                break;
                            case OldDataTypes._DATATYPE_WORD:
                                if (bEnumType)
                                    nDBMgrDataType = (int)SDKDataTypes._SDK_DATATYPE_UINT_16_ENUM;
                                else if (bUnsigned)
                                    nDBMgrDataType = (int)SDKDataTypes._SDK_DATATYPE_UINT_16;
                                else
                                    nDBMgrDataType = (int)SDKDataTypes._SDK_DATATYPE_INT_16;
                                break;
                            case OldDataTypes._DATATYPE_DWORD:
                                if (bEnumType)
                                    nDBMgrDataType = (int)SDKDataTypes._SDK_DATATYPE_UINT_32_ENUM;
                                else if (bUnsigned)
                                    nDBMgrDataType = (int)SDKDataTypes._SDK_DATATYPE_UINT_32;
                                else
                                    nDBMgrDataType = (int)SDKDataTypes._SDK_DATATYPE_INT_32;
                                break;
                            // REAL and TCHAR ignore both flags. REVISION, STRING and any unlisted
                            // code map to UNKNOWN, value 0.
                            case OldDataTypes._DATATYPE_REAL:
                                nDBMgrDataType = (int)SDKDataTypes._SDK_DATATYPE_REAL_32;
                                break;
                            case OldDataTypes._DATATYPE_TCHAR:
                                nDBMgrDataType = (int)SDKDataTypes._SDK_DATATYPE_CHAR;
                                break;
                            default:
                                nDBMgrDataType = (int)SDKDataTypes._SDK_DATATYPE_UNKNOWN;
                                break;
                        }
                        // 0 is returned even when the mapping fell back to UNKNOWN; only a COM
                        // exception gives -1.
                        return 0;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Unexpected COM exception: " + e.Message);
                        return -1;
                    }
                }
            }
            else if (m_PortDeviceInfo.UseVirtual(type))
            {
                if (m_IRADrvVirtParamObj != null)
                {
                    try
                    {
                        int nRet = -1;
                        m_IRADrvVirtParamObj.GetSDKDataType(m_nSchemaInstanceNumber, nParameterNumber, out nRet);
                        nDBMgrDataType = nRet;
                        return 0;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Unexpected COM exception: " + e.Message);
                        return -1;
                    }
                }
            }
            else if (m_PortDeviceInfo.UseReal(type))
            {
                if (m_IRADrvParamObj != null)
                {
                    try
                    {
                        int nRet = -1;
                        m_IRADrvParamObj.GetSDKDataType(m_nSchemaInstanceNumber, nParameterNumber, out nRet);
                        nDBMgrDataType = nRet;
                        return 0;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Unexpected COM exception: " + e.Message);
                        return -1;
                    }
                }
            }
            return -1;
        }

        /// <summary>
        /// Retrieve the multiplier, divisor, base, and offset which are used for conversions to/from internal/engineering values
        /// </summary>
        /// <param name="nParameterNumber">The parameter number to obtain the formula links for</param>
        /// <param name="nMultiplierLink">The multiplier link value</param>
        /// <param name="nDivisorLink">The divisor link value</param>
        /// <param name="nBaseLink">The base link value</param>
        /// <param name="nOffsetLink">The offset link value</param>
        /// <returns>0 if OK, -1 if error</returns>
        public int GetParameterFormulaLinks(int nParameterNumber, out int nMultiplierLink, out int nDivisorLink, out int nBaseLink, out int nOffsetLink)
        {
            // Reads the link outputs of the Value formula's multiplier, divisor, base and offset;
            // the factor values and the two trailing outputs are discarded. The link outputs
            // default to 0 here, while the typed overload defaults them to 1, 1, 1, 0.
            nMultiplierLink = 0;
            nDivisorLink = 0;
            nBaseLink = 0;
            nOffsetLink = 0;

            object strMultiplier, strDivisor, strBase, strOffset;
            int nFormulaType;

            if (m_IRADrvParamObj != null)
            {
                int nRet;
                try
                {
                    // force the link for reading
                    nFormulaType = (int)FormulaTypes.Value;
                    int useless, useless2;
                    m_IRADrvParamObj.VB_GetConversionFormula(m_nSchemaInstanceNumber,
                        nParameterNumber, nFormulaType, out strMultiplier, out strDivisor,
                        out strBase, out strOffset, out nMultiplierLink, out nDivisorLink,
                        out nBaseLink, out nOffsetLink, out useless, out useless2);

                    nRet = 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine("Unexpected COM exception: " + e.Message);
                    nRet = -1;
                }

                return nRet;
            }

            return -1;
        }

        public int GetParameterFormulaLinks(int nParameterNumber, ParameterType type, out int nMultiplierLink, out int nDivisorLink, out int nBaseLink, out int nOffsetLink)
        {
            // Parameters without formula types like nMultiplierLink or nOffsetLink should 
            //  have it statically set to what is expected from a class without it.

            nMultiplierLink = 1;
            // For diagnostic items no COM call is made: the branch returns the 1, 1, 1, 0 defaults
            // when the object exists and -1 when it does not.
            nDivisorLink = 1;
            nBaseLink = 1;
            nOffsetLink = 0;

            object strMultiplier, strDivisor, strBase, strOffset;
            int nFormulaType = (int)FormulaTypes.Value;

            if (m_PortDeviceInfo.UseDiagnostic(type))
            {
                if (m_IRADrvDiagItemObj != null)
                {
                    try
                    {
                        nMultiplierLink = 1;
                        nDivisorLink = 1;
                        nBaseLink = 1;
                        nOffsetLink = 0;
                        return 0;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Unexpected COM exception: " + e.Message);
                        return -1;
                    }
                }
            }
            else if (m_PortDeviceInfo.UseVirtual(type))
            {
                if (m_IRADrvVirtParamObj != null)
                {
                    try
                    {
                        int useless, useless2;
                        // Virtual parameters fill the four link outputs from
                        // VB_GetConversionFormula, replacing the defaults.
                        m_IRADrvVirtParamObj.VB_GetConversionFormula(m_nSchemaInstanceNumber,
                            nParameterNumber, nFormulaType, out strMultiplier, out strDivisor,
                            out strBase, out strOffset, out nMultiplierLink, out nDivisorLink,
                            out nBaseLink, out nOffsetLink, out useless, out useless2);

                        return 0;
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Unexpected COM exception: " + e.Message);
                        return -1;
                    }
                }
            }
            else if (m_PortDeviceInfo.UseReal(type))
            {
                if (m_IRADrvParamObj != null)
                {
                    try
                    {
                        // force the link for reading
                        nFormulaType = (int)FormulaTypes.Value;
                        int useless, useless2;
                        m_IRADrvParamObj.VB_GetConversionFormula(m_nSchemaInstanceNumber,
                            nParameterNumber, nFormulaType, out strMultiplier, out strDivisor,
                            out strBase, out strOffset, out nMultiplierLink, out nDivisorLink,
                            out nBaseLink, out nOffsetLink, out useless, out useless2);

                        return 0;

                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Unexpected COM exception: " + e.Message);
                        return -1;
                    }
                }
            }
            // Reached for a null route object or an unmatched type, with the defaults still in the
            // outputs.
            return -1;
        }

        /// <summary>
        /// Get whether the given port and parameter combination support indirect parameter selection types
        /// </summary>
        /// <param name="nPortToQuery">The port number that the user is editing parameters for</param>
        /// <param name="nParameterNumber">The parameter number that is indirect potentially</param>
        /// <returns>int: 0 if OK, -1 if error</returns>
        public int GetSupportsIndirects(int nPortToQuery, int nParameterNumber, ParameterType type, out bool bIncludesIndirectTypesLists)
        {
            // With SkipVirtual set, the answer is false with status 0 and no COM call is made.
            bIncludesIndirectTypesLists = false;
            if (m_PortDeviceInfo.SkipVirtual)
                return 0;

            string strParameterList;

            // The real-parameter object must exist even when the routing later picks the virtual
            // object.
            if (m_IRADrvParamObj != null)
            {
                try
                {
                    // Peripheral and drive ports both take RealParameter (a parameter on a
                    // physical port); any other type returns -1 before any COM
                    // call.
                    if ((m_PortDeviceInfo.IsPeripheral && type != ParameterType.RealParameter) || 
                        (!m_PortDeviceInfo.IsPeripheral && type != ParameterType.RealParameter))
                        return -1;
                    
                    // Which COM call answers depends on how PortDeviceInfo routes RealParameter,
                    // the only type that passes the check above.
                    if (m_PortDeviceInfo.UseReal(type))
                        m_IRADrvParamObj.GetSelectorPortList(m_nSchemaInstanceNumber, nParameterNumber, out strParameterList);
                    else if (m_PortDeviceInfo.UseVirtual(type))
                        m_IRADrvVirtParamObj.VirtualGetSelectorPortList(m_nSchemaInstanceNumber, nParameterNumber, out strParameterList);
                    else
                        return -1;

                    // The port list is split on commas and hyphens, and only tokens at even
                    // positions are treated as port numbers. Example: for 2-x,5-y and nPortToQuery
                    // 5, the tokens are 2, x, 5, y; 2 is skipped and 5 matches, so the result is
                    // true. An even token that is not an integer ends the scan with -1.
                    string[] ties = strParameterList.Split(new char[]{',', '-'}, StringSplitOptions.RemoveEmptyEntries);

                    int val;
                    for (int i = 0; i < ties.Length; i += 2)
                    {
                        if (int.TryParse(ties[i], out val))
                        {
                            if (val != nPortToQuery)
                                continue;

                            bIncludesIndirectTypesLists = true;
                            return 0;
                        }
                        return -1;
                    }
                    
                    // An empty list, or one with no matching port, leaves the answer false with
                    // status 0.
                    return 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine("Unexpected COM exception: " + e.Message);
                    return -1;
                }
            }

            return -1;
        }

        /// <summary>
        /// Return an array of indirect parameter options according to this parameter, port, and schema instance
        /// </summary>
        /// <param name="nPortToQuery">The port number that the user is editing parameters for</param>
        /// <param name="nParameterNumber">The parameter number that is indirect potentially</param>
        /// <param name="availableParms">Returns the array of options</param>
        /// <returns>int: 0 if OK, -1 if error</returns>
        public int GetIndirectParameterList(int nPortToQuery, bool bPortIsPeripheral, int nParameterNumber, ParameterType type_param, out ParameterID[] availableParams)
        {
            // With SkipVirtual set, returns an empty array and status 0. On the error paths
            // availableParams also stays empty, because it is replaced only on success.
            availableParams = new ParameterID[0];
            if (m_PortDeviceInfo.SkipVirtual)
                return 0;

            List<ParameterID> paramID = new List<ParameterID>();

            string strParameterList;

            if (m_IRADrvParamObj != null)
            {
                try
                {
                    if ((m_PortDeviceInfo.IsPeripheral && type_param != ParameterType.RealParameter) ||
                        (!m_PortDeviceInfo.IsPeripheral && type_param != ParameterType.RealParameter))
                        return -1;
                    
                    if (m_PortDeviceInfo.UseReal(type_param))
                        m_IRADrvParamObj.GetSelectorParameterList(m_nSchemaInstanceNumber, nParameterNumber, nPortToQuery, out strParameterList);
                    else if (m_PortDeviceInfo.UseVirtual(type_param))
                        m_IRADrvVirtParamObj.VirtualGetSelectorParameterList(m_nSchemaInstanceNumber, nParameterNumber, nPortToQuery, out strParameterList);
                    else
                        return -1;

                    // Example: 3-a,7-b splits into 3, a, 7, b, so entries 3 and 7 are added for
                    // nPortToQuery. An even token that is not an integer ends with -1, and the
                    // entries collected so far are dropped.
                    string[] ties = strParameterList.Split(new char[]{',', '-'}, StringSplitOptions.RemoveEmptyEntries);

                    int val;
                    for (int i = 0; i < ties.Length; i += 2)
                    {
                        // Each entry is tagged RealParameter, whatever bPortIsPeripheral says.
                        if (int.TryParse(ties[i], out val))
                            paramID.Add(new ParameterID(nPortToQuery, val, bPortIsPeripheral ? ParameterType.RealParameter : ParameterType.RealParameter));
                        else
                            return -1;
                    }
                    
                    // store the parameters
                    availableParams = paramID.ToArray();
                    return 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine("Unexpected COM exception: " + e.Message);
                    return -1;
                }
            }

            return -1;
        }

        
        /// <summary>
        /// Return an array of indirect parameter options according to this parameter, port, and schema instance
        /// </summary>
        /// <param name="nPortToQuery">The port number that the user is editing parameters for</param>
        /// <param name="nParameterNumber">The parameter number that is indirect potentially</param>
        /// <param name="availableParms">Returns the array of options</param>
        /// <returns>int: 0 if OK, -1 if error</returns>
        public int GetIndirectParameterList(int nPortToQuery, bool bPortIsPeripheral, int nParameterNumber, ParameterType type_param, out ParameterName_ID[] availableParams)
        {
            // Uses the same guards as the ParameterID overload but parses the list by hand so that
            // each option keeps its name. Entries look like number-name,number, and each complete
            // entry adds the leading number together with its name.
            availableParams = new ParameterName_ID[0];
            if (m_PortDeviceInfo.SkipVirtual)
                return 0;

            List<ParameterName_ID> paramID = new List<ParameterName_ID>();

            string strParameterList;

            if (m_IRADrvParamObj != null)
            {
                try
                {
                    if ((m_PortDeviceInfo.IsPeripheral && type_param != ParameterType.RealParameter) ||
                        (!m_PortDeviceInfo.IsPeripheral && type_param != ParameterType.RealParameter))
                        return -1;
                    
                    if (m_PortDeviceInfo.UseReal(type_param))
                        m_IRADrvParamObj.GetSelectorParameterList(m_nSchemaInstanceNumber, nParameterNumber, nPortToQuery, out strParameterList);
                    else if (m_PortDeviceInfo.UseVirtual(type_param))
                        m_IRADrvVirtParamObj.VirtualGetSelectorParameterList(m_nSchemaInstanceNumber, nParameterNumber, nPortToQuery, out strParameterList);
                    else
                        return -1;

                    string[] ties = strParameterList.Split(new char[]{',', '-'}, StringSplitOptions.RemoveEmptyEntries);
                    string str;
                    string paramName;
                    int end;
                    int start = 0;
                    int paramNum;
                    int indirectVal;
                    // Example: 3-Speed,101,4-Torque,102, adds (3, Speed) and (4, Torque). Each
                    // pass finds the hyphen after start and takes the number before it, then the
                    // name up to the next comma, then the following number up to the comma after
                    // that; start then moves past that comma.
                    while (start < strParameterList.Length)
                    {
                        end = strParameterList.IndexOf("-", start);
                        // When no hyphen follows start, or the hyphen sits at start itself, the
                        // scan ends and returns what has been collected with 0. If the number
                        // before a hyphen does not parse, only start moves past the hyphen and the
                        // search resumes from there.
                        if (end > start && end < strParameterList.Length)
                        {
                            str = strParameterList.Substring(start, end - start);
                            start = end + 1;
                            if (int.TryParse(str, out indirectVal))
                            {
                                end = strParameterList.IndexOf(",", start);
                                if (end > start)
                                {
                                    paramName = strParameterList.Substring(start, end - start);
                                    start = end + 1;
                                    end = strParameterList.IndexOf(",", start);
                                    if (end > start)
                                    {
                                        str = strParameterList.Substring(start, end - start);
                                        start = end + 1;
                                        // The trailing number has to parse for the entry to be
                                        // added, but the entry stores the number before the
                                        // hyphen; the trailing value is not kept.
                                        if (int.TryParse(str, out paramNum))
                                            paramID.Add(new ParameterName_ID(new ParameterID(nPortToQuery, indirectVal, bPortIsPeripheral ? ParameterType.RealParameter : ParameterType.RealParameter), paramName));
                                        // availableParams is refreshed after each complete entry,
                                        // so a caller that gets -1 from the catch still holds the
                                        // entries collected before the exception.
                                        availableParams = paramID.ToArray();
                                    }
                                }
                            }
                        }
                        else
                        {
                            availableParams = paramID.ToArray();
                            return 0;
                        }
                    }

                    // store the parameters
                    availableParams = paramID.ToArray();
                    return 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine("Unexpected COM exception: " + e.Message);
                    return -1;
                }
            }

            return -1;
        }

        /// <summary>
        /// Release the COM objects held by this instance.
        /// </summary>
        public void Dispose()
        {
            // Releases each COM object through Marshal.ReleaseComObject and nulls its field. A
            // second Dispose therefore does nothing, and later calls that test the fields see
            // null. Fields that Initialize left null are skipped.
            if (m_IRADrvParamObj != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_IRADrvParamObj);
                m_IRADrvParamObj = null;
            }
            if (m_IRADrvDiagItemObj != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_IRADrvDiagItemObj);
                m_IRADrvDiagItemObj = null;
            }
            if (m_IRADrvVirtParamObj != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_IRADrvVirtParamObj);
                m_IRADrvVirtParamObj = null;
            }
            if (m_IRADrvSchemaManObj != null)
            {
                System.Runtime.InteropServices.Marshal.ReleaseComObject(m_IRADrvSchemaManObj);
                m_IRADrvSchemaManObj = null;
            }
        }

        #endregion

        #region Protected Fields

        /// <summary>
        /// The internal schema instance; the value, attribute and link calls pass it to COM.
        /// </summary>
        protected int m_nSchemaInstanceNumber = 0;
        /// <summary>
        /// The display schema instance for unit conversion and enum text. When it equals
        /// m_nSchemaInstanceNumber, the string methods take their one-call engineering paths.
        /// </summary>
        protected int m_nDisplaySchemaInstanceNumber = 0;
        /// <summary>
        /// Stored by the constructors and exposed through PortNumber.
        /// </summary>
        protected int m_nPortNumber = 0;

        //**************
        // Do not modify any interfaces
        protected IRADriveParameter m_IRADrvParamObj = null;
        /// <summary>
        /// These COM objects are created by Initialize and released by Dispose. A null field makes
        /// the methods that test it return -1, false or empty text, and the virtual object stays
        /// null when SkipVirtual is set.
        /// </summary>
        protected IRADriveDiagnosticItem m_IRADrvDiagItemObj = null;
        protected IRADriveVirtualParameter m_IRADrvVirtParamObj = null;
        protected IRADriveSchemaManager m_IRADrvSchemaManObj = null;
        #endregion

        #region Private Fields
        /// <summary>
        /// Decides routing through UseDiagnostic, UseVirtual and UseReal, and supplies SkipVirtual
        /// and IsPeripheral; the constructors set it once.
        /// </summary>
        private PortDeviceInfo m_PortDeviceInfo = null;
        #endregion

        #region Local Enum Definitions
        /// <summary>
        /// Use to express what type of formula linking is being requested
        /// </summary>
        protected enum FormulaTypes
        {
            /// <summary>
            /// Passed as an int selector to GetActiveFormulaData and VB_GetConversionFormula.
            /// </summary>
            Value, /*!< A parameter's value itself */
            Min, /*!< A parameter's minimum limit */
            Max, /*!< A parameter's maximum limit */
            Default /*!< A parameter's default value */
        }

        /// <summary>
        /// Used to express the full description of a parameter's data type before SDK 3.30
        /// </summary>
        private enum OldDataTypes
        {
            /// <summary>
            /// Codes read from the _DATA_TYPE attribute of diagnostic items and mapped to
            /// SDKDataTypes in the typed GetDataType, together with the enum and signedness flags.
            /// </summary>
            _DATATYPE_UNKNOWN = -1,
            //! Rarely used - same as _DATATYPE_BOOL_8
            _DATATYPE_BOOL_8 = 0,
            //! Rarely used - same as _DATATYPE_BOOL_16
            _DATATYPE_BOOL_16 = 1,
            //! Any signed or unsigned byte (any scale including formula links)
            _DATATYPE_BYTE = 2,
            //! Any signed or unsigned word (any scale including formula links)
            _DATATYPE_WORD = 3,
            //! Any signed or unsigned long integer (any scale including formula links)
            _DATATYPE_DWORD = 4,
            //! A character string (of any size)
            _DATATYPE_TCHAR = 5,
            //! Any floating point value (all scale attributes are ignored when present)
            _DATATYPE_REAL = 6,
            //! A data type for older revision byte codes (internal)
            _DATATYPE_REVISION = 7,
            //! Rarely used - same as _DATATYPE_BOOL_32
            _DATATYPE_BOOL_32 = 15,
            //! Non-SDK string type
            _DATATYPE_STRING = 16 + 7
        }

        /// <summary>
        /// Enumerate the SDK data types
        /// </summary>
        internal enum SDKDataTypes
        {
            /// <summary>
            /// Values compared against GetSDKDataType results. The integer types 7, 8, 10, 11, 13
            /// and 14 and REAL_32 (16) are the ones the culture conversions reformat; the BOOL,
            /// enum, CHAR and unknown types pass through unchanged.
            /// </summary>
            _SDK_DATATYPE_UNKNOWN = 0,            
            _SDK_DATATYPE_BOOL_8 = 1,
            _SDK_DATATYPE_BOOL_8_ENUM = 2,
            _SDK_DATATYPE_BOOL_16 = 3,
            _SDK_DATATYPE_BOOL_16_ENUM = 4,
            _SDK_DATATYPE_BOOL_32 = 5,
            _SDK_DATATYPE_BOOL_32_ENUM = 6,
            _SDK_DATATYPE_INT_8 = 7,
            _SDK_DATATYPE_UINT_8 = 8,
            _SDK_DATATYPE_UINT_8_ENUM = 9,
            _SDK_DATATYPE_INT_16 = 10,
            _SDK_DATATYPE_UINT_16 = 11,
            _SDK_DATATYPE_UINT_16_ENUM = 12,
            _SDK_DATATYPE_INT_32 = 13,
            _SDK_DATATYPE_UINT_32 = 14,
            _SDK_DATATYPE_UINT_32_ENUM = 15,
            _SDK_DATATYPE_REAL_32 = 16,
            _SDK_DATATYPE_CHAR = 17
        }

        #endregion
    }
}
