/*
 * Exposes a DSI node through the DeviceAccessUdc4 integer-result contract, where 0 means success
 * and a negative value means failure. The constructor walks every port module once and files each
 * module's capability classes (device info, DPI extensions, parameters, diagnostics, control I/O,
 * file groups) into per-port sorted lists. The public overrides look up the class they need
 * through the internal Get* helpers, which also reject calls after disposal, and then read or
 * write it synchronously. When a device read or write reports failure, its message is stored in
 * m_strLastError before -1 is returned. A failed lookup returns -1 without touching
 * m_strLastError.
 */
using System; 
using System.Collections.Generic; 
using System.Globalization; 
using System.Linq; 
using System.Windows; 
using System.Windows.Controls; 
using System.Windows.Interop; 
using ZenmeTro; 
using LORLEVEX.Framework; 
using LORLEVEX.Framework.Interfaces; 
using LORLEVEX.Framework.UI; 
using LORLEVEX.Model.Core; 
using LORLEVEX.Model.DSI; 
using LORLEVEX.Model.DSI.ControlIo; 
using LORLEVEX.Model.DSI.DeviceInfo; 
using LORLEVEX.Model.DSI.DeviceLanguage; 
using LORLEVEX.Model.DSI.Diagnostics; 
using LORLEVEX.Model.DSI.DpiExtensions; 
using LORLEVEX.Model.DSI.FileGroups; 
using LORLEVEX.Model.DSI.Faults; 
using LORLEVEX.Model.DSI.Node; 
using LORLEVEX.Model.DSI.Parameters; 
using LORLEVEX.Model.StdDrive; 
using LORLEVEX.Model.StdDrive.ControlIo; 
using LORLEVEX.Model.StdDrive.DeviceInfo; 
using LORLEVEX.Model.StdDrive.Node; 
using LORLEVEX.Model.StdDrive.Parameters; 
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter; 
using LORLEVEX.ParameterComponents.View; 
using LORLEVEX.ParameterComponents.ViewModel; 
using LORLEVEX.Utilities; 
using LORLEVEX.Utilities.Message; 
using LORLEVEX.Utilities.WPF; 

namespace LORLEVEX.DrvApi 
{ 
	/// <summary>
	/// Every port-keyed lookup in this class depends on the lists filled in the constructor. A port
	/// whose module lacks a capability class has no key in that class's list, so lookups for that
	/// port fail with -1.
	/// </summary>
	public class DeviceAccessUdc4Dsi : DeviceAccessUdc4 
	{ 
		#region Member Variables 
		
		/// <summary>
		/// The base node seen as a DSI node. The constructor throws if the cast fails, so this is
		/// never null afterwards.
		/// </summary>
		internal IDsiNode m_DsiNode; 
		/// <summary>
		/// Port modules keyed by byte port number. GetModule and GetFaults range-check an int port
		/// to 0..255 before casting so that, for example, 256 cannot wrap to port 0.
		/// </summary>
		internal IReadOnlyDictionary<byte, IDsiModule> m_PortModule; 
		/// <summary>
		/// Port number to device-info class. Only ports whose module carries that class have a key,
		/// and GetPortsInUse returns these keys in ascending order.
		/// </summary>
		internal SortedList<int, IDsiDeviceInfoClass> m_PortDeviceInfo; 
		internal SortedList<int, IDsiDpiExtensionsClass> m_PortDpiExtensions; 
		internal SortedList<int, IDsiParametersClass> m_PortParameters; 
		internal SortedList<int, IDsiDiagnosticsClass> m_PortDiagnostics; 
		internal SortedList<int, IDsiControlIoClass> m_PortNetworkIo; 
		internal SortedList<int, IDsiFileGroupsClass> m_PortFileGroup; 
		/// <summary>
		/// Acquisition-update objects handed out by GetNewAcquisitionUpdate. Each one removes
		/// itself from this list through its Disposed event.
		/// </summary>
		protected List<IRAAcquisitionUpdate> m_UpdateClasses = new List<IRAAcquisitionUpdate>(); 
		#endregion 

		#region Constructor 
		/// <summary>
		/// The base constructor sets up m_BaseNode and m_BaseModule, which are read here. Only a
		/// DSI node is accepted.
		/// </summary>
		public DeviceAccessUdc4Dsi(IModule module, eClientApp clientApp) : base(module, clientApp) 
		{ 
			m_DsiNode = m_BaseNode as IDsiNode; 
			if (m_DsiNode == null) 
			{ 
				throw new Exception(); 
			} 
			m_PortModule = m_DsiNode.Ports; 
			m_PortDeviceInfo = new SortedList<int, IDsiDeviceInfoClass>(); 
			m_PortDpiExtensions = new SortedList<int, IDsiDpiExtensionsClass>(); 
			m_PortParameters = new SortedList<int, IDsiParametersClass>(); 
			m_PortDiagnostics = new SortedList<int, IDsiDiagnosticsClass>(); 
			m_PortNetworkIo = new SortedList<int, IDsiControlIoClass>(); 
			m_PortFileGroup = new SortedList<int, IDsiFileGroupsClass>(); 
			// Each TryGetValue asks the module's data for one capability type, so one port can
			// appear in any subset of the six lists. The byte key widens to an int key.
			foreach (var node in m_PortModule) 
			{ 
				IDsiDeviceInfoClass deviceInfo; 
				if (node.Value.Data.TryGetValue(out deviceInfo)) 
					m_PortDeviceInfo.Add(node.Key, deviceInfo); 
				IDsiDpiExtensionsClass dpiExtensions; 
				if (node.Value.Data.TryGetValue(out dpiExtensions)) 
					m_PortDpiExtensions.Add(node.Key, dpiExtensions); 
				IDsiParametersClass parameters; 
				if (node.Value.Data.TryGetValue(out parameters)) 
					m_PortParameters.Add(node.Key, parameters); 
				IDsiDiagnosticsClass diagnostics; 
				if (node.Value.Data.TryGetValue(out diagnostics)) 
					m_PortDiagnostics.Add(node.Key, diagnostics); 
				IDsiControlIoClass networkIo; 
				if (node.Value.Data.TryGetValue(out networkIo)) 
					m_PortNetworkIo.Add(node.Key, networkIo); 
				IDsiFileGroupsClass groups; 
				if (node.Value.Data.TryGetValue(out groups)) 
					m_PortFileGroup.Add(node.Key, groups); 
			} 
		} 
		#endregion 

		/// <summary>
		/// Resolves the port of the module this object was built for. If the node reports no port,
		/// the out value is -1 and the method returns -1, so callers can check either one.
		/// </summary>
		public override int GetPortValue(out int InitializePortValue) 
		{ 
			byte? port = m_DsiNode.GetPort(m_BaseModule); 
			if (port.HasValue) 
				InitializePortValue = port.Value; 
			else 
				InitializePortValue = -1; 

			if (InitializePortValue < 0) 
				return -1; 
			return 0; 
		} 

		/// <summary>
		/// Reads the raw internal value from the device synchronously. An unknown parameter returns
		/// -1 without an error message, while a failed read stores the device message.
		/// </summary>
		public override int GetParameterValue(ParameterID pid, out int nParameterValue) 
		{ 
			nParameterValue = default(int); 
			IDsiParameterItem parameter; 
			if (!GetParDiag(pid, out parameter)) 
				return -1; 
			var result = parameter.InternalValue.SynchronousRead(); 
			if (!result.Result.IsSuccess()) 
			{ 
				m_strLastError = result.Result.Message; 
				return -1; 
			} 
			nParameterValue = result.Data.Value.Value; 
			return 0; 
		} 

		/// <summary>
		/// The cast to ushort keeps only the low 16 bits. For example, -1 becomes 65535 and 70000
		/// becomes 4464, so signed values reach the device as their two's-complement 16-bit
		/// pattern. The parameter's own descriptor type goes with the raw value so the device data
		/// is typed correctly.
		/// </summary>
		public override int SetParameterValue(ParameterID pid, int nParameterValue) 
		{ 
			IDsiParameterItem parameter; 
			if (!GetParDiag(pid, out parameter)) 
				return -1; 
			var result = parameter.InternalValue.SynchronousWrite(new DsiInternalValue((ushort)nParameterValue, parameter.Descriptor.Data.Value.ParameterType)); 
			if (!result.IsSuccess()) 
			{ 
				m_strLastError = result.Message; 
				return -1; 
			} 
			return 0; 
		} 

