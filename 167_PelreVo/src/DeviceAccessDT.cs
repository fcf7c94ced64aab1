#region

using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using COMWrapperDT;
using ZenmeTro;
using DALMELIO.DrvAPI;
using PelreVo.My.Resources;
using MessageBox = System.Windows.Forms.MessageBox;
using MessageBoxButtons = System.Windows.Forms.MessageBoxButtons;
using MessageBoxIcon = System.Windows.Forms.MessageBoxIcon;
using MethodImplAttribute = System.Runtime.CompilerServices.MethodImplAttribute;
using MethodImplOptions = System.Runtime.CompilerServices.MethodImplOptions;
using NonSerializedAttribute = System.NonSerializedAttribute;
using OutOfMemoryException = System.OutOfMemoryException;
using SerializableAttribute = System.SerializableAttribute;
using WeakReference = System.WeakReference;

#endregion //using

namespace PelreVo
{
	/// <summary>
	/// Implements the interface used to access RADrv.  it is a wrapper for a COM object used to access the device
	/// </summary>
	[Serializable]
	public sealed partial class DeviceAccessDT : DeviceAccess
	{
		#region Public constants

		/// <summary>
		/// Device calls return this value on success; every other value is treated as a failure
		/// code and passed back to the caller unchanged.
		/// </summary>
		public const int RADSDK_SUCCESS = 0;
		/// <summary>The host (drive) port.</summary>
		public const int HOST_PORT_VALUE = 0;

		#endregion

		#region IAcquisition

		private SchemaCreator m_SchemaCreator;
		[NonSerialized] private List<IRAAcquisitionUpdate> m_UpdateClasses = new List<IRAAcquisitionUpdate>();
		private ArrayList m_DeviceParamList;
		private ArrayList m_DeviceFaultAlarmWarningAccessList;
		private ArrayList m_PortDeviceInfoList;
		Dictionary<int, StatusTextCache> m_StatusTextCache = new Dictionary<int, StatusTextCache>();
		private List<DeviceFileGroup> m_DeviceFileGroupList;
		private List<DeviceParamProp> m_DeviceParamPropList;
		private DriveDBManager m_DriveDBManager;
		private DeviceControlState m_DeviceControlState;
		private int m_nHostPort;
		private Dictionary<int, int> m_Port_SchemaDict;
		private string m_strInitializeInfo;
		private int m_nTimeOutValue;
		private int m_nInitializePortValue;
		private int m_nConnectedPortValue;
		private bool m_bIsOnline;
		private int m_nConnectedPortIsSI = -1;

		#endregion //IAcquisition

		#region IDisposable Members

		private readonly ThreadID m_ConstructionThreadId = new ThreadID();

		#endregion

		public DeviceAccessDT()
		{
			// Every constructor sets the highest access level before anything else runs.
			AccessLevelSetToHighest = true;

			try
			{
				// If this constructor runs out of memory it only logs the failure, so
				// m_SchemaCreator can be null afterwards. The other constructors throw instead.
				m_SchemaCreator = new SchemaCreator();
			}
			catch (OutOfMemoryException)
			{
				Console.WriteLine("Could not create instance of SchemaCreator.");
			}

			m_strInitializeInfo = "";
			m_nTimeOutValue = 0;
			// -1 marks "no port chosen yet" for both the initialize port and the connected port.
			m_nInitializePortValue = m_nConnectedPortValue = -1;
			m_nConnectedPortIsSI = -1;
		}

		public DeviceAccessDT(string strHarmonyPath, int nPortNumber)
		{
			AccessLevelSetToHighest = true;

			try
			{
				m_SchemaCreator = new SchemaCreator();
			}
			catch (OutOfMemoryException)
			{
				throw new Exception(PelreVoResource.cant_make_SchemCreator);
			}
			m_strInitializeInfo = "";
			m_nTimeOutValue = 0;
			m_nInitializePortValue = m_nConnectedPortValue = -1;
			m_nConnectedPortIsSI = -1;

			// Initialize must succeed before the port is stored; a non-zero result rejects the
			// path.
			if (Initialize(strHarmonyPath) != 0)
				throw new ArgumentOutOfRangeException(strHarmonyPath);

			// Only the upper bound is checked here, so a port must be below PortCount.
			if (nPortNumber >= ZenmeTro.DeviceAccess.PortCount)
				throw new ArgumentOutOfRangeException(nPortNumber.ToString());
			m_nInitializePortValue = nPortNumber;
		}

