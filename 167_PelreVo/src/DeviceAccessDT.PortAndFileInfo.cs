/*
 * Answers read-only queries about one drive port by finding that port's wrapper object (port info,
 * fault/alarm access, file group or parameter table) and passing the query on to it. The wrapper's
 * out values come back to the caller, and usually so does its return code. Nearly every method
 * checks disposal first and answers RCE_UNEXPECTED when the port's wrapper cannot be found.
 * Exceptions are appended to the shared m_strLastError text, one message per line, and turned into
 * return codes. GetPortDeviceInfo and GetPortDeviceType also record the first non-negative
 * connected port the device reports in m_nConnectedPortValue. GetConnectedPortValue and
 * GetConnectedPortIsSI read that cached value, so the results of later calls depend on which
 * queries ran earlier.
 */
using System;
using ZenmeTro;


namespace PelreVo
{
	// Helper class to help access the RADrvAPI.dll COM interface wrapper functions.
	// This class provides all the read-only functions.

	public sealed partial class DeviceAccessDT : ZenmeTro.DeviceAccess
	{
		//=========================================
		protected override int GetReferenceOrFeedBackInfo(int nPortValue, out StructReferenceOrFeedBackInfo structRefenceFeedBackInfo)
		{
			// The out struct is created before any guard, so every early return still hands the
			// caller a default-constructed struct instead of leaving the out parameter unset.
			structRefenceFeedBackInfo = new StructReferenceOrFeedBackInfo();
			int retValue;

			// A disposed object is reported as unexpected. The offline check below returns success
			// with an empty struct, so callers must tell the two cases apart by return code and by
			// nVersion.
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;
			if (m_bIsOnline == false) return (int)ReturnCode.RCE_NONE;		// offline in COLE means interface is off or bad

			// The locals receive the wrapper's out values. The struct is filled only after the
			// call returns success, so a failure or exception never leaves it half populated.
			int nRefBOOLArrayDescriptor = 0;
			int nRefValue = 0;
			int nRefMinValue = 0;
			int nRefMaxValue = 0;
			short nRefMultiplier = 0;
			short nRefDivisor = 0;
			short nRefBase = 0;
			short nRefOffset = 0;
			string strRefUnit = null;

			int nFeedbackBOOLArrayDescriptor = 0;
			int nFeedbackMinValue = 0;
			int nFeedbackMaxValue = 0;
			short nFeedbackMultiplier = 0;
			short nFeedbackDivisor = 0;
			short nFeedbackBase = 0;
			short nFeedbackOffset = 0;
			string strFeedbackUnit = null;

			// This is looked up per port. Null means the port has no fault/alarm access object,
			// and control falls through to RCE_UNEXPECTED at the end.
			COMWrapperDT.DeviceFaultAlarmWarningAccess deviceFaultAlarmWarningAccess = GetPortFaultAlarmWarningAccess(nPortValue);
			if (deviceFaultAlarmWarningAccess != null)
			{
				try
				{
					// One wrapper call returns both halves at once. The reference side includes a
					// current value plus its limits, scaling terms and unit text. The feedback
					// side carries limits, scaling and unit but no current value.
					retValue = deviceFaultAlarmWarningAccess.GetReferenceOrFeedbackFullInfo(out nRefBOOLArrayDescriptor, out nRefValue,
						out nRefMinValue, out nRefMaxValue, out nRefMultiplier, out nRefDivisor, out nRefBase, out nRefOffset,
						out strRefUnit, out nFeedbackBOOLArrayDescriptor, out nFeedbackMinValue, out nFeedbackMaxValue,
						out nFeedbackMultiplier, out nFeedbackDivisor, out nFeedbackBase, out nFeedbackOffset, out strFeedbackUnit);
					// Any non-success code from the wrapper is collapsed into RCE_UNEXPECTED, so
					// the wrapper's specific code is not passed on and the struct keeps its
					// default contents.
					if (retValue != (int)ReturnCode.RCE_NONE) return (int)ReturnCode.RCE_UNEXPECTED;

					// nVersion is set to 1 only on this success path. A struct returned by any
					// other path keeps whatever the default construction gave it.
					structRefenceFeedBackInfo.nVersion = 1;
					structRefenceFeedBackInfo.BOOLArrayRefDescriptor = nRefBOOLArrayDescriptor;
					structRefenceFeedBackInfo.nRefValue = nRefValue;
					structRefenceFeedBackInfo.nRefMinValue = nRefMinValue;
					structRefenceFeedBackInfo.nRefMaxValue = nRefMaxValue;
					structRefenceFeedBackInfo.nRefMultiplier = nRefMultiplier;
					structRefenceFeedBackInfo.nRefDivisor = nRefDivisor;
					structRefenceFeedBackInfo.nRefBase = nRefBase;
					structRefenceFeedBackInfo.nRefOffset = nRefOffset;
					structRefenceFeedBackInfo.strRefUnit = strRefUnit;

					// The feedback half has no value field to copy. Only its descriptor, limits,
					// multiplier, divisor, base, offset and unit are taken.
					structRefenceFeedBackInfo.BOOLArrayFeedbackDescriptor = nFeedbackBOOLArrayDescriptor;
					structRefenceFeedBackInfo.nFeedbackMinValue = nFeedbackMinValue;
					structRefenceFeedBackInfo.nFeedbackMaxValue = nFeedbackMaxValue;
					structRefenceFeedBackInfo.nFeedbackMutiplier = nFeedbackMultiplier;
					structRefenceFeedBackInfo.nFeedbackDivisor = nFeedbackDivisor;
					structRefenceFeedBackInfo.nFeedbackBase = nFeedbackBase;
					structRefenceFeedBackInfo.nFeedbackOffset = nFeedbackOffset;
					structRefenceFeedBackInfo.strFeedbackUnit = strFeedbackUnit;

					return (int)ReturnCode.RCE_NONE;
				}
				catch (System.Threading.ThreadAbortException e)
				{
					// The newline is added only when text already exists, so successive errors
					// pile up one per line without a leading blank line.
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					// A thread abort is logged but reported as success. On the .NET Framework the
					// runtime re-raises the abort when this block ends unless it is reset
					// elsewhere.
					return (int)ReturnCode.RCE_NONE;
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					// The resource text is appended directly after the exception message with no
					// separator.
					m_strLastError += My.Resources.PelreVoResource.RW_exception;
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port to read
			return (int)ReturnCode.RCE_UNEXPECTED;
		}


		//=========================================
		// Implement abstract base class functions
		// Refer to RADrvAPI.Enum for information about return values
		public override int GetPortsInUse(out int[] ArrayPorts)
		{
			// The array stays null on either failure path. On success it has exactly one entry per
			// list element, even when the list is empty.
			ArrayPorts = null;
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			// A null list is treated as not yet initialized and reported as unexpected. An empty
			// list still succeeds with a zero-length array.
			if (m_PortDeviceInfoList == null) return (int)ReturnCode.RCE_UNEXPECTED;

			int nCount = m_PortDeviceInfoList.Count;
			ArrayPorts = new int[nCount];
			for (int i = 0; i < nCount; i++)
			{
				// Ports come out in list order. Each element is cast to PortDeviceInfo, so the
				// list must hold only that type.
				ArrayPorts[i] = ((COMWrapperDT.PortDeviceInfo)m_PortDeviceInfoList[i]).PortNumber;
			}
			return (int)ReturnCode.RCE_NONE;
		}

		/// <summary>
		/// Fills vendor, family and configuration codes and texts for one port. It also reports
		/// whether that port is the connected one, using the cached connected-port value.
		/// </summary>
		public override int GetPortDeviceInfo(int nPortValue, out int nVendorCode, out int nFamilyCode, out int nConfigurationCode,
			out bool bCurrentNodeConnection, out string strFamilyText, out string strConfigurationText)
		{
			int nConnectedPortValue = -1;
			int retValue;
			// Every out value gets a default first, so the disposed and port-not-found returns
			// hand back zeros and nulls.
			nVendorCode = nFamilyCode = nConfigurationCode = 0;
			bCurrentNodeConnection = false;
			strFamilyText = strConfigurationText = null;
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			COMWrapperDT.PortDeviceInfo portInfo = GetPortInfo(nPortValue);
			if (portInfo != null)
			{
				try
				{
					// The wrapper also reports the connected port it sees. It is used only to seed
					// the cache and is not returned to the caller.
					retValue = portInfo.GetDeviceInfo(out nVendorCode, out nFamilyCode, out nConfigurationCode,
						out nConnectedPortValue, out strFamilyText, out strConfigurationText);
					// The cache is filled only once, with the first non-negative port reported.
					// For example, if the first call reports 2, then m_nConnectedPortValue becomes
					// 2, and later reports of other ports do not replace it.
					if (nConnectedPortValue >= 0 && m_nConnectedPortValue == -1)
						m_nConnectedPortValue = nConnectedPortValue;
					// Compares against the cache, not against this call's report. With the cache
					// at 2, asking about port 2 gives true and asking about port 0 gives false.
					if (nPortValue == m_nConnectedPortValue) bCurrentNodeConnection = true;
					else bCurrentNodeConnection = false;
					// The wrapper's own return code is passed through unchanged, even when it is
					// not success.
					return retValue;
				}
				catch (System.Threading.ThreadAbortException e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					return (int)ReturnCode.RCE_NONE;
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port to read
			return (int)ReturnCode.RCE_UNEXPECTED;
		}

		/// <summary>
		/// Same as the six-value overload but also returns the rating code and text. It updates the
		/// connected-port cache by the same first-seen rule.
		/// </summary>
		public override int GetPortDeviceInfo(int nPortValue, out int nVendorCode, out int nFamilyCode, out int nConfigurationCode,
			out bool bCurrentNodeConnection, out string strFamilyText, out string strConfigurationText, out int nRatingCode, out string strRatingText)
		{
			int nConnectedPortValue = -1;
			int retValue;
			nVendorCode = nFamilyCode = nConfigurationCode = 0;
			bCurrentNodeConnection = false;
			strRatingText = strFamilyText = strConfigurationText = null;
			nRatingCode = 0;
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			COMWrapperDT.PortDeviceInfo portInfo = GetPortInfo(nPortValue);
			if (portInfo != null)
			{
				try
				{
					retValue = portInfo.GetDeviceInfo(out nVendorCode, out nFamilyCode, out nConfigurationCode,
						out nConnectedPortValue, out strFamilyText, out strConfigurationText, out nRatingCode, out strRatingText);
					if (nConnectedPortValue >= 0 && m_nConnectedPortValue == -1)
						m_nConnectedPortValue = nConnectedPortValue;
					if (nPortValue == m_nConnectedPortValue) bCurrentNodeConnection = true;
					else bCurrentNodeConnection = false;
					return retValue;
				}
				catch (System.Threading.ThreadAbortException e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					return (int)ReturnCode.RCE_NONE;
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port to read
			return (int)ReturnCode.RCE_UNEXPECTED;
		}

		/// <summary>
		/// Reports whether the port has a real port and a virtual port. Like GetPortDeviceInfo, it
		/// seeds the connected-port cache with the first non-negative value and compares the
		/// requested port against it.
		/// </summary>
		public override int GetPortDeviceType(int nPortValue, out bool bCurrentNodeConnection, out bool bHasRealPort, out bool bHasVirtualPort)
		{
			int nConnectedPortValue = -1;
			int retValue;
			bCurrentNodeConnection = false;
			bHasRealPort = bHasVirtualPort = false;
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			COMWrapperDT.PortDeviceInfo portInfo = GetPortInfo(nPortValue);
			if (portInfo != null)
			{
				try
				{
					retValue = portInfo.GetDeviceType(out nConnectedPortValue, out bHasRealPort, out bHasVirtualPort);
					// The cache is set only while it still holds -1, so the first device query to
					// see a connected port fixes the value for this object.
					if (nConnectedPortValue >= 0 && m_nConnectedPortValue == -1) m_nConnectedPortValue = nConnectedPortValue;
					if (nPortValue == m_nConnectedPortValue) bCurrentNodeConnection = true;
					else bCurrentNodeConnection = false;
					return retValue;
				}
				catch (System.Threading.ThreadAbortException e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					return (int)ReturnCode.RCE_NONE;
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port to read
			return (int)ReturnCode.RCE_UNEXPECTED;
		}

		/// <summary>
		/// Returns the port this object was initialized on. The field uses -1 to mean no port has
		/// been set, and that case is reported as unexpected with -1 in the out value.
		/// </summary>
		public override int GetPortValue(out int InitializePortValue)
		{
			InitializePortValue = -1;
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			if (m_nInitializePortValue == -1) return (int)ReturnCode.RCE_UNEXPECTED;

			InitializePortValue = m_nInitializePortValue;
			return (int)ReturnCode.RCE_NONE;
		}

		/// <summary>
		/// Gives the cached connected port when one is known. Otherwise it asks port 0's info
		/// directly.
		/// </summary>
		public override int GetConnectedPortValue(out int ConnectedPortValue)
		{
			ConnectedPortValue = -1;
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			if (m_nConnectedPortValue == -1)
			{
				// Port 0's info object answers this device-wide question. If port 0 has no info
				// object, the result is RCE_UNEXPECTED with -1.
				COMWrapperDT.PortDeviceInfo portInfo = GetPortInfo(0);
				if (portInfo != null)
				{
					try
					{
						// This path returns the wrapper's answer without storing it in
						// m_nConnectedPortValue, so the device is asked again on every call until
						// another query fills the cache.
						return portInfo.GetConnectedPort(out ConnectedPortValue);
					}
					catch (System.Threading.ThreadAbortException e)
					{
						if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
						m_strLastError += e.Message;
						return (int)ReturnCode.RCE_NONE;
					}
					catch (System.Exception e)
					{
						if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
						m_strLastError += e.Message;
						return (int)ReturnCode.RCE_API_EXCEPTION;
					}
				}
				// We did not find the port to read
				return (int)ReturnCode.RCE_UNEXPECTED;
			}

			ConnectedPortValue = m_nConnectedPortValue;
			return (int)ReturnCode.RCE_NONE;
		}

		/// <summary>
		/// Reports 1 when the connected port's info has a virtual port and 0 when it does not. The
		/// answer is worked out once and then kept in m_nConnectedPortIsSI, where -1 means not yet
		/// known.
		/// </summary>
		public int GetConnectedPortIsSI(out int isSI)
		{
			// The out value is set from the cache before the disposal check, so a disposed object
			// still returns whatever was cached, together with RCE_UNEXPECTED.
			isSI = m_nConnectedPortIsSI;
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			// We have to initialize this from offline to online
			int tempInit;
			// The return code is ignored. On failure tempInit is normally -1, and the GetPortInfo
			// lookup below then decides whether a port is found.
			GetConnectedPortValue(out tempInit);

			// After the cache holds 0 or 1 this block is skipped, so later changes to the
			// connected port do not alter the answer.
			if (m_nConnectedPortIsSI == -1)
			{
				COMWrapperDT.PortDeviceInfo portInfo = GetPortInfo(tempInit);
				if (portInfo != null)
				{
					// HasVirtual on the connected port's info is the only input. True becomes 1
					// and false becomes 0.
					if (portInfo.HasVirtual == true) m_nConnectedPortIsSI = 1;
					else m_nConnectedPortIsSI = 0;
				}
				else return (int)ReturnCode.RCE_UNEXPECTED;
			}

			isSI = m_nConnectedPortIsSI;
			return (int)ReturnCode.RCE_NONE;
		}

		/// <summary>
		/// Passes the query to the port's info object and returns its code. A thread abort is
		/// logged and answered with RCE_NONE, and any other exception with RCE_API_EXCEPTION.
		/// </summary>
		public override int GetBrandCode(int nPortValue, out int nBrandCode)
		{
			nBrandCode = 0;
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			COMWrapperDT.PortDeviceInfo portInfo = GetPortInfo(nPortValue);
			if (portInfo != null)
			{
				try
				{
					return portInfo.GetBrandCode(out nBrandCode);
				}
				catch (System.Threading.ThreadAbortException e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					return (int)ReturnCode.RCE_NONE;
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port
			return (int)ReturnCode.RCE_UNEXPECTED;
		}

		public override int GetFamilyCode(int nPortValue, out int nFamilyCode)
		{
			nFamilyCode = 0;
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			COMWrapperDT.PortDeviceInfo portInfo = GetPortInfo(nPortValue);
			if (portInfo != null)
			{
				try
				{
					return portInfo.GetFamilyCode(out nFamilyCode);
				}
				catch (System.Threading.ThreadAbortException e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					return (int)ReturnCode.RCE_NONE;
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port
			return (int)ReturnCode.RCE_UNEXPECTED;
		}

		public override int GetConfigCode(int nPortValue, out int nConfigCode)
		{
			nConfigCode = 0;
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			COMWrapperDT.PortDeviceInfo portInfo = GetPortInfo(nPortValue);
			if (portInfo != null)
			{
				try
				{
					return portInfo.GetConfigCode(out nConfigCode);
				}
				catch (System.Threading.ThreadAbortException e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					return (int)ReturnCode.RCE_NONE;
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port
			return (int)ReturnCode.RCE_UNEXPECTED;
		}

		/// <summary>
		/// Unlike the methods above, this one catches only the general exception, so a thread abort
		/// is also logged and answered with RCE_API_EXCEPTION. The logged text names the function
		/// that failed.
		/// </summary>
		public override int GetCustomCode(int nPortValue, out int nCustomCode)
		{
			nCustomCode = 0;
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			COMWrapperDT.PortDeviceInfo portInfo = GetPortInfo(nPortValue);
			if (portInfo != null)
			{
				try
				{
					return portInfo.GetCustomCode(out nCustomCode);
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					// The function label is formatted into the resource text and appended straight
					// after the exception message, on the same line.
					m_strLastError += string.Format(My.Resources.PelreVoResource.in_function, "GetCustomCode()");
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port
			return (int)ReturnCode.RCE_UNEXPECTED;
		}

		/// <summary>
		/// Same pattern as GetCustomCode: one general catch, and a function label appended to the
		/// logged message.
		/// </summary>
		public override int GetCustomRev(int nPortValue, out int nCustomRev)
		{
			nCustomRev = 0;
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			COMWrapperDT.PortDeviceInfo portInfo = GetPortInfo(nPortValue);
			if (portInfo != null)
			{
				try
				{
					return portInfo.GetCustomRev(out nCustomRev);
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetCustomRev()");
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port
			return (int)ReturnCode.RCE_UNEXPECTED;
		}

		/// <summary>
		/// There is no disposal check. The cached online flag is returned with success even after
		/// disposal.
		/// </summary>
		public override int IsDeviceOnline(out bool bDeviceIsOnline)
		{
			bDeviceIsOnline = m_bIsOnline;
			return (int)ReturnCode.RCE_NONE;
		}

		/// <summary>
		/// Same single-catch pattern as GetCustomRev. The out series stays 0 when the port is
		/// missing or the call throws.
		/// </summary>
		public override int GetProductSeries(int nPortValue, out int nSeries)
		{
			nSeries = 0;
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			COMWrapperDT.PortDeviceInfo portInfo = GetPortInfo(nPortValue);
			if (portInfo != null)
			{
				try
				{
					return portInfo.GetProductSeries(out nSeries);
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetProductSeries()");
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port
			return (int)ReturnCode.RCE_UNEXPECTED;
		}

		/// <summary>
		/// Returns the wrapper's major and minor revision numbers and revision text. The defaults
		/// are zero and null when the port is not found.
		/// </summary>
		public override int GetProductRev(int nPortValue, out int nMajorRev, out int nMinorRev, out string strProductRev)
		{
			nMajorRev = nMinorRev = 0;
			strProductRev = null;
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			COMWrapperDT.PortDeviceInfo portInfo = GetPortInfo(nPortValue);
			if (portInfo != null)
			{
				try
				{
					return portInfo.GetProductRev(out nMajorRev, out nMinorRev, out strProductRev);
				}
				catch (System.Threading.ThreadAbortException e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					return (int)ReturnCode.RCE_NONE;
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port
			return (int)ReturnCode.RCE_UNEXPECTED;
		}

		/// <summary>
		/// Passes the call to the port info's family-text query. The out text is null on every
		/// non-wrapper return.
		/// </summary>
		public override int GetDeviceFamilyText(int nPortValue, out string strFamilyText)
		{
			strFamilyText = null;
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			COMWrapperDT.PortDeviceInfo portInfo = GetPortInfo(nPortValue);
			if (portInfo != null)
			{
				try
				{
					return portInfo.GetProductFamilyText(out strFamilyText);
				}
				catch (System.Threading.ThreadAbortException e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					return (int)ReturnCode.RCE_NONE;
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port
			return (int)ReturnCode.RCE_UNEXPECTED;
		}

		/// <summary>
		/// Passes the call to the port info's status-text query. The out text is null on every
		/// non-wrapper return.
		/// </summary>
		public override int GetDeviceStatusText(int nPortValue, out string strStatusText)
		{
			strStatusText = null;
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			COMWrapperDT.PortDeviceInfo portInfo = GetPortInfo(nPortValue);
			if (portInfo != null)
			{
				try
				{
					return portInfo.GetProductStatusText(out strStatusText);
				}
				catch (System.Threading.ThreadAbortException e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					return (int)ReturnCode.RCE_NONE;
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port
			return (int)ReturnCode.RCE_UNEXPECTED;
		}

		/// <summary>
		/// Passes the call to the port info's configuration-text query. The out text is null on
		/// every non-wrapper return.
		/// </summary>
		public override int GetDeviceConfigurationText(int nPortValue, out string strConfigurationText)
		{
			strConfigurationText = null;
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			COMWrapperDT.PortDeviceInfo portInfo = GetPortInfo(nPortValue);
			if (portInfo != null)
			{
				try
				{
					return portInfo.GetProductConfigurationText(out strConfigurationText);
				}
				catch (System.Threading.ThreadAbortException e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					return (int)ReturnCode.RCE_NONE;
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port
			return (int)ReturnCode.RCE_UNEXPECTED;
		}

		/// <summary>
		/// Multi-drive mode is a device-wide setting, so port 0's info answers it whatever port the
		/// caller works with.
		/// </summary>
		public override int IsMultiDriveMode(out bool bIsMultiDriveMode)
		{
			bIsMultiDriveMode = false;
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			COMWrapperDT.PortDeviceInfo portInfo = GetPortInfo(0);
			if (portInfo != null)
			{
				try
				{
					return portInfo.GetMultiDriveModeState(out bIsMultiDriveMode);
				}
				catch (System.Threading.ThreadAbortException e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					return (int)ReturnCode.RCE_NONE;
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					// Here a general exception is answered with RCE_UNEXPECTED rather than the
					// RCE_API_EXCEPTION the other port queries use.
					return (int)ReturnCode.RCE_UNEXPECTED;
				}
			}
			// We did not find the port
			return (int)ReturnCode.RCE_UNEXPECTED;
		}


		//=========================================================
		// Helper functions to check parameter validity
		public override int GetLastParameterNumber(int nPortValue, out int nParameterNumber)
		{
			// -1 is the out value whenever the wrapper is not reached or throws, so it stands for
			// "no number obtained".
			nParameterNumber = -1;
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			COMWrapperDT.PortDeviceInfo portInfo = GetPortInfo(nPortValue);
			if (portInfo != null)
			{
				try
				{
					return portInfo.GetLastParameterNumber(out nParameterNumber);
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += string.Format(My.Resources.PelreVoResource.in_function, "GetLastParameterNumber()");
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port
			return (int)ReturnCode.RCE_UNEXPECTED;
		}

		/// <summary>
		/// The typed overload returns the last parameter of the given type as a ParameterID rather
		/// than a bare number.
		/// </summary>
		public override int GetLastParameterNumber(int nPortValue, ParameterType Type, out ParameterID lastParameter)
		{
			// A ParameterID with number 0 and the requested type is built up front, so the caller
			// gets a non-null object on the disposed and port-not-found paths.
			lastParameter = new ParameterID(nPortValue, 0, Type);
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			COMWrapperDT.PortDeviceInfo portInfo = GetPortInfo(nPortValue);
			if (portInfo != null)
			{
				try
				{
					return portInfo.GetLastParameterNumber(Type, out lastParameter);
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += string.Format(My.Resources.PelreVoResource.in_function, "GetLastParameterNumber()");
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port
			return (int)ReturnCode.RCE_UNEXPECTED;
		}

		// Helper functions to check file group configurations
		// File group 1
		public override int GetFileCount(int nPortValue, out int nFileCount)
		{
			// File, group and parameter listing is available in two forms. The untyped overloads
			// and the overloads taking a ParameterType both use the same per-port file group
			// object.
			nFileCount = 0;
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			// The file group is looked up by port. Null falls through to RCE_UNEXPECTED with the
			// count left at 0.
			COMWrapperDT.DeviceFileGroup deviceFileGroup = GetFileGroup(nPortValue);
			if (deviceFileGroup != null)
			{
				int nCount = 0;
				try
				{
					// The count goes into a local first and is copied out only after the call
					// returns, so an exception leaves nFileCount at 0.
					int retValue = deviceFileGroup.GetFileCount(out nCount);
					nFileCount = nCount;
					return retValue;
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					// The function label is put on its own line after the exception message,
					// unlike the port-info queries, which append it on the same line.
					m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetFileCount()");
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port
			return (int)ReturnCode.RCE_UNEXPECTED;
		}

		// File group 2
		public override int GetFileCount(int nPortValue, ParameterType Type, out int nFileCount)
		{
			// Same as the untyped count, but counts only files for the given parameter type.
			nFileCount = 0;
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			COMWrapperDT.DeviceFileGroup deviceFileGroup = GetFileGroup(nPortValue);
			if (deviceFileGroup != null)
			{
				int nCount = 0;
				try
				{
					int retValue = deviceFileGroup.GetFileCount(Type, out nCount);
					nFileCount = nCount;
					return retValue;
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetFileCount()");
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port
			return (int)ReturnCode.RCE_UNEXPECTED;
		}

		// File group 1
		public override int GetFileName(int nPortValue, int nFileNumber, out string strFileName)
		{
			// The out name starts as an empty string, not null, so callers get "" on every path
			// that does not reach the wrapper.
			strFileName = "";
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			COMWrapperDT.DeviceFileGroup deviceFileGroup = GetFileGroup(nPortValue);
			if (deviceFileGroup != null)
			{
				string strTempFileName = "";
				try
				{
					// Copying through the temporary keeps strFileName at "" if the wrapper throws.
					int retValue = deviceFileGroup.GetFileName(nFileNumber, out strTempFileName);
					strFileName = strTempFileName;
					return retValue;
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetFileName()");
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port
			return (int)ReturnCode.RCE_UNEXPECTED;
		}

		// File group 2
		public override int GetFileName(int nPortValue, ParameterType Type, int nFileNumber, out string strFileName)
		{
			// Typed form of the file-name lookup. The file number is read within the given
			// parameter type.
			strFileName = "";
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			COMWrapperDT.DeviceFileGroup deviceFileGroup = GetFileGroup(nPortValue);
			if (deviceFileGroup != null)
			{
				string strTempFileName = "";
				try
				{
					int retValue = deviceFileGroup.GetFileName(Type, nFileNumber, out strTempFileName);
					strFileName = strTempFileName;
					return retValue;
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetFileName()");
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port
			return (int)ReturnCode.RCE_UNEXPECTED;
		}

		// File group 1
		public override int GetGroupCount(int nPortValue, int nFileNumber, out int nGroupCount)
		{
			// Counts the groups inside one file of this port. The count is 0 when the port is
			// missing or the call throws.
			nGroupCount = 0;
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			COMWrapperDT.DeviceFileGroup deviceFileGroup = GetFileGroup(nPortValue);
			if (deviceFileGroup != null)
			{
				int nCount = 0;
				try
				{
					int retValue = deviceFileGroup.GetGroupCount(nFileNumber, out nCount);
					nGroupCount = nCount;
					return retValue;
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetGroupCount()");
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port
			return (int)ReturnCode.RCE_UNEXPECTED;
		}

		// File group 2 - most common
		public override int GetGroupCount(int nPortValue, ParameterType Type, int nFileNumber, out int nGroupCount)
		{
			// Typed form of the group count, taking both the parameter type and the file number.
			nGroupCount = 0;
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			COMWrapperDT.DeviceFileGroup deviceFileGroup = GetFileGroup(nPortValue);
			if (deviceFileGroup != null)
			{
				int nCount = 0;
				try
				{
					int retValue = deviceFileGroup.GetGroupCount(Type, nFileNumber, out nCount);
					nGroupCount = nCount;
					return retValue;
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetGroupCount()");
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port
			return (int)ReturnCode.RCE_UNEXPECTED;
		}

		// File group 1
		public override int GetGroupName(int nPortValue, int nFileNumber, int nGroupNumber, out string strGroupName)
		{
			// Returns the name of one group, picked by file number and then group number. It is ""
			// when the wrapper is not reached.
			strGroupName = "";
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			COMWrapperDT.DeviceFileGroup deviceFileGroup = GetFileGroup(nPortValue);
			if (deviceFileGroup != null)
			{
				string strTempGroupName = "";
				try
				{
					int retValue = deviceFileGroup.GetGroupName(nFileNumber, nGroupNumber, out strTempGroupName);
					strGroupName = strTempGroupName;
					return retValue;
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetGroupName()");
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port
			return (int)ReturnCode.RCE_UNEXPECTED;
		}

		// File group 2
		public override int GetGroupName(int nPortValue, ParameterType Type, int nFileNumber, int nGroupNumber, out string strGroupName)
		{
			// Typed form of the group-name lookup. The wrapper's code is returned and its name is
			// copied out only on a normal return.
			strGroupName = "";
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			COMWrapperDT.DeviceFileGroup deviceFileGroup = GetFileGroup(nPortValue);
			if (deviceFileGroup != null)
			{
				string strTempGroupName = "";
				try
				{
					int retValue = deviceFileGroup.GetGroupName(Type, nFileNumber, nGroupNumber, out strTempGroupName);
					strGroupName = strTempGroupName;
					return retValue;
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetGroupName()");
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port
			return (int)ReturnCode.RCE_UNEXPECTED;
		}

		// File group 1
		public override int GetGroupParameters(int nPortValue, int nFileNumber, int nGroupNumber, out int[] ParameterNumbers)
		{
			// The out array starts empty rather than null, so the disposed, port-not-found and
			// exception paths all return a usable zero-length array.
			ParameterNumbers = new int[0];
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			COMWrapperDT.DeviceFileGroup deviceFileGroup = GetFileGroup(nPortValue);
			if (deviceFileGroup != null)
			{
				int[] tempParameterNumbers = null;
				try
				{
					// On a normal return the wrapper's array replaces the empty default as it is,
					// so whatever the wrapper gives back is what the caller gets.
					int retValue = deviceFileGroup.GetGroupParameters(nFileNumber, nGroupNumber, out tempParameterNumbers);
					ParameterNumbers = tempParameterNumbers;
					return retValue;
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetGroupParameters()");
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port
			return (int)ReturnCode.RCE_UNEXPECTED;
		}

		// File group 2
		public override int GetGroupParameters(int nPortValue, ParameterType Type, int nFileNumber, int nGroupNumber, out ParameterID[] parameterIDs)
		{
			// The typed form returns full ParameterID values instead of plain numbers. It too
			// starts with an empty array so early returns never give null.
			parameterIDs = new ParameterID[0];
			ParameterID[] tempParameterIDs = null;
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			COMWrapperDT.DeviceFileGroup deviceFileGroup = GetFileGroup(nPortValue);
			if (deviceFileGroup != null)
			{
				try
				{
					int retValue = deviceFileGroup.GetGroupParameters(Type, nFileNumber, nGroupNumber, out tempParameterIDs);
					parameterIDs = tempParameterIDs;
					return retValue;
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetGroupParameters()");
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port
			return (int)ReturnCode.RCE_UNEXPECTED;
		}

		// Helper functions to check parameter configurations
		public override int GetParameterFormulaLinks(int nPortValue, int nParameterNumber, out int nMultiplierLink, out int nDivisorLink,
			out int nBaseLink, out int nOffsetLink)
		{
			// All four links are zeroed first. They stay zero on every path where the wrapper does
			// not answer.
			nMultiplierLink = 0;
			nDivisorLink = 0;
			nBaseLink = 0;
			nOffsetLink = 0;
			if (IsDisposed == true) return (int)ReturnCode.RCE_UNEXPECTED;

			// Formula links come from the per-port parameter object, not the port info or file
			// group used above.
			COMWrapperDT.DeviceParameter deviceParameter = GetPort(nPortValue);
			if (deviceParameter != null)
			{
				// An invalid parameter number is not treated as an error. The method returns
				// RCE_NONE with all four links left at 0.
				if (deviceParameter.IsValidParameter(nParameterNumber) == false) return (int)ReturnCode.RCE_NONE;

				int nTempMultiplierLink = 0;
				int nTempDivisorLink = 0;
				int nTempBaseLink = 0;
				int nTempOffsetLink = 0;
				try
				{
					// Each link is read into a temporary and copied out only after the call
					// returns, so an exception leaves all four out values at 0.
					int retValue = deviceParameter.GetParameterFormulaLinks(nParameterNumber, out nTempMultiplierLink,
						out nTempDivisorLink, out nTempBaseLink, out nTempOffsetLink);
					nMultiplierLink = nTempMultiplierLink;
					nDivisorLink = nTempDivisorLink;
					nBaseLink = nTempBaseLink;
					nOffsetLink = nTempOffsetLink;
					return retValue;
				}
				catch (System.Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += Environment.NewLine + string.Format(My.Resources.PelreVoResource.in_function, "DeviceAccessDT::GetParameterFormulaLinks()");
					return (int)ReturnCode.RCE_API_EXCEPTION;
				}
			}
			// We did not find the port
			return (int)ReturnCode.RCE_UNEXPECTED;
		}
	}
}