		/// <summary>
		/// Reads the scaled (engineering) value, which comes back as text.
		/// </summary>
		public override int GetParameterEngineerValueString(ParameterID pid, out string strParameterEngineerValue) 
		{ 
			strParameterEngineerValue = string.Empty; 
			IDsiParameterItem parameter; 
			if (!GetParDiag(pid, out parameter)) 
				return -1; 
			var result = parameter.ScaledValue.SynchronousRead(); 
			if (!result.Result.IsSuccess()) 
			{ 
				m_strLastError = result.Result.Message; 
				return -1; 
			} 
			switch (parameter.Descriptor.Data.Value.ParameterType) 
			{ 
				// For enum and boolean parameters every space is removed from the text, so a label
				// such as "Not Active" comes back as "NotActive". Text for all other types is
				// returned unchanged.
				case DsiParameterType.ValueEnum: 
				case DsiParameterType.Boolean: 
					strParameterEngineerValue = result.Data.String.Replace(" ", string.Empty); 
					break; 
				default: 
					strParameterEngineerValue = result.Data.String; 
					break; 
			} 
			return 0; 
		} 

		/// <summary>
		/// Works in two steps. The string is first parsed into the scaled value's data type,
		/// stamped with the current UTC time, and a parse failure stops the method before anything
		/// is written. Only then is the parsed value written.
		/// </summary>
		public override int SetParameterEngineerValueString(ParameterID pid, string strParameterEngineerValue) 
		{ 
			IDsiParameterItem parameter; 
			if (!GetParDiag(pid, out parameter)) 
				return -1; 
			var result = DataExtensions.TryGetData(parameter.ScaledValue, strParameterEngineerValue, DateTime.UtcNow, out var val); 
			if (!result.IsSuccess()) 
			{ 
				m_strLastError = result.Message; 
				return -1; 
			} 
			result = parameter.ScaledValue.SynchronousWrite(val.Value); 
			if (!result.IsSuccess()) 
			{ 
				m_strLastError = result.Message; 
				return -1; 
			} 
			return 0; 
		} 

		/// <summary>
		/// Converts without talking to the device. The given raw value is wrapped as internal data
		/// for this parameter and run through the parameter's own internal-to-scaled conversion.
		/// Enum and boolean text has its spaces stripped, the same way
		/// GetParameterEngineerValueString does.
		/// </summary>
		public override int ConvertParameterInternalValueToEngineer(ParameterID pid, int nParameterValue, out string strParameterEngineerValue) 
		{ 
			strParameterEngineerValue = string.Empty; 
			IDsiParameterItem parameter; 
			if (!GetParDiag(pid, out parameter)) 
				return -1; 
			var internalValue = new DsiInternalValue((ushort)nParameterValue, parameter.Descriptor.Data.Value.ParameterType); 
			var fullInternal = parameter.GetFullInternalData(internalValue, false, DateTime.UtcNow); 
			var scaledValue = parameter.ConvertInternalToScaled(fullInternal, false); 
			switch (parameter.Descriptor.Data.Value.ParameterType) 
			{ 
				case DsiParameterType.ValueEnum: 
				case DsiParameterType.Boolean: 
					strParameterEngineerValue = scaledValue.String.Replace(" ", string.Empty); 
					break; 
				default: 
					strParameterEngineerValue = scaledValue.String; 
					break; 
			} 
			return 0; 
		} 

		/// <summary>
		/// The reverse of the method above. The text is parsed as a scaled value and then converted
		/// to internal.
		/// </summary>
		public override int ConvertParameterEngineerValueStringToInternal(ParameterID pid, string strParameterEngineerValue, out int nParameterValue) 
		{ 
			nParameterValue = 0; 
			IDsiParameterItem parameter; 
			if (!GetParDiag(pid, out parameter)) 
				return -1; 
			var result = parameter.TryParseScaled(strParameterEngineerValue, DateTime.UtcNow, out var scaledValue); 
			if (!result.IsSuccess()) 
			{ 
				m_strLastError = result.Message; 
				return -1; 
			} 
			// Success is judged by whether a value came back, not by the result code. A null datum
			// or a null value is treated as failure, and the conversion's message is recorded.
			result = parameter.TryConvertScaledToInternal(scaledValue, false, out var val); 
			if (val == null || val.Value == null) 
			{ 
				m_strLastError = result.Message; 
				return -1; 
			} 
			nParameterValue = val.Value.Value; 
			return 0; 
		} 

		/// <summary>
		/// Sends a raw DPI request to a port and returns the reply payload. DataArray and nDataSize
		/// are inputs on entry and are replaced by the reply on success.
		/// </summary>
		public override int SendGeneric(int nPortValue, bool bPortIsVirtual, int nService, int nClass, int nInstance, int nAttribute, ref byte[] DataArray, ref int nDataSize) 
		{ 
			List<byte> data = new List<byte>(); 
			// Only the first nDataSize bytes are sent. With a 10-byte array and nDataSize 4, bytes
			// 4..9 are dropped. If nDataSize is larger than the array, the whole array is sent. If
			// nDataSize is zero or negative, no service data is sent.
			if (nDataSize > 0) 
			{ 
				data.AddRange(DataArray); 
				if (nDataSize < data.Count) 
					data.RemoveRange(nDataSize, data.Count - nDataSize); 
			} 

			// nService 0 selects a get, and any other value selects a set. The byte and ushort
			// casts keep only the low bits, so class, instance and attribute numbers outside those
			// ranges wrap.
			DpiMessage message = new DpiMessage() 
			{ 
				Path = DpiParsing.GetMessagePath((byte)nPortValue, bPortIsVirtual), 
				ServiceType = (nService == 0) ? DpiService.DpiGet : DpiService.DpiSet, 
				Priority = MessagePriority.Low, 
				ClassNumber = (byte)nClass, 
				InstanceNumber = (ushort)nInstance, 
				AttributeNumber = (byte)nAttribute, 
				ServiceData = data.ToArray() 
			}; 
			var result2 = m_DsiNode.SendGeneric(message); 
			if (!result2.Result.IsSuccess()) 
			{ 
				m_strLastError = result2.Result.Message; 
				return -1; 
			} 
			int offsetAfter = 0; 
			// InterpretBaseDpi checks the reply's base status and moves offsetAfter past the
			// leading bytes it consumed. Everything from that offset to the end is the payload.
			var result = DpiParsing.InterpretBaseDpi(result2, ref offsetAfter); 
			if (!result.IsSuccess()) 
			{ 
				m_strLastError = result.Message; 
				return -1; 
			} 
			// The payload length is the reply length minus the consumed offset. For example, a
			// 12-byte reply with offsetAfter 4 gives nDataSize 8, and DataArray receives reply
			// bytes 4..11.
			nDataSize = result2.Data.Length - offsetAfter; 
			DataArray = new byte[nDataSize]; 
			int k = 0; 
			for (int i = offsetAfter; i < result2.Data.Length; i++) 
			{ 
				DataArray[k] = result2.Data[i]; 
				k++; 
			} 
			return 0; 
		} 

		/// <summary>
		/// Maps the device-info support flags onto the generic option bits. Virtual ports and ports
		/// without device info fail, and so do modules whose id is not a DsiId.
		/// </summary>
		public override int GetPortDeviceSupportBits(int nPortValue, bool bVirtual, out ProductOptionSupportBits supportBits) 
		{ 
			supportBits = new ProductOptionSupportBits(); 
			if (bVirtual) 
				return -1; 
			IDsiDeviceInfoClass di; 
			if (!GetDeviceInfo(nPortValue, out di)) 
				return -1; 
			DsiId dsiId = di.Owner.ModuleId as DsiId; 
			if (dsiId == null) 
				return -1; 
			// Only diagnostics, flash, boot mode, reset and routing come from the device flags.
			// Fault data and group class are reported as supported for every DSI device, and every
			// other option is reported as unsupported.
			DsiSupportBits modes = di.SupportBits.Data.Value; 
			supportBits = new ProductOptionSupportBits() 
			{ 
				AlarmClassSupported = false, 
				AlarmDataSupported = false, 
				ApplicationSetClassSupported = false, 
				BitEnumClassSupported = false, 
				CommonLogicStatusRedefSupported = false, 
				ConfigurationClassSupported = false, 
				CustomDeviceFunctionSupported = false, 
				DeviceIsPeripheral = dsiId.FamilyCode == 0 || dsiId.FamilyCode == 255, 
				DeviceSerialNumberSupported = false, 
				DiagnosticClassSupported = modes.HasFlag(DsiSupportBits.Diagnostics), 
				DPI_FunctionKeySupported = false, 
				DPI_LED_StatusSupported = false, 
				DPI_LimitsSupported = false, 
				EnumClassSupported = false, 
				ExtendedOptionBitsSupported = false, 
				FamilyCodeListSupported = false, 
				FaultDataSupported = true, 
				FlashClassSupported = modes.HasFlag(DsiSupportBits.Flash), 
				FlashObjectSupportsStatus = false, 
				FW_UUID_Supported = false, 
				GroupClassSupported = true, 
				HelpTextClassSupported = false, 
				InBootMode = modes.HasFlag(DsiSupportBits.BootMode), 
				LanguageCodeListSupported = false, 
				LinkTableSupported = false, 
				LoBit27_DPI_Bit27 = false, 
				LongHelpTextSupported = false, 
				MFG_DataClassSupported = false, 
				MultipleUserSetsSupported = false, 
				MV_StartupSelectionSupported = false, 
				MV_StartupUsesConditionals = false, 
				MVStartupClassSupported = false, 
				NVS_CommandSelectSupported = false, 
				NVS_RecallRequired = false, 
				NVS_SaveRequired = false, 
				OnlyAlarmInst1Supported = false, 
				OnlyFaultInst1Supported = false, 
				ParameterAccess_PW_Supported = false, 
				ParameterAliasSupported = false, 
				ParameterErrorClassSupported = false, 
				ParameterMax_PW_ValSupported = false, 
				PasswordClassSupported = false, 
				PeripheralCtrlSourceSelParam = false, 
				PeripheralRefFdbkSupported = false, 
				ProcessDisplayBarGraphSupported = false, 
				ProcessDisplayClassSupported = false, 
				RealTimeClockSupported = false, 
				ResetCommandSupported = modes.HasFlag(DsiSupportBits.Reset), 
				RouterClassSupported = modes.HasFlag(DsiSupportBits.Routing), 
				SelectionObjectClassSupported = false, 
				SmartListFunctionSupported = false, 
				SpeedProfileClassSupported = false, 
				StartupClassSupported = false, 
				StatusListFunctionSupported = false, 
				TechSupportTextSupported = false, 
				TimeClassSupported = false, 
				TrendClassSupported = false, 
				UserSetAccessSupported = false, 
				UserSetTextFunctionSupported = false, 
				WritableStatusListSupported = false, 
				WriteLongHelpTextSupported = false, 
				WriteSmartListFunctionSupported = false, 
				WriteTrendFileSupported = false, 
				XferBetweenUserSetsSupported = false, 
			}; 
			return 0; 
		} 