		public DeviceAccessDT(int SchemaInstanceNumber)
		{
			AccessLevelSetToHighest = true;

			try
			{
				try
				{
					m_SchemaCreator = new SchemaCreator();
				}
				catch (OutOfMemoryException)
				{
					throw new Exception(PelreVoResource.cant_make_SchemCreator);
				}
				m_strInitializeInfo = "";
				m_nTimeOutValue = 0;
				m_nInitializePortValue = m_nConnectedPortValue = -1;
				m_nConnectedPortIsSI = -1;

				if (InitializeUsingSchemaNumber(SchemaInstanceNumber) != 0)
					throw new ArgumentOutOfRangeException(SchemaInstanceNumber.ToString());
			}
			catch
			{
				// Dispose before rethrowing so a half-built object does not keep COM resources
				// alive after its constructor fails.
				Dispose();
				throw;
			}
		}

		public DeviceAccessDT(string strHarmonyPath, int nPortNumber, eClientApp New_eClientApp)
			: base(New_eClientApp)
		{
			AccessLevelSetToHighest = true;

			try
			{
				try
				{
					m_SchemaCreator = new SchemaCreator();
				}
				catch (OutOfMemoryException)
				{
					throw new Exception(PelreVoResource.cant_make_SchemCreator);
				}
				m_strInitializeInfo = "";
				m_nTimeOutValue = 0;
				m_nInitializePortValue = m_nConnectedPortValue = -1;
				m_nConnectedPortIsSI = -1;

				if (Initialize(strHarmonyPath) != 0)
					throw new ArgumentOutOfRangeException(strHarmonyPath);

				if (nPortNumber >= DeviceAccess.PortCount)
					throw new ArgumentOutOfRangeException(nPortNumber.ToString());
				m_nInitializePortValue = nPortNumber;
			}
			catch
			{
				Dispose();
				throw;
			}
		}

		public DeviceAccessDT(int SchemaInstanceNumber, eClientApp New_eClientApp)
			: base(New_eClientApp)
		{
			AccessLevelSetToHighest = true;

			try
			{
				try
				{
					m_SchemaCreator = new SchemaCreator();
				}
				catch (OutOfMemoryException)
				{
					throw new Exception(PelreVoResource.cant_make_SchemCreator);
				}
				m_strInitializeInfo = "";
				m_nTimeOutValue = 0;
				m_nInitializePortValue = m_nConnectedPortValue = -1;
				m_nConnectedPortIsSI = -1;

				if (InitializeUsingSchemaNumber(SchemaInstanceNumber) != 0)
					throw new ArgumentOutOfRangeException(SchemaInstanceNumber.ToString());
			}
			catch
			{
				Dispose();
				throw;
			}
		}

		public DeviceAccessDT(int SchemaInstanceNumber, int DisplaySchemaInstanceNumber, eClientApp New_eClientApp)
			: base(New_eClientApp)
		{
			AccessLevelSetToHighest = true;

			try
			{
				try
				{
					m_SchemaCreator = new SchemaCreator();
				}
				catch (OutOfMemoryException)
				{
					throw new Exception(PelreVoResource.cant_make_SchemCreator);
				}
				m_strInitializeInfo = "";
				m_nTimeOutValue = 0;
				m_nInitializePortValue = m_nConnectedPortValue = -1;
				m_nConnectedPortIsSI = -1;

				if (InitializeUsingSchemaNumber(SchemaInstanceNumber, DisplaySchemaInstanceNumber) != 0)
					throw new ArgumentOutOfRangeException(SchemaInstanceNumber.ToString());
			}
			catch
			{
				Dispose();
				throw;
			}
		}