		/// <summary>
		/// Only checks that the port is real and has device info. On success the caller receives
		/// the freshly constructed extended bits with nothing set from the device.
		/// </summary>
		public override int GetPortDeviceExtendedSupportBits(int nPortValue, bool bVirtual, out ExtendedProductOptionSupportBits extendedSupportBits) 
		{ 
			extendedSupportBits = new ExtendedProductOptionSupportBits(); 
			if (bVirtual) 
				return -1; 
			IDsiDeviceInfoClass dsiDi; 
			if (!GetDeviceInfo(nPortValue, out dsiDi)) 
				return -1; 
			return 0; 
		} 

		/// <summary>
		/// Builds a new accessor for the same module and client app. The per-port lists are rebuilt
		/// by the constructor, and acquisition updates held by this instance are not carried over.
		/// </summary>
		public override DeviceAccess Clone() 
		{ 
			return new DeviceAccessUdc4Dsi(m_BaseModule, ClientAppType); 
		} 

		/// <summary>
		/// Writing true to the ClearFaults item asks the device to clear its active fault. Any
		/// write failure message is kept in m_strLastError.
		/// </summary>
		public override int ClearDeviceFaultOrEvent(int nPortValue) 
		{ 
			IDsiFaultsClass faults; 
			if (!GetFaults(nPortValue, out faults)) 
				return -1; 
			var result = faults.ClearFaults.SynchronousWrite(true); 
			if (!result.IsSuccess()) 
				m_strLastError = result.Message; 
			if (!result.IsSuccess()) 
				return -1; 
			return 0; 
		} 

		/// <summary>
		/// Same flow as ClearDeviceFaultOrEvent, but it writes to the fault-queue clear item
		/// instead.
		/// </summary>
		public override int ClearDeviceFaultOrEventQueue(int nPortValue) 
		{ 
			IDsiFaultsClass faults; 
			if (!GetFaults(nPortValue, out faults)) 
				return -1; 
			var result = faults.ClearFaultQueue.SynchronousWrite(true); 
			if (!result.IsSuccess()) 
				m_strLastError = result.Message; 
			if (!result.IsSuccess()) 
				return -1; 
			return 0; 
		} 

		/// <summary>
		/// Unlike the other helpers, this one does not use a cached list. It reads the faults class
		/// from the port module's data on each call. It also does not check IsDisposed.
		/// </summary>
		internal bool GetFaults(int port, out IDsiFaultsClass faults) 
		{ 
			if (port < 0 || port > 255) 
			{ 
				faults = null; 
				return false; 
			} 
			if (!m_PortModule.TryGetValue((byte)port, out var module)) 
			{ 
				faults = null; 
				return false; 
			} 
			if (!module.Data.TryGetValue(out faults)) 
				return false; 
			return true; 
		} 

		/// <summary>
		/// The brand, config, custom and family code getters only work when the module id is a
		/// DraroVioId. Any other id type returns -1.
		/// </summary>
		public override int GetBrandCode(int nPortValue, out int nBrandCode) 
		{ 
			nBrandCode = default(int); 
			IDsiModule module; 
			if (!GetModule(nPortValue, out module)) 
				return -1; 
			var dsiId = module.ModuleId as DraroVioId; 
			if (dsiId == null) 
				return -1; 
			nBrandCode = (int)dsiId.BrandCode; 
			return 0; 
		} 

		public override int GetConfigCode(int nPortValue, out int nConfigCode) 
		{ 
			nConfigCode = default(int); 
			IDsiModule module; 
			if (!GetModule(nPortValue, out module)) 
				return -1; 
			var dsiId = module.ModuleId as DraroVioId; 
			if (dsiId == null) 
				return -1; 
			nConfigCode = dsiId.ConfigCode; 
			return 0; 
		} 

		/// <summary>
		/// Always returns 0. The out value is -1 when the node's connected module has no port.
		/// </summary>
		public override int GetConnectedPortValue(out int nConnectedPortValue) 
		{ 
			var port = m_DsiNode.GetPort(m_DsiNode.ConnectedModule); 
			if (port.HasValue) 
				nConnectedPortValue = port.Value; 
			else 
				nConnectedPortValue = -1; 
			return 0; 
		} 

		public override int GetCustomCode(int nPortValue, out int nCustomCode) 
		{ 
			nCustomCode = default(int); 
			IDsiModule module; 
			if (!GetModule(nPortValue, out module)) 
				return -1; 
			var dsiId = module.ModuleId as DraroVioId; 
			if (dsiId == null) 
				return -1; 
			nCustomCode = dsiId.CustomCode; 
			return 0; 
		} 

		/// <summary>
		/// Only validates the port. On success the revision it reports is 0.
		/// </summary>
		public override int GetCustomRev(int nPortValue, out int nCustomRev) 
		{ 
			nCustomRev = default(int); 
			IDsiModule module; 
			if (!GetModule(nPortValue, out module)) 
				return -1; 
			return 0; 
		} 

		/// <summary>
		/// Fetches the full online description, which includes a value read, and returns only its
		/// descriptor attributes. The port and number are always treated as a real parameter, never
		/// a diagnostic.
		/// </summary>
		public override int GetDescriptorAttributes(int nPortValue, int nParameterNumber, out structParameterDescriptorAttributes DescriptorAttributes) 
		{ 
			DescriptorAttributes = default(structParameterDescriptorAttributes); 
			var result = GetFullParameterDescription(new ParameterID(nPortValue, nParameterNumber, ParameterType.RealParameter), out var full); 
			if (result != 0) 
				return result; 
			DescriptorAttributes = full.descriptorAttributes; 
			return 0; 
		} 

		public override int GetDeviceConfigurationText(int nPortValue, out string strConfigurationText) 
		{ 
			strConfigurationText = string.Empty; 
			IDsiDeviceInfoClass deviceInfo; 
			if (!GetDeviceInfo(nPortValue, out deviceInfo)) 
				return -1; 
			strConfigurationText = deviceInfo.ConfigText; 
			return 0; 
		} 

		public override int GetDeviceFamilyText(int nPortValue, out string strFamilyText) 
		{ 
			strFamilyText = string.Empty; 
			IDsiDeviceInfoClass deviceInfo; 
			if (!GetDeviceInfo(nPortValue, out deviceInfo)) 
				return -1; 
			strFamilyText = deviceInfo.FamilyText; 
			return 0; 
		} 

		public override int GetDeviceStatusText(int nPortValue, out string strStatusText) 
		{ 
			strStatusText = string.Empty; 
			IDsiDeviceInfoClass deviceInfo; 
			if (!GetDeviceInfo(nPortValue, out deviceInfo)) 
				return -1; 
			var status = deviceInfo.StatusText.SynchronousRead(); 
			if (!status.Result.IsSuccess()) 
			{ 
				m_strLastError = status.Result.Message; 
				return -1; 
			} 
			strStatusText = status.Data.Value; 
			return 0; 
		} 

		/// <summary>
		/// A port whose DPI extensions are unsupported returns 0 with empty text. A read that
		/// yields no data also leaves the text empty and still returns 0, and no error is recorded.
		/// </summary>
		public override int GetDeviceUserText(int nPortValue, out string strDeviceUserText) 
		{ 
			strDeviceUserText = string.Empty; 
			IDsiDpiExtensionsClass x; 
			if (!GetDpiExtensions(nPortValue, out x)) 
				return -1; 
			if (!x.IsSupported) 
				return 0; 
			var user = x.UserText.SynchronousRead(); 
			if (user.Data != null) 
				strDeviceUserText = user.Data.Value; 
			return 0; 
		} 

		/// <summary>
		/// "Exists" here means "is not hidden". A parameter number the port does not have returns
		/// -1 instead of reporting false.
		/// </summary>
		public override int GetDoesParameterExists(ParameterID parameterID, out bool bDoesExist) 
		{ 
			bDoesExist = false; 
			IDsiParameterItem parameter; 
			if (!GetParDiag(parameterID, out parameter)) 
				return -1; 
			bDoesExist = !parameter.Descriptor.Data.Value.Hidden; 
			return 0; 
		} 

		/// <summary>
		/// Only value-enum items carry enum texts. The 0..255 check comes before the byte cast so
		/// that, for example, 256 does not look up entry 0.
		/// </summary>
		public override int GetEnumText(ParameterID parameterID, int nEnumValue, out string strEnumText) 
		{ 
			strEnumText = string.Empty; 
			IDsiParameterItem parameter; 
			if (!GetParDiag(parameterID, out parameter)) 
				return -1; 
			var e = parameter as IDsiParameterItemEnum; 
			if (e == null) 
				return -1; 
			if (nEnumValue < 0 || nEnumValue > 255) 
				return -1; 
			if (!e.EnumValues.TryGetValue((byte)nEnumValue, out strEnumText)) 
				return -1; 
			return 0; 
		} 

		public override int GetFamilyCode(int nPortValue, out int nFamilyCode) 
		{ 
			nFamilyCode = default(int); 
			IDsiModule module; 
			if (!GetModule(nPortValue, out module)) 
				return -1; 
			var dsiId = module.ModuleId as DraroVioId; 
			if (dsiId == null) 
				return -1; 
			nFamilyCode = dsiId.FamilyCode; 
			return 0; 
		} 

		/// <summary>
		/// The descriptor-derived fields come from GetNonValueOnlineParameterInfo, and then the
		/// current raw value is read from the device into nValue. Any failure from the first step
		/// is passed on unchanged.
		/// </summary>
		public override int GetFullParameterDescription(ParameterID parameterID, out structFullParameterInfo structFullParameter) 
		{ 
			int result = GetNonValueOnlineParameterInfo(parameterID, out structFullParameter); 
			if (result != 0) 
				return result; 
			IDsiParameterItem parameter; 
			if (!GetParDiag(parameterID, out parameter)) 
				return -1; 
			var data = parameter.InternalValue.SynchronousRead(); 
			if (!data.Result.IsSuccess()) 
			{ 
				m_strLastError = data.Result.Message; 
				return -1; 
			} 
			structFullParameter.nValue = data.Data.Value.Value; 
			return 0; 
		} 

		/// <summary>
		/// Copies the online description into the offline structure. Every formula-link instance
		/// field is zeroed, nFormulaNumber is 0, and the divisor is fixed at 1, matching how the
		/// online info stores scaling.
		/// </summary>
		public override int GetFullParameterOfflineDescription(ParameterID parameterID, out structFullParameterOfflineInfo structFullParameterOffline) 
		{ 
			structFullParameterOffline = default(structFullParameterOfflineInfo); 
			int result = GetFullParameterDescription(parameterID, out structFullParameterInfo full); 
			if (result != 0) 
				return result; 
			structFullParameterOffline = new structFullParameterOfflineInfo() 
			{ 
				descriptorAttributes = full.descriptorAttributes, 
				Exists_Valid = full.Exists_Valid, 
				extendedDescriptorAttributes = full.extendedDescriptorAttributes, 
				nBase = full.nBase, 
				nBaseParameterInstance = 0, 
				nDefaultValue = full.nDefaultValue, 
				nDefautParameterInstance = 0, 
				nDivisor = 1, 
				nDivisorParameterInstance = 0, 
				nFormulaNumber = 0, 
				nHelpInstance = 0, 
				nMaxParameterInstance = 0, 
				nMaxValue = full.nMaxValue, 
				nMinParameterInstance = 0, 
				nMinValue = full.nMinValue, 
				nMultiplier = full.nMultiplier, 
				nMultiplierParameterInstance = 0, 
				nOffset = full.nOffset, 
				nOffsetParameterInstance = 0, 
				nValue = full.nValue, 
				strName = full.strName, 
				strUnit = full.strUnit 
			}; 
			return 0; 
		} 

		/// <summary>
		/// The language class is looked up on this accessor's own module, not on a port module, and
		/// read synchronously.
		/// </summary>
		public override int GetLanguageCode(out int nLanguageCode) 
		{ 
			nLanguageCode = -1; 
			IDsiDeviceLanguageClass language; 
			if (!m_BaseModule.Data.TryGetValue(out language)) 
				return -1; 
			var data = language.Language.SynchronousRead(); 
			if (!data.Result.IsSuccess()) 
			{ 
				m_strLastError = data.Result.Message; 
				return -1; 
			} 
			nLanguageCode = (int)data.Data.Value; 
			return 0; 
		} 

		/// <summary>
		/// Returns the highest item number for the port. -2 means the port has no parameters class
		/// (or no diagnostics class for diagnostics), so callers can tell "no such port class"
		/// apart from other failures. An empty collection gives number 0.
		/// </summary>
		public override int GetLastParameterNumber(int nPortValue, ParameterType type, out ParameterID lastParameter) 
		{ 
			lastParameter = new ParameterID(nPortValue, -1, ParameterType.RealParameter); 
			if (IsDisposed) 
				return -1; 
			if (type == ParameterType.Undefined || type == ParameterType.Undefined) 
				return -1; 
			// Diagnostics use the diagnostics list. Every other defined type uses the parameters
			// list.
			if (type == ParameterType.RealDiagnostic) 
			{ 
				if (!m_PortDiagnostics.TryGetValue(nPortValue, out var diag)) 
					return -2; 
				if (diag.Items.Count == 0) 
				{ 
					lastParameter = new ParameterID(nPortValue, 0, type); 
					return 0; 
				} 
				lastParameter = new ParameterID(nPortValue, diag.Items.Keys[diag.Items.Count - 1], type); 
				return 0; 
			} 
			else 
			{ 
				if (!m_PortParameters.TryGetValue(nPortValue, out var para)) 
					return -2; 
				if (para.Items.Count == 0) 
				{ 
					lastParameter = new ParameterID(nPortValue, 0, type); 
					return 0; 
				} 
				// assumes items are sorted and 'completed' 
				lastParameter = new ParameterID(nPortValue, para.Items.Keys[para.Items.Count - 1], type); 
				return 0; 
			} 
		} 

		/// <summary>
		/// The feedback arrives as a 32-bit pattern and is reinterpreted, not converted, as an IEEE
		/// single. For example, 1065353216 (0x3F800000) becomes 1.0f.
		/// </summary>
		public override int GetLogicStatusAndFeedBack(int nPort, out int nLogicStatusValue, out float fFeedBackValue) 
		{ 
			fFeedBackValue = 0; 
			int result = GetLogicStatusAndFeedBack(nPort, out nLogicStatusValue, out int value); 
			if (result != 0) 
				return result; 
			fFeedBackValue = BitConverter.ToSingle(BitConverter.GetBytes(value), 0); 
			return 0; 
		} 

		/// <summary>
		/// Requires a supported control I/O class on the port.
		/// </summary>
		public override int GetLogicStatusAndFeedBack(int nPort, out int nLogicStatusValue, out int nFeedBackValue) 
		{ 
			nLogicStatusValue = 0; 
			nFeedBackValue = 0; 
			if (IsDisposed) 
				return -1; 
			if (!GetDriveNetworkIo(nPort, out var networkIo)) 
				return -1; 
			// The synchronous read of the node's status/feedback serves here as the success check.
			// The values returned are then taken from the port's control I/O Status and Feedback
			// data.
			var result3 = m_DsiNode.StatusFeedback.SynchronousRead(); 
			if (!result3.Result.IsSuccess()) 
			{ 
				m_strLastError = result3.Result.Message; 
				return -1; 
			} 
			nLogicStatusValue = (int)networkIo.Status.Data.Value; 
			nFeedBackValue = networkIo.Feedback.InternalValue.Data.Value.Int32; 
			return 0; 
		} 