		/// <summary>
		/// Retreives product specification from the device
		/// 
		/// NOTE: Port Value is always ignored in this API
		/// </summary>
		/// <param name="eProtocol"></param>
		/// <returns></returns>
		public override int GetProtocol(out ProtocolFlags eProtocol)
		{
			// Clear the out value first so every early return leaves the caller with "no protocol"
			// rather than an unassigned flag.
			eProtocol = (ProtocolFlags)0;
			//check for dispose
			if (IsDisposed)
				return -1;

			// The start value is only a placeholder; it is replaced by the device's answer before
			// the switch reads it.
			int nProtocol = 100;
			bool multiDriveMode = false;

			// The protocol is always read through port 0, whatever port the caller is working
			// with, because the product protocol belongs to the device as a whole.
			PortDeviceInfo portInfo = GetPortInfo(0);
			if (portInfo == null)
				return -1;

			try
			{
				// A failed query returns -1 and leaves eProtocol at 0, so callers must check the
				// return code before trusting the flag.
				if (portInfo.GetProductProtocol(out nProtocol) != RADSDK_SUCCESS)
					return -1;

				// The device reports its protocol as a small integer code; each known code maps to
				// one ProtocolFlags value.
				switch (nProtocol)
				{
					case 0:
						eProtocol = ProtocolFlags.eCIP;
						return 0;
					case 1:
						eProtocol = ProtocolFlags.eDeviceNet;
						return 0;
					case 2:
						eProtocol = ProtocolFlags.eModbus;
						return 0;
					// Any code not listed here, including 3, still returns success but with no
					// protocol flag set.
					default:
						eProtocol = 0;
						return 0;
					case 4:
						eProtocol = ProtocolFlags.eRoot;
						return 0; //super device
					// Codes 5 and 6 both mean Profibus; the multi-drive state then decides which
					// Profibus flag is reported.
					case 5:
					case 6:
						// If the multi-drive state cannot be read, plain Profibus is reported
						// instead of failing the whole call.
						if (portInfo.GetMultiDriveModeState(out multiDriveMode) !=
						    RADSDK_SUCCESS)
							eProtocol = ProtocolFlags.eProfibus;
						else if (multiDriveMode)
							eProtocol = ProtocolFlags.eProfibusMultiDrive;
						else
							eProtocol = ProtocolFlags.eProfibus;
						return 0;
				}
			}
			catch (Exception e)
			{
				// Errors add to m_strLastError instead of replacing it, with a newline between
				// entries, so one string can hold several failures in a row.
				if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
				m_strLastError += e.Message;
				m_strLastError += string.Format(PelreVoResource.in_function, "DeviceAccessDT::GetProtocol()");
				// -2 means an exception was caught; -1 means disposed, no port, or a failed device
				// call.
				return -2;
			}
		}

		#region Parameter Value

		/// <summary>
		/// Retreives a parameter values on a drive
		/// 
		/// NOTE: RAParameter always maps to a displayable parameter (Type is always 0)
		/// </summary>
		/// <param name="nPortValue"></param>
		/// <param name="nParameterNumber"></param>
		/// <param name="nParameterValue"></param>
		/// <returns></returns>
		public override int GetParameterValue(int nPortValue, int nParameterNumber, out int nParameterValue)
		{
			nParameterValue = 0;
			//check for dispose
			if (IsDisposed)
				return -1;

			// A null result means the port has no parameter access, and the call returns -1.
			DeviceParameter Parameter = GetPort(nPortValue);
			uint value;
			if (Parameter != null)
			{
				try
				{
					int ret = Parameter.GetValue(nParameterNumber, out value);
					// The device gives an unsigned 32-bit value. It is reinterpreted bit for bit,
					// not range-checked, so 0xFFFFFFFF comes back as -1 and 0x80000000 as
					// int.MinValue.
					nParameterValue = unchecked((int)value);
					return ret;
				}
				catch (Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += Environment.NewLine + String.Format(PelreVoResource.in_function, "DeviceAccessDT::GetParameterValue()");
					return -2;
				}
			}
			return -1;
		}

		public override int GetParameterValue(ParameterID parameterID, out int nParameterValue)
		{
			nParameterValue = 0;
			//check for dispose
			if (IsDisposed)
				return -1;

			DeviceParameter Parameter = GetPort(parameterID.Port);
			uint value;
			if (Parameter != null)
			{
				try
				{
					// This overload passes the parameter Type through, so it can reach parameters
					// that are not of the displayable type 0.
					int ret = Parameter.GetValue(parameterID.Number, parameterID.Type, out value);
					nParameterValue = unchecked((int)value);
					return ret;
				}
				catch (Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += Environment.NewLine + String.Format(PelreVoResource.in_function, "DeviceAccessDT::GetParameterValue()");
					return -2;
				}
			}
			return -1;
		}