		/// <summary>
		/// Fills every descriptor-derived field of the online info except the current value.
		/// Scaling is expressed as multiplier, base and offset, with the divisor fixed at 1 and the
		/// decimal places carried in the descriptor attributes.
		/// </summary>
		public override int GetNonValueOnlineParameterInfo(ParameterID parameterID, out structFullParameterInfo structFullParameter) 
		{ 
			structFullParameter = default(structFullParameterInfo); 
			structFullParameter.SetToDefault(); 
			if (IsDisposed) 
				return -1; 
			IDsiParameterItem parameter; 
			if (!GetParDiag(parameterID, out parameter)) 
				return -1; 
			GetParameterDescriptorAttributes(parameter, out structFullParameter.descriptorAttributes); 
			structFullParameter.enumTypeParameter = structFullParameter.descriptorAttributes.nParameterDataType; 
			structFullParameter.Exists_Valid = true; 
			structFullParameter.extendedDescriptorAttributes.SetToDefault(); 
			structFullParameter.nBase = (short)parameter.Descriptor.Data.Value.ScaleBase; 
			structFullParameter.nDefaultValue = parameter.DefaultInternalData.Data.Value.Value; 
			structFullParameter.nDivisor = 1; 
			structFullParameter.nLinkValue = 0; 
			structFullParameter.nMaxValue = parameter.MaximumInternalData.Data.Value.Value; 
			structFullParameter.nMinValue = parameter.MinimumInternalData.Data.Value.Value; 
			structFullParameter.nMultiplier = (short)parameter.Descriptor.Data.Value.ScaleMultiplier; 
			IDsiParameterItem next; 
			// Next and previous numbers skip hidden parameters and wrap around the range 1..max.
			// Both walks depend on max being a valid upper bound.
			int value = parameterID.Number; 
			if (GetLastParameterNumber(parameterID.Port, out int max) != 0) 
				return -1; 
			// Walks upward. Past max it wraps to 1. For example, with number 5 and max 5, the
			// first candidate is 1. If a candidate number does not exist, the walk stops and 1 is
			// reported.
			do 
			{ 
				value = value + 1; 
				if (value > max) 
					value = 1; 
				if (!GetParDiag(new ParameterID(parameterID.Port, value, parameterID.Type), out next)) 
				{ 
					value = 1; 
					break; 
				} 
			} 
			while (next.Descriptor.Data.Value.Hidden); 
			structFullParameter.nNextParameterNumber = (short)value; 
			// Walks downward. Below 1 it wraps to max. For example, with number 1 and max 40, the
			// first candidate is 40. It stops on the first visible parameter. If a number does not
			// exist, that missing number is left as the result instead of being reset.
			value = parameterID.Number; 
			while (true) 
			{ 
				value = value - 1; 
				if (value < 1) 
					value = max; 
				if (!GetParDiag(new ParameterID(parameterID.Port, value, parameterID.Type), out next)) 
					break; 
				if (!next.Descriptor.Data.Value.Hidden) 
					break; 
			} 
			structFullParameter.nPreviousParameterNumber = (short)value; 
			structFullParameter.nOffset = parameter.Descriptor.Data.Value.ScaleOffset; 
			structFullParameter.nVersion = 1; 
			structFullParameter.strName = parameter.Name.Data.Value; 
			structFullParameter.strUnit = parameter.Units.Data.Value; 

			return 0; 
		} 

		/// <summary>
		/// Translates the DSI descriptor into the generic attribute flags. The data type and the
		/// enum-text flag follow the parameter type. Signed shorts are the only type flagged as
		/// signed.
		/// </summary>
		private bool GetParameterDescriptorAttributes(IDsiParameterItem parameter, out structParameterDescriptorAttributes paramAttrib) 
		{ 
			paramAttrib = new structParameterDescriptorAttributes(); 
			if (parameter == null) 
				return false; 
			switch (parameter.Descriptor.Data.Value.ParameterType) 
			{ 
				case DsiParameterType.ValueEnum: 
					paramAttrib.nParameterDataType = eRADrvDataType._DATATYPE_UINT_16_ENUM; 
					paramAttrib.bParameterSignedType = false; 
					paramAttrib.bParameterEnumTextType = true; 
					break; 
				case DsiParameterType.Boolean: 
					paramAttrib.nParameterDataType = eRADrvDataType._DATATYPE_BOOL_16; 
					paramAttrib.bParameterSignedType = false; 
					paramAttrib.bParameterEnumTextType = false; 
					break; 
				case DsiParameterType.SignedShort: 
					paramAttrib.nParameterDataType = eRADrvDataType._DATATYPE_INT_16; 
					paramAttrib.bParameterSignedType = true; 
					paramAttrib.bParameterEnumTextType = false; 
					break; 
				case DsiParameterType.UnsignedShort: 
					paramAttrib.nParameterDataType = eRADrvDataType._DATATYPE_UINT_16; 
					paramAttrib.bParameterSignedType = false; 
					paramAttrib.bParameterEnumTextType = false; 
					break; 
				case DsiParameterType.BitEnum: 
					paramAttrib.nParameterDataType = eRADrvDataType._DATATYPE_BOOL_16_ENUM; 
					paramAttrib.bParameterSignedType = false; 
					paramAttrib.bParameterEnumTextType = true; 
					break; 
				default: 
					paramAttrib.nParameterDataType = eRADrvDataType._DATATYPE_UNKNOWN; 
					paramAttrib.bParameterSignedType = false; 
					paramAttrib.bParameterEnumTextType = false; 
					break; 
			} 
			paramAttrib.bParameterHiddenType = parameter.Descriptor.Data.Value.Hidden; 
			paramAttrib.bParameterLinkSinkType = false; 
			paramAttrib.bParameterNVSRecallableType = !parameter.Descriptor.Data.Value.RamOnly; 
			paramAttrib.bParameterWritableType = !parameter.Descriptor.Data.Value.ReadOnly; 
			paramAttrib.bParameterWritableInRunType = !parameter.Descriptor.Data.Value.ReadOnlyIfRunning; 
			paramAttrib.bParameterIndexedType = false; 
			// Decimal places are the base-10 log of the scale divisor, truncated. A divisor of 1
			// gives 0, 10 gives 1 and 100 gives 2.
			paramAttrib.nParameterDecimalDigits = (int)(Math.Log10((double)parameter.Descriptor.Data.Value.ScaleDivisor)); 
			paramAttrib.bParameterOfflineEditType = true; 
			paramAttrib.bParameterFormulaLinksType = false; 
			paramAttrib.bParameterWritableEnumsType = false; 
			paramAttrib.bParameterLinkSourceType = false; 
			paramAttrib.bParameterEnhancedBitEnumType = false; 
			paramAttrib.bParameterEnhancedEnumType = false; 
			paramAttrib.bParameterExtendedDescriptorType = false; 
			paramAttrib.bParameterAlwaysLoadType = false; 
			return true; 
		} 

		/// <summary>
		/// Each update object is tracked so it can be found while alive, and its Disposed event
		/// removes it again. A disposed accessor, or any exception while building the object,
		/// returns null instead of throwing.
		/// </summary>
		public override IRAAcquisitionUpdate GetNewAcquisitionUpdate(CommLostEventHandler commLostEventHandler) 
		{ 
			try 
			{ 
				if (IsDisposed) 
					return null; 
				AcquisitionUpdateUdc4Dsi newUpdate = new AcquisitionUpdateUdc4Dsi(this, commLostEventHandler); 
				newUpdate.Disposed += AcquisitionUpdateDisposed; 
				m_UpdateClasses.Add(newUpdate); 
				return newUpdate; 
			} 
			catch 
			{ 
				return null; 
			} 
		} 

		private void AcquisitionUpdateDisposed(object sender, EventArgs e) 
		{ 
			m_UpdateClasses.Remove((IRAAcquisitionUpdate)sender); 
		} 

		/// <summary>
		/// The four methods below report success with neutral results: all formula links 0, a link
		/// value of 0, and null indirect lists.
		/// </summary>
		public override int GetParameterFormulaLinks(ParameterID parameterID, out int nMultiplierLink, out int nDivisorLink, out int nBaseLink, out int nOffsetLink) 
		{ 
			nMultiplierLink = 0; 
			nDivisorLink = 0; 
			nBaseLink = 0; 
			nOffsetLink = 0; 
			return 0; 
		} 

		public override int GetParameterLinkValue(ParameterID parameterID, out int nLinkValue) 
		{ 
			nLinkValue = 0; 
			return 0; 
		} 

		public override int GetParametersForIndirects(int nPortValue, ParameterID indirectParameter, out ParameterID[] parameterIDs) 
		{ 
			parameterIDs = null; 
			return 0; 
		} 