		/// <summary>
		/// Writes a parameter values on a drive
		/// 
		/// NOTE: RAParameter always maps to a displayable parameter (Type is always 0)
		/// </summary>
		/// <param name="nPortValue"></param>
		/// <param name="nParameterNumber"></param>
		/// <param name="nParameterValue"></param>
		/// <returns></returns>
		public override int SetParameterValue(int nPortValue, int nParameterNumber, int nParameterValue)
		{
			//check for dispose
			if (IsDisposed)
				return -1;

			// In read-only mode the write is refused with -1 and a message, before the device is
			// ever contacted.
			if (ReadOnlyMode == true)
			{
				if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
				m_strLastError += PelreVoResource.read_only;
				return -1;
			}

			DeviceParameter Parameter = GetPort(nPortValue);
			if (Parameter != null)
			{
				try
				{
					int ret = Parameter.SetValue(nParameterNumber, nParameterValue);
					return ret;
				}
				catch (Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += Environment.NewLine + String.Format(PelreVoResource.in_function, "DeviceAccessDT::SetParameterValue()");
					return -2;
				}
			}
			return -1;
		}

		public override int SetParameterValue(ParameterID parameterID, int nParameterValue)
		{
			//check for dispose
			if (IsDisposed)
				return -1;

			if (ReadOnlyMode == true)
			{
				if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
				m_strLastError += PelreVoResource.read_only;
				return -1;
			}

			DeviceParameter Parameter = GetPort(parameterID.Port);
			if (Parameter != null)
			{
				try
				{
					int ret = Parameter.SetValue(parameterID.Number, parameterID.Type, nParameterValue);
					return ret;
				}
				catch (Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += Environment.NewLine + String.Format(PelreVoResource.in_function, "DeviceAccessDT::SetParameterValue()");
					return -2;
				}
			}
			return -1;
		}

		#endregion

		#region Parameter Text

		/// <summary>
		/// Returns the engineer values of a parameter (ie Torque (Nm))
		/// 
		/// NOTE: RAParameter always maps to a displayable parameter (Type is always 0)
		/// 
		/// this version is not thread safe
		/// </summary>
		/// <param name="nPortValue"></param>
		/// <param name="nParameterNumber"></param>
		/// <param name="strParameterEngineerValue"></param>
		/// <returns></returns>
		public override int GetParameterEngineerValueString(int nPortValue, int nParameterNumber,
			out string strParameterEngineerValue)
		{
			// The out value is null on failure here, while the conversion methods below use an
			// empty string; callers must handle both.
			strParameterEngineerValue = null;
			//check for dispose
			if (IsDisposed)
				return -1;

			DeviceParameter Parameter = GetPort(nPortValue);
			if (Parameter != null)
			{
				try
				{
					int ret = Parameter.GetParameterStringValue(nParameterNumber, out strParameterEngineerValue);
					return ret;
				}
				catch (Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += Environment.NewLine + String.Format(PelreVoResource.in_function,
					                                                      "DeviceAccessDT::GetParameterStringValue()");
					return -2;
				}
			}
			return -1;
		}

		/// <summary>
		/// Returns the engineer value of parameter and index
		/// </summary>
		/// <param name="parameterID"></param>
		/// <param name="strParameterEngineerValue"></param>
		/// <returns></returns>
		public override int GetParameterEngineerValueString(ParameterID parameterID, out string strParameterEngineerValue)
		{
			strParameterEngineerValue = null;
			//check for dispose
			if (IsDisposed)
				return -1;

			DeviceParameter Parameter = GetPort(parameterID.Port);
			if (Parameter != null)
			{
				try
				{
					int ret = Parameter.GetParameterStringValue(parameterID.Number, parameterID.Type, out strParameterEngineerValue);
					return ret;
				}
				catch (Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += Environment.NewLine + String.Format(PelreVoResource.in_function,
																		  "DeviceAccessDT::GetParameterStringValue()");
					return -2;
				}
			}
			return -1;
		}

		/// <summary>
		/// Set the engineer values of a parameter (ie Torque (Nm))
		/// 
		/// NOTE: RAParameter always maps to a displayable parameter (Type is always 0)
		/// 
		/// this version is not thread safe
		/// </summary>
		/// <param name="nPortValue"></param>
		/// <param name="nParameterNumber"></param>
		/// <param name="strParameterEngineerValue"></param>
		/// <returns></returns>
		public override int SetParameterEngineerValueString(int nPortValue, int nParameterNumber, string strParameterEngineerValue)
		{
			//check for dispose
			if (IsDisposed)
				return -1;

			if (ReadOnlyMode == true)
			{
				if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
				m_strLastError += PelreVoResource.read_only;
				return -1;
			}

			DeviceParameter Parameter = GetPort(nPortValue);
			if (Parameter != null)
			{
				try
				{
					int ret = Parameter.SetParameterStringValue(nParameterNumber, strParameterEngineerValue);
					return ret;
				}
				catch (Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += Environment.NewLine + String.Format(PelreVoResource.in_function, "DeviceAccessDT::SetParameterStringValue()");
					return -2;
				}
			}
			return -1;
		}

		public override int SetParameterEngineerValueString(ParameterID parameterID,
			string strParameterEngineerValue)
		{
			//check for dispose
			if (IsDisposed)
				return -1;

			if (ReadOnlyMode == true)
			{
				if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
				m_strLastError += PelreVoResource.read_only;
				return -1;
			}

			DeviceParameter Parameter = GetPort(parameterID.Port);
			if (Parameter != null)
			{
				try
				{
					int ret = Parameter.SetParameterStringValue(parameterID.Number, parameterID.Type, strParameterEngineerValue);
					return ret;
				}
				catch (Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += Environment.NewLine + String.Format(PelreVoResource.in_function, "DeviceAccessDT::SetParameterStringValue()");
					return -2;
				}
			}
			return -1;
		}

		/// <summary>
		/// Convert internal value into the appropriate parameter's engineer value string
		/// 
		/// NOTE: RAParameter always maps to a displayable parameter (Type is always 0)
		/// 
		/// this version is not thread safe
		/// </summary>
		/// <param name="nPortValue"></param>
		/// <param name="nParameterNumber"></param>
		/// <param name="nParameterValue"></param>
		/// <param name="strParameterEngineerValue"></param>
		/// <returns></returns>
		public override int ConvertParameterInternalValueToEngineer(int nPortValue, int nParameterNumber, int nParameterValue, out string strParameterEngineerValue)
		{
			strParameterEngineerValue = "";
			//check for dispose
			if (IsDisposed)
				return -1;

			DeviceParameter Parameter = GetPort(nPortValue);
			if (Parameter != null)
			{
				try
				{
					int ret = Parameter.ConvertParameterInternalValueToEngineer(nParameterNumber, nParameterValue, out strParameterEngineerValue);
					return ret;
				}
				catch (Exception e)
				{
          if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
          m_strLastError += e.Message;
          m_strLastError += Environment.NewLine + String.Format(PelreVoResource.in_function, "DeviceAccessDT::ConvertParameterInternalValueToEngineer()");
					return -2;
				}
			}
			return -1;
		}

		/// <summary>
		/// Convert internal value into the appropriate parameter's engineer value string
		/// </summary>
		/// <param name="parameterID"></param>
		/// <param name="nParameterValue"></param>
		/// <param name="strParameterEngineerValue"></param>
		/// <returns></returns>
		public override int ConvertParameterInternalValueToEngineer(ParameterID parameterID, int nParameterValue, out string strParameterEngineerValue)
		{
			strParameterEngineerValue = "";
			//check for dispose
			if (IsDisposed)
				return -1;

			DeviceParameter Parameter = GetPort(parameterID.Port);
			if (Parameter != null)
			{
				try
				{
					int ret = Parameter.ConvertParameterInternalValueToEngineer(parameterID.Number, parameterID.Type, nParameterValue, out strParameterEngineerValue);
					return ret;
				}
				catch (Exception e)
				{
          if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
          m_strLastError += e.Message;
          m_strLastError += Environment.NewLine + String.Format(PelreVoResource.in_function, "DeviceAccessDT::ConvertParameterInternalValueToEngineer()");
					return -2;
				}
			}
			return -1;
		}

		/// <summary>
		/// Convert parameter internal indirect or reference value into its zero text representation
		/// (If parameter doesn't reference a file or list, then it just returns a text representation of the value)
		/// </summary>
		/// <param name="parameterID"></param>
		/// <param name="strParameterEngineerValue"></param>
		/// <returns></returns>
		public override int ReadZeroText(ParameterID parameterID, out string strParameterEngineerValue)
		{
			strParameterEngineerValue = "";
			//check for dispose
			if (IsDisposed)
				return -1;

			DeviceParameter Parameter = GetPort(parameterID.Port);
			if (Parameter != null)
			{
				try
				{
					// Text kind 0 asks for the zero text. A parameter that refers to no file or
					// list still gets a plain text form of its value.
					int ret =
						Parameter.ConvertIndirectOrReferenceInternalToText(parameterID.Number, parameterID.Type, 0 /* 0-zero text */, out strParameterEngineerValue);
					return ret;
				}
				catch (Exception e)
				{
          if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
          m_strLastError += e.Message;
          m_strLastError += Environment.NewLine + String.Format(PelreVoResource.in_function, "DeviceAccessDT::ReadZeroText()");
					return -2;
				}
			}
			return -1;
		}