		public override int GetParametersForIndirects(int nPortValue, ParameterID indirectParameter, out ParameterName_ID[] parameterIDs) 
		{ 
			parameterIDs = null; 
			return 0; 
		} 

		/// <summary>
		/// Needs both the port's device info and its module. Vendor, family and config codes come
		/// from the module id, and the texts come from the device info.
		/// </summary>
		public override int GetPortDeviceInfo( 
			int nPortValue, 
			out int nVendorCode, 
			out int nFamilyCode, 
			out int nConfigurationCode, 
			out bool bCurrentNodeConnection, 
			out string strFamilyText, 
			out string strConfigurationText) 
		{ 
			nVendorCode = 0; 
			nFamilyCode = -1; 
			nConfigurationCode = -1; 
			bCurrentNodeConnection = false; 
			strFamilyText = string.Empty; 
			strConfigurationText = string.Empty; 
			IDsiDeviceInfoClass deviceInfo; 
			if (!GetDeviceInfo(nPortValue, out deviceInfo)) 
				return -1; 
			IDsiModule module; 
			if (!GetModule(nPortValue, out module)) 
				return -1; 
			var modId = module.ModuleId; 
			nVendorCode = (int)modId.BrandCode; 
			nFamilyCode = modId.FamilyCode; 
			nConfigurationCode = modId.ConfigCode; 
			// GetPort returns a nullable byte, so when the connected module has no port the
			// comparison is false for every port value.
			bCurrentNodeConnection = m_DsiNode.GetPort(m_DsiNode.ConnectedModule) == nPortValue; 
			strFamilyText = deviceInfo.FamilyText; 
			strConfigurationText = deviceInfo.ConfigText; 
			return 0; 
		} 

		/// <summary>
		/// Same as the shorter overload, except the texts are trimmed. Rating code and rating text
		/// always stay 0 and empty.
		/// </summary>
		public override int GetPortDeviceInfo( 
			int nPortValue, 
			out int nVendorCode, 
			out int nFamilyCode, 
			out int nConfigurationCode, 
			out bool bCurrentNodeConnection, 
			out string strFamilyText, 
			out string strConfigurationText, 
			out int nRatingCode, 
			out string strRatingText) 
		{ 
			nRatingCode = 0; 
			strRatingText = string.Empty; 
			nVendorCode = 0; 
			nFamilyCode = -1; 
			nConfigurationCode = -1; 
			bCurrentNodeConnection = false; 
			strFamilyText = string.Empty; 
			strConfigurationText = string.Empty; 
			IDsiDeviceInfoClass deviceInfo; 
			if (!GetDeviceInfo(nPortValue, out deviceInfo)) 
				return -1; 
			IDsiModule module; 
			if (!GetModule(nPortValue, out module)) 
				return -1; 
			var modId = module.ModuleId; 
			nVendorCode = (int)modId.BrandCode; 
			nFamilyCode = modId.FamilyCode; 
			nConfigurationCode = modId.ConfigCode; 
			bCurrentNodeConnection = m_DsiNode.GetPort(m_DsiNode.ConnectedModule) == nPortValue; 
			strFamilyText = deviceInfo.FamilyText.Trim(); 
			strConfigurationText = deviceInfo.ConfigText.Trim(); 
			return 0; 
		} 

		/// <summary>
		/// A port counts as real exactly when it has a device-info class. DSI ports are never
		/// reported as virtual. The method always returns 0.
		/// </summary>
		public override int GetPortDeviceType(int nPortValue, out bool bCurrentNodeConnection, out bool bHasRealPort, out bool bHasVirtualPort) 
		{ 
			IDsiDeviceInfoClass deviceInfo; 
			bCurrentNodeConnection = m_DsiNode.GetPort(m_DsiNode.ConnectedModule) == nPortValue; 
			bHasRealPort = GetDeviceInfo(nPortValue, out deviceInfo); 
			bHasVirtualPort = false; 
			return 0; 
		} 

		public override int GetPortsInUse(out int[] ArrayPorts) 
		{ 
			ArrayPorts = m_PortDeviceInfo.Keys.ToArray(); 
			return 0; 
		} 

		public override int GetPortSupportsIndirectSelections(int nPortValue, ParameterID indirectParameter, out bool IncludesIndirectTypesLists) 
		{ 
			IncludesIndirectTypesLists = false; 
			return 0; 
		} 

		/// <summary>
		/// The text form puts the invariant "." between the major number and the minor number
		/// padded to three digits. Version 2.5 gives "2.005", and 12.34 gives "12.034".
		/// </summary>
		public override int GetProductRev(int nPortValue, out int nMajorRev, out int nMinorRev, out string strProductRev) 
		{ 
			nMajorRev = -1; 
			nMinorRev = -1; 
			strProductRev = string.Empty; 
			IDsiModule module; 
			if (!GetModule(nPortValue, out module)) 
				return -1; 
			nMajorRev = module.ModuleId.Version.Major; 
			nMinorRev = module.ModuleId.Version.Minor; 
			strProductRev = module.ModuleId.Version.Major + NumberFormatInfo.InvariantInfo.NumberDecimalSeparator + module.ModuleId.Version.Minor.ToString("D3"); 
			return 0; 
		} 

		/// <summary>
		/// The series number comes from the device-info class's current data without a synchronous
		/// read.
		/// </summary>
		public override int GetProductSeries(int nPortValue, out int nSeries) 
		{ 
			nSeries = 0; 
			if (IsDisposed) 
				return -1; 
			IDsiDeviceInfoClass deviceInfo; 
			if (!m_PortDeviceInfo.TryGetValue(nPortValue, out deviceInfo)) 
				return -1; 
			nSeries = deviceInfo.SeriesNumber.Data.Value; 
			return 0; 
		} 

		/// <summary>
		/// Multi-drive is chosen only when more than one port module is recognised as a drive by
		/// the node. One drive or none gives single-drive.
		/// </summary>
		public override int GetProtocol(out ProtocolFlags eProtocol) 
		{ 
			if (NumberOfDrives() > 1) 
				eProtocol = ProtocolFlags.DSI_Multi_Drive; 
			else 
				eProtocol = ProtocolFlags.DSI_Single_Drive; 
			return 0; 
		} 
		private int NumberOfDrives() 
		{ 
			DraroVioId modid; 
			int drives = 0; 
			// Every port module is tested, and modules whose id is not a DraroVioId are passed
			// to IsDrive as null.
			foreach (var module in m_PortModule.Values) 
			{ 
				modid = module.ModuleId as DraroVioId; 
				if (m_DsiNode.IsDrive(modid)) 
					drives++; 
			} 
			return drives; 
		} 

		/// <summary>
		/// Takes the reference from the control I/O item's current internal data without issuing a
		/// read, and returns its 32-bit form.
		/// </summary>
		public override int GetReference(int nPortValue, out int nReference) 
		{ 
			nReference = 0; 
			if (IsDisposed) 
				return -1; 
			if (!GetDriveNetworkIo(nPortValue, out var networkIo)) 
				return -1; 
			nReference = networkIo.Reference.InternalValue.Data.Value.Int32; 
			return 0; 
		} 

		/// <summary>
		/// One synchronous read returns both the reference and feedback descriptors together with
		/// their limits and units. Divisors are stored as 1 because the decimal places go into the
		/// descriptor bit arrays.
		/// </summary>
		protected override int GetReferenceOrFeedBackInfo(int nPortValue, out StructReferenceOrFeedBackInfo structRefenceFeedBackInfo) 
		{ 
			structRefenceFeedBackInfo = default(StructReferenceOrFeedBackInfo); 
			if (IsDisposed) 
				return -1; 
			if (!GetDriveNetworkIo(nPortValue, out var networkIo)) 
				return -1; 
			var data = networkIo.ReferenceFeedback.SynchronousRead(); 
			if (!data.Result.IsSuccess()) 
			{ 
				m_strLastError = data.Result.Message; 
				return -1; 
			} 
			var val = data.Data.Value; 
			structRefenceFeedBackInfo = new StructReferenceOrFeedBackInfo() 
			{ 
				BOOLArrayFeedbackDescriptor = GetDescriptorBits(val.FeedbackDescriptor), 
				BOOLArrayRefDescriptor = GetDescriptorBits(val.ReferenceDescriptor), 
				nFeedbackBase = (short)val.FeedbackDescriptor.ScaleBase, 
				nFeedbackDivisor = 1, 
				nFeedbackMaxValue = val.FeedbackMaximum, 
				nFeedbackMinValue = val.FeedbackMinimum, 
				nFeedbackMutiplier = (short)val.FeedbackDescriptor.ScaleMultiplier, 
				nFeedbackOffset = val.FeedbackDescriptor.ScaleOffset, 
				nRefBase = (short)val.ReferenceDescriptor.ScaleBase, 
				nRefDivisor = 1, 
				nRefMaxValue = val.ReferenceMaximum, 
				nRefMinValue = val.ReferenceMinimum, 
				nRefMultiplier = (short)val.ReferenceDescriptor.ScaleMultiplier, 
				nRefOffset = val.ReferenceDescriptor.ScaleOffset, 
				nRefValue = 0, 
				nVersion = 1, 
				strFeedbackUnit = val.FeedbackUnits, 
				strRefUnit = val.ReferenceUnits, 
			}; 
			return 0; 
		} 
		/// <summary>
		/// Packs the descriptor into an int. Bit 3 is set for signed shorts, bits 0 and 1 are
		/// always set, and the truncated base-10 log of the divisor is shifted left by 12. The
		/// shift binds tighter than the OR. For example, an unsigned item with divisor 100 gives 3
		/// | (2 &lt;&lt; 12) = 8195, and a signed one gives 8203.
		/// </summary>
		private int GetDescriptorBits(DsiParameterDescriptor descriptor) 
		{ 
			int i = 0; 
			if (descriptor.ParameterType == DsiParameterType.SignedShort) 
				i = i | 8; 
			i = i | 3; 
			i = i | (int)Math.Log10((double)descriptor.ScaleDivisor) << 12; 
			return i; 
		} 

		/// <summary>
		/// Reports success with the SI info left at its default value.
		/// </summary>
		protected override int GetSIReferenceOrFeedBackInfo(int nPortValue, out StructSIReferenceOrFeedBackInfo structSIRefenceFeedBackInfo) 
		{ 
			structSIRefenceFeedBackInfo = default(StructSIReferenceOrFeedBackInfo); 
			return 0; 
		} 

		/// <summary>
		/// Derived entirely from GetProtocol, so it follows the same drive count.
		/// </summary>
		public override int IsMultiDriveMode(out bool bMultiDriveMode) 
		{ 
			bMultiDriveMode = false; 
			ProtocolFlags eProtocol; 
			if (GetProtocol(out eProtocol) < 0) 
				return -1; 
			if (eProtocol == ProtocolFlags.DSI_Multi_Drive) 
				bMultiDriveMode = true; 
			return 0; 
		} 

		/// <summary>
		/// The methods from here to ReadZeroText report success with fixed results: never dual
		/// port, and empty disabled and zero texts.
		/// </summary>
		public override int PortIsDualPort(int nPortValue, out bool bDualPort) 
		{ 
			bDualPort = false; 
			return 0; 
		} 

		public override int ReadDisabledText(ParameterID parameterID, out string strParameterEngineerValue) 
		{ 
			strParameterEngineerValue = string.Empty; 
			return 0; 
		} 

		public override int ReadZeroText(ParameterID parameterID, out string strParameterEngineerValue) 
		{ 
			strParameterEngineerValue = string.Empty; 
			return 0; 
		} 

		/// <summary>
		/// The module check comes first, and the reset is requested by writing true to the
		/// device-info PowerCycle item. That item has to exist in the port's device-info class.
		/// </summary>
		public override int ResetDevice(int nPortValue) 
		{ 
			if (!GetModule(nPortValue, out var module)) 
				return -1; 
			if (!GetDeviceInfo(nPortValue, out var deviceInfo)) 
				return -1; 
			var result = deviceInfo.PowerCycle.SynchronousWrite(true); 
			if (!result.IsSuccess()) 
				m_strLastError = result.Message; 
			if (!result.IsSuccess()) 
				return -1; 
			return 0; 
		} 

		/// <summary>
		/// The timeout argument is taken in milliseconds, so 2500 means 2.5 seconds. The task token
		/// is disposed when the using block ends, whether StartControl returns or throws. Any
		/// exception maps to -1 without an error message.
		/// </summary>
		public override int SetControlState(int nApplicationTimeOutValue) 
		{ 
			if (IsDisposed) 
				return -1; 
			using (var task = new TaskToken()) 
			{ 
				try 
				{ 
					m_DsiNode.Control.StartControl(task, new TimeSpan(0, 0, 0, 0, nApplicationTimeOutValue)); 
				} 
				catch (Exception) 
				{ 
					return -1; 
				} 
			} 
			return 0; 
		} 

		/// <summary>
		/// Same parse-then-write pattern as SetParameterEngineerValueString. Unlike
		/// GetDeviceUserText, this method does not check IsSupported before writing.
		/// </summary>
		public override int SetDeviceUserText(int nPortValue, string strDeviceUserText) 
		{ 
			IDsiDpiExtensionsClass extensions; 
			if (!GetDpiExtensions(nPortValue, out extensions)) 
				return -1; 
			Datum<String> user = null; 
			var result = DataExtensions.TryGetData(extensions.UserText, strDeviceUserText, DateTime.UtcNow, out user); 
			if (!result.IsSuccess()) 
			{ 
				m_strLastError = result.Message; 
				return -1; 
			} 
			result = extensions.UserText.SynchronousWrite(user.Value); 
			if (!result.IsSuccess()) 
				m_strLastError = result.Message; 
			if (!result.IsSuccess()) 
				return -1; 
			return 0; 
		} 

		/// <summary>
		/// Both setters report success.
		/// </summary>
		public override int SetLogicCommandAndReference(int nLogicCommandValue, int nReferenceValue) 
		{ 
			return 0; 
		} 

		public override int SetParameterLinkValue(ParameterID parameterID, int nSinkValue) 
		{ 
			return 0; 
		} 

		/// <summary>
		/// Chooses the editor cell for the properties dialog. Enums and booleans use a combo box,
		/// bit enums use a bit editor, and every other type, signed shorts included, uses plain
		/// text.
		/// </summary>
		private ParameterCellType GetCellType(IDsiParameterItem parameter) 
		{ 
			switch (parameter.Descriptor.Data.Value.ParameterType) 
			{ 
				case DsiParameterType.ValueEnum: 
				case DsiParameterType.Boolean: 
					return ParameterCellType.ComboBox; 
				case DsiParameterType.BitEnum: 
					return ParameterCellType.BitEnum; 
				case DsiParameterType.UnsignedShort: 
				default: 
					return ParameterCellType.TextBlock; 
			} 
		} 

		/// <summary>
		/// Builds the dialog view models over a DSI parameter adapter and parents the window to the
		/// current process window through WindowInteropHelper, so it stays in front of that window.
		/// ShowDialog blocks until the window closes. The method returns 0 however the dialog was
		/// closed.
		/// </summary>
		public override int ShowParameterPropertiesWindow(ParameterID parameterID) 
		{ 
			IDsiParameterItem parameter; 
			if (GetParDiag(parameterID, out parameter)) 
			{ 
				var cellType = GetCellType(parameter); 
				var parameterProperties = new DsiParameterProperties(parameter, cellType); 
				ParameterPropertiesDialogViewModel parameterPropertiesDialogViewModel = new ParameterPropertiesDialogViewModel(parameterProperties, null, Guid.Empty); 
				ParameterPropertiesMoreDetailsViewModel parameterPropertiesMoreDetailsViewModel = new ParameterPropertiesMoreDetailsViewModel(parameterProperties); 
				ParameterPropertiesDialog parameterPropertiesDialog = new ParameterPropertiesDialog(parameterPropertiesDialogViewModel); 
				ParameterPropertiesMoreDetailsView parameterPropertiesMoreDetailsView = new ParameterPropertiesMoreDetailsView(parameterPropertiesMoreDetailsViewModel); 
				ParameterPropertiesWindow wind = new ParameterPropertiesWindow(new UDCModalDialog(parameterPropertiesDialog, parameterPropertiesMoreDetailsView, Guid.Empty) { IsCloseXButtonVisible = false }, parameterPropertiesDialogViewModel); 
				WindowInteropHelper helper = new WindowInteropHelper(wind) { Owner = Win32WindowWrapper.CurrentProcessWindow.Handle }; 
				wind.ShowDialog(); 
			} 
			else 
				return -1; 
			return 0; 
		} 
		#region Helper Methods 
		