		/// <summary>
		/// Convert parameter internal indirect or reference value into its disabled text representation
		/// (If parameter doesn't reference a file or list, then it just returns a text representation of the value)
		/// </summary>
		/// <param name="parameterID"></param>
		/// <param name="strParameterEngineerValue"></param>
		/// <returns></returns>
		public override int ReadDisabledText(ParameterID parameterID, out string strParameterEngineerValue)
		{
			strParameterEngineerValue = "";
			//check for dispose
			if (IsDisposed)
				return -1;

			DeviceParameter Parameter = GetPort(parameterID.Port);
			if (Parameter != null)
			{
				try
				{
					int ret =
						Parameter.ConvertIndirectOrReferenceInternalToText(parameterID.Number, parameterID.Type, 0 /* 0-zero text */, out strParameterEngineerValue);
					return ret;
				}
				catch (Exception e)
				{
          if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
          m_strLastError += e.Message;
          m_strLastError += Environment.NewLine + String.Format(PelreVoResource.in_function, "DeviceAccessDT::ReadDisabledText()");
					return -2;
				}
			}
			return -1;
		}

		/// <summary>
		/// Convert parameter's engineer string value to internal value
		/// 
		/// NOTE: RAParameter always maps to a displayable parameter (Type is always 0)
		/// 
		/// this version is not thread safe
		/// </summary>
		/// <param name="nPortValue"></param>
		/// <param name="nParameterNumber"></param>
		/// <param name="strParameterEngineerValue"></param>
		/// <param name="nParameterValue"></param>
		/// <returns></returns>
		public override int ConvertParameterEngineerValueStringToInternal(int nPortValue, int nParameterNumber, string strParameterEngineerValue, out int nParameterValue)
		{
			nParameterValue = 0;
			//check for dispose
			if (IsDisposed)
				return -1;

			DeviceParameter Parameter = GetPort(nPortValue);
			if (Parameter != null)
			{
				try
				{
					int ret = Parameter.ConvertParameterEngineerValueStringToInternal(nParameterNumber, strParameterEngineerValue, out nParameterValue);
					return ret;
				}
				catch (Exception e)
				{
          if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
          m_strLastError += e.Message;
          m_strLastError += Environment.NewLine + String.Format(PelreVoResource.in_function, "DeviceAccessDT::ConvertParameterEngineerValueStringToInternal()");
					return -2;
				}
			}
			return -1;
		}

		/// <summary>
		/// Convert parameter's engineer string value to internal value
		/// </summary>
		/// <param name="parameterID"></param>
		/// <param name="strParameterEngineerValue"></param>
		/// <param name="nParameterValue"></param>
		/// <returns></returns>
		public override int ConvertParameterEngineerValueStringToInternal(ParameterID parameterID, string strParameterEngineerValue, out int nParameterValue)
		{
			nParameterValue = 0;
			//check for dispose
			if (IsDisposed)
				return -1;

			DeviceParameter Parameter = GetPort(parameterID.Port);
			if (Parameter != null)
			{
				try
				{
					int ret = Parameter.ConvertParameterEngineerValueStringToInternal(parameterID.Number, parameterID.Type, strParameterEngineerValue, out nParameterValue);
					return ret;
				}
				catch (Exception e)
				{
          if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
          m_strLastError += e.Message;
          m_strLastError += Environment.NewLine + String.Format(PelreVoResource.in_function, "DeviceAccessDT::ConvertParameterEngineerValueStringToInternal()");
					return -2;
				}
			}
			return -1;
		}

		#endregion

		#region Parameter Link