		/// <summary>
		/// Resolves a ParameterID to an item. pid.Diagnostic chooses between the diagnostics list
		/// and the parameters list. The number is cast to ushort, so only its low 16 bits are used
		/// as the key.
		/// </summary>
		internal bool GetParDiag(ParameterID pid, out IDsiParameterItem parameter) 
		{ 
			parameter = null; 
			if (IsDisposed) 
				return false; 
			IDsiDiagnosticsClass diag; 
			if (pid.Diagnostic) 
			{ 
				if (!m_PortDiagnostics.TryGetValue(pid.Port, out diag)) 
					return false; 
				IDsiParameterItem item; 
				if (!diag.Items.TryGetValue((ushort)pid.Number, out item)) 
					return false; 
				parameter = item; 
				return true; 
			} 
			IDsiParametersClass para; 
			if (!m_PortParameters.TryGetValue(pid.Port, out para)) 
				return false; 
			return para.Items.TryGetValue((ushort)pid.Number, out parameter); 
		} 
		/// <summary>
		/// The reverse of GetParDiag. It rebuilds the ID from the item's owning manager (port and
		/// diagnostics flag) and the item number, without checking that the port is in this
		/// accessor's lists.
		/// </summary>
		internal bool GetParameter(IDsiParameterItem parameter, out ParameterID pid) 
		{ 
			pid = null; 
			if (IsDisposed || parameter == null) 
				return false; 
			pid = new ParameterID(parameter.Manager.PortNumber, parameter.Number, parameter.Manager.IsDiagnostics, false); 
			return true; 
		} 
		internal bool GetDpiExtensions(int port, out IDsiDpiExtensionsClass dpiExtensions) 
		{ 
			dpiExtensions = null; 
			if (IsDisposed) 
				return false; 
			if (!m_PortDpiExtensions.TryGetValue(port, out dpiExtensions)) 
				return false; 
			return true; 
		} 
		internal bool GetDeviceInfo(int port, out IDsiDeviceInfoClass deviceInfo) 
		{ 
			deviceInfo = null; 
			if (IsDisposed) 
				return false; 
			if (!m_PortDeviceInfo.TryGetValue(port, out deviceInfo)) 
				return false; 
			return true; 
		} 
		/// <summary>
		/// Besides being present, the control I/O class must report IsSupported. This makes
		/// reference, feedback and status calls fail on ports whose control I/O is present but
		/// unsupported.
		/// </summary>
		internal bool GetDriveNetworkIo(int port, out IDsiControlIoClass networkIo) 
		{ 
			networkIo = null; 
			if (IsDisposed) 
				return false; 
			if (!m_PortNetworkIo.TryGetValue(port, out networkIo)) 
				return false; 
			if (!networkIo.IsSupported) 
				return false; 
			return true; 
		} 
		internal bool GetModule(int port, out IDsiModule module) 
		{ 
			if (port < 0 || port > 255) 
			{ 
				module = null; 
				return false; 
			} 
			if (!m_PortModule.TryGetValue((byte)port, out module)) 
				return false; 
			return true; 
		} 
		#endregion 

		/// <summary>
		/// Only real parameters have files. Any other type reports 0 files with success. A port
		/// without a supported file-groups class returns -1. An initialization result equal to
		/// Math2.Version0 is reported as zero files.
		/// </summary>
		public override int GetFileCount(int nPortValue, ParameterType Type, out int nFileCount) 
		{ 
			nFileCount = 0; 
			if (Type != ParameterType.RealParameter) 
				return 0; 
			IDsiFileGroupsClass fileGroup; 
			if (!GetFileGroup(nPortValue, out fileGroup)) 
				return -1; 
			if (!fileGroup.IsSupported || fileGroup.InitResult.InitializedTo == Math2.Version0) 
				return 0; 
			nFileCount = fileGroup.Files.Count; 
			return 0; 
		} 

		/// <summary>
		/// The file number is cast to ushort and used as the key in the file dictionary. A missing
		/// file gives -1.
		/// </summary>
		public override int GetFileName(int nPortValue, ParameterType Type, int nFileNumber, out string strFileName) 
		{ 
			strFileName = string.Empty; 
			IDsiFileGroupsClass fileGroup; 
			if (!GetFileGroup(nPortValue, out fileGroup)) 
				return -1; 
			IDsiFileItem file; 
			if (!fileGroup.Files.TryGetValue((ushort)nFileNumber, out file)) 
				return -1; 
			strFileName = file.Name; 
			return 0; 
		} 

		public override int GetGroupCount(int nPortValue, ParameterType Type, int nFileNumber, out int nGroupCount) 
		{ 
			nGroupCount = 0; 
			IDsiFileGroupsClass fileGroup; 
			if (!GetFileGroup(nPortValue, out fileGroup)) 
				return -1; 
			IDsiFileItem file; 
			if (!fileGroup.Files.TryGetValue((ushort)nFileNumber, out file)) 
				return -1; 
			nGroupCount = file.Groups.Count; 
			return 0; 
		} 

		public override int GetGroupName(int nPortValue, ParameterType Type, int nFileNumber, int nGroupNumber, out string strGroupName) 
		{ 
			strGroupName = string.Empty; 
			IDsiFileGroupsClass fileGroup; 
			if (!GetFileGroup(nPortValue, out fileGroup)) 
				return -1; 
			IDsiFileItem file; 
			if (!fileGroup.Files.TryGetValue((ushort)nFileNumber, out file)) 
				return -1; 
			IDsiGroupItem group; 
			if (!file.Groups.TryGetValue((ushort)nGroupNumber, out group)) 
				return -1; 
			strGroupName = group.Name; 
			return 0; 
		} 

		/// <summary>
		/// The group's custom elements are its member parameter numbers. They are copied out as
		/// ints in the order the collection yields them.
		/// </summary>
		public override int GetGroupParameters(int nPortValue, int nFileNumber, int nGroupNumber, out int[] ParameterNumbers) 
		{ 
			ParameterNumbers = null; 
			IDsiFileGroupsClass fileGroup; 
			if (!GetFileGroup(nPortValue, out fileGroup)) 
				return -1; 
			IDsiFileItem file; 
			if (!fileGroup.Files.TryGetValue((ushort)nFileNumber, out file)) 
				return -1; 
			IDsiGroupItem group; 
			if (!file.Groups.TryGetValue((ushort)nGroupNumber, out group)) 
				return -1; 
			var list = new List<int>(group.CustomElements.Data.Value.Count); 
			foreach (ushort value in group.CustomElements.Data.Value) 
				list.Add(value); 
			ParameterNumbers = list.ToArray(); 
			return 0; 
		} 

		/// <summary>
		/// Type is not consulted. Every group member is returned as a real parameter on the given
		/// port.
		/// </summary>
		public override int GetGroupParameters(int nPortValue, ParameterType Type, int nFileNumber, int nGroupNumber, out ParameterID[] parameterIDs) 
		{ 
			parameterIDs = null; 
			IDsiFileGroupsClass fileGroup; 
			if (!GetFileGroup(nPortValue, out fileGroup)) 
				return -1; 
			IDsiFileItem file; 
			if (!fileGroup.Files.TryGetValue((ushort)nFileNumber, out file)) 
				return -1; 
			IDsiGroupItem group; 
			if (!file.Groups.TryGetValue((ushort)nGroupNumber, out group)) 
				return -1; 
			var list = new List<ParameterID>(group.CustomElements.Data.Value.Count); 
			foreach (ushort value in group.CustomElements.Data.Value) 
				list.Add(new ParameterID(nPortValue, value, ParameterType.RealParameter)); 
			parameterIDs = list.ToArray(); 
			return 0; 
		} 

		/// <summary>
		/// Writable means the scaled value's CanWrite result is a success. A missing parameter
		/// returns -1 and leaves isWritable false.
		/// </summary>
		public override int GetParameterCanWrite(ParameterID pid, out bool isWritable) 
		{ 
			isWritable = false; 
			IDsiParameterItem parameter; 
			if (!GetParDiag(pid, out parameter)) 
				return -1; 
			isWritable = parameter.ScaledValue.CanWrite.IsSuccess(); 
			return 0; 
		} 

		/// <summary>
		/// Like GetDriveNetworkIo, this requires IsSupported, so every file and group query fails
		/// with -1 on a port whose file-groups class is present but unsupported.
		/// </summary>
		internal bool GetFileGroup(int port, out IDsiFileGroupsClass fileGroup) 
		{ 
			fileGroup = null; 
			if (IsDisposed) 
				return false; 
			if (!m_PortFileGroup.TryGetValue(port, out fileGroup)) 
				return false; 
			if (!fileGroup.IsSupported) 
				return false; 
			return true; 
		} 
		/// <summary>
		/// Passes the host's read-only status change on as an access-mode change. Nothing is raised
		/// once the accessor is disposed.
		/// </summary>
		private void m_udcHost_OnHostReadOnlyStatusChanged(object sender, EventArgs e) 
		{ 
			if (IsDisposed) 
				return; 
			OnAccessModeChanged(e); 
		} 
		/// <summary>
		/// DSI devices are reported as never read-only. ReadOnlyMode below passes the base value
		/// through without reading the device.
		/// </summary>
		public override bool IsDeviceReadOnly() 
		{ 
			return false; 
		} 
		public override bool ReadOnlyMode 
		{ 
			get 
			{ 
				return base.ReadOnlyMode; 
			} 
		} 
	} 
} 