		/// <summary>
		/// Retreives the specified parameter's link value
		/// 
		/// NOTE: RAParameter always maps to a displayable parameter (Type is always 0)
		/// </summary>
		/// <param name="nPortValue"></param>
		/// <param name="nParameterNumber"></param>
		/// <param name="nLinkValue"></param>
		/// <returns></returns>
		public override int GetParameterLinkValue(int nPortValue, int nParameterNumber, out int nLinkValue)
		{
			// -1 is the link value reported whenever no link could be read, including when the
			// object is disposed or the port is missing.
			nLinkValue = -1;

			//check for dispose
			if (IsDisposed)
				return -1;

			DeviceParameter Parameter = GetPort(nPortValue);
			if (Parameter != null)
			{
				try
				{
					int ret = Parameter.GetLinkValue(nParameterNumber, out nLinkValue);
					return ret;
				}
				catch (Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += Environment.NewLine + String.Format(PelreVoResource.in_function, "DeviceAccessDT::GetParameterLinkValue()");
					return -2;
				}
			}
			return -1;
		}

		/// <summary>
		/// Get parameter link by parameter ID
		/// </summary>
		/// <param name="parameterID"></param>
		/// <param name="nLinkValue"></param>
		/// <returns></returns>
		public override int GetParameterLinkValue(ParameterID parameterID, out int nLinkValue)
		{
			nLinkValue = -1;

			//check for dispose
			if (IsDisposed)
				return -1;

			DeviceParameter Parameter = GetPort(parameterID.Port);
			if (Parameter != null)
			{
				try
				{
					int ret = Parameter.GetLinkValue(parameterID.Number, parameterID.Type, out nLinkValue);
					return ret;
				}
				catch (Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += Environment.NewLine + String.Format(PelreVoResource.in_function, "DeviceAccessDT::GetParameterLinkValue()");
					return -2;
				}
			}
			return -1;
		}

		/// <summary>
		/// Sets the specified parameter's link value
		/// 
		/// NOTE: RAParameter always maps to a displayable parameter (Type is always 0)
		/// </summary>
		/// <param name="nPortValue"></param>
		/// <param name="nParameterNumber"></param>
		/// <param name="nSinkValue"></param>
		/// <returns></returns>
		public override int SetParameterLinkValue(int nPortValue, int nParameterNumber, int nSinkValue)
		{
			//check for dispose
			if (IsDisposed)
				return -1;

			if (ReadOnlyMode == true)
			{
				if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
				m_strLastError += PelreVoResource.read_only;
				return -1;
			}

			DeviceParameter Parameter = GetPort(nPortValue);
			if (Parameter != null)
			{
				try
				{
					// nSinkValue is passed to the device as the new link target for this
					// parameter.
					int ret = Parameter.SetLinkValue(nParameterNumber, nSinkValue);
					return ret;
				}
				catch (Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += Environment.NewLine + String.Format(PelreVoResource.in_function, "DeviceAccessDT::SetParameterLinkValue()");
					return -2;
				}
			}
			return -1;
		}

		
		public override int SetParameterLinkValue(ParameterID parameterID, int nSinkValue)
		{
			//check for dispose
			if (IsDisposed)
				return -1;

			if (ReadOnlyMode == true)
			{
				if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
				m_strLastError += PelreVoResource.read_only;
				return -1;
			}

			DeviceParameter Parameter = GetPort(parameterID.Port);
			if (Parameter != null)
			{
				try
				{

					int ret = Parameter.SetLinkValue(parameterID.Number, parameterID.Type, nSinkValue);
					return ret;
				}
				catch (Exception e)
				{
					if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
					m_strLastError += e.Message;
					m_strLastError += Environment.NewLine + String.Format(PelreVoResource.in_function, "DeviceAccessDT::SetParameterLinkValue()");
					return -2;
				}
			}
			return -1;
		}
		#endregion

		#region Generic service

		/// <summary>
		/// send a generic service to the device
		/// 
		/// NOTE:  Must call Open() before using
		/// </summary>
		/// <param name="nPortValue">the port number to send the service to</param>
		/// <param name="nService">the service to perform</param>
		/// <param name="nClass">the class the service is related to</param>
		/// <param name="nInstance">the service instance</param>
		/// <param name="nAttribute">the service attribute</param>
		/// <param name="DataArray">the service data to send, or the result of the service</param>
		/// <param name="nDataSize">the size of the data</param>
		/// <returns>0 (NOTE:  it can be values other than 0</returns>
		public override int SendGeneric(int nPortValue, int nService, int nClass, int nInstance, int nAttribute, ref byte[] DataArray, ref int nDataSize)
		{
			//check for dispose
			if (IsDisposed)
				return -1;

			// Read-only mode blocks only SET services; GET and other services are still sent.
			if ((ReadOnlyMode == true) && (nService == (int)RAService.SET))
			{
				if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
				m_strLastError += PelreVoResource.read_only;
				return -1;
			}

			// The port lookup may return null; each branch below checks for that and fails without
			// throwing.
			DeviceFaultAlarmWarningAccess PortFAWAcess = GetPortFaultAlarmWarningAccess(nPortValue);

			if (nService == (int)RAService.SET)
			{
				// A SET sends only the first nDataSize bytes of DataArray. If nDataSize is larger
				// than the array, Write throws and the call returns -2.
				MemoryStream newDataStream = new MemoryStream(nDataSize);
				try
				{
          newDataStream.Write(DataArray, 0, nDataSize);
				}
				catch (Exception e)
				{
          if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
          m_strLastError += e.Message;
          m_strLastError += String.Format(PelreVoResource.in_function, "DeviceAccessDT::SendGeneric()");
					return -2;
				}

				if (PortFAWAcess != null)
				{
					try
					{
						// The device's own return code is passed back unchanged on a SET.
						return PortFAWAcess.SetGenericDataStream(nClass, nInstance, nAttribute, newDataStream);
					}
					catch (Exception e)
					{
						if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
						m_strLastError += e.Message;
						m_strLastError += String.Format(PelreVoResource.in_function, "DeviceAccessDT::SendGeneric() SET");
						return -2;
					}
				}
				return -1;
			}
			else
			{
				int ret = -1;
				long length = 0;
				Stream newDataStream = null;
				if (PortFAWAcess != null)
				{
					try
					{
						// A positive nDataSize on a GET means DataArray holds request data sent
						// along with the read. With zero or less the read is sent without data.
						if (nDataSize > 0)
							ret = PortFAWAcess.GetGenericDataStreamWithData(nClass, nInstance, nAttribute, nDataSize, DataArray, out newDataStream);
						else
							ret = PortFAWAcess.GetGenericDataStream(nClass, nInstance, nAttribute, out newDataStream);
					}
					catch (Exception e)
					{

						if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
						m_strLastError += e.Message;
						m_strLastError += String.Format(PelreVoResource.in_function, "DeviceAccessDT::SendGeneric() GET");
						return -2;
					}

					if (newDataStream == null)
						return -1;

					if (newDataStream.GetType() == null)
						return -1;

					length = newDataStream.Length;
					// An empty reply counts as a failure (-2), even when the device call itself
					// succeeded.
					if (length == 0)
						return -2;

					// On return nDataSize holds the reply length, not the request size. For
					// example, a 4-byte request that gets a 12-byte reply leaves nDataSize at 12.
					nDataSize = Convert.ToInt32(length);

					// The caller's array is replaced only when the reply will not fit. A larger
					// array is kept, so bytes past nDataSize can be left over from before.
					if (nDataSize > DataArray.Length)
					{
						DataArray = new byte[nDataSize];
					}

					// The reply is read into a scratch buffer the size of DataArray and then
					// copied over the whole array.
					byte[] temp = new byte[DataArray.GetLength(0)];

					try
					{
						// Rewind first, because the stream's position after the device call is not
						// relied on.
						newDataStream.Seek(0, SeekOrigin.Begin);

						if (temp != null)
						{
							ret = newDataStream.Read(temp, 0, nDataSize);
							System.Array.Copy(temp, 0, DataArray, 0, temp.GetLength(0));
						}
						else
							ret = newDataStream.Read(DataArray, 0, nDataSize);

						// Trace.Assert shows a message if fewer bytes were read than the stream
						// length reported; the call still goes on and returns 0.
						Trace.Assert(ret == nDataSize, "Check Size Returned", "Size of the array is inconsistence");
					}
					catch (Exception e)
					{
						if (m_strLastError.Length > 0) m_strLastError += Environment.NewLine;
						m_strLastError += e.Message;
						m_strLastError += String.Format(PelreVoResource.in_function, "DeviceAccessDT::SendGeneric() GET");
						// Close the reply stream on this error path too, since the normal close
						// below is skipped by the early return.
						newDataStream.Close();
						return -2;
					}

					newDataStream.Close();
					return 0;
				}
				// Without fault/alarm/warning access for the port, a GET fails with -2. A SET in
				// the same case returns -1.
				return -2;
			}
		}

		#endregion
	}
}
