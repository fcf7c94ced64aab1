/*
 * View model for a function block in the LLA lane, whose input pins are wired to output pins of
 * other function blocks. It reports which SMF or LLA instances feed its inputs and converts its
 * wiring to and from LogicFunctionConnectionData for copy and paste. GetConnectionData records one
 * entry for each connected input pin. SetConnectionData resizes the pins, updates the parameter
 * view and redraws each recorded link through EditorVM.
 */
using System;
using System.Collections.Generic;
using TORLELIX.Logger;
using TORLELIX.ServicesProvider;
using TORLELIX.Utility;
using TORLELIX.SLE.Interfaces;
using TORLELIX.ModelInterface.Common;

namespace TORLELIX.SLE.ViewModel
{
	public class LLAFunctionBlockVM : FunctionBlockVM
	{
		public LLAFunctionBlockVM(ToolboxItemData data, int instanceID, VMBase parent)
			: base(data, SafetyFunctionLane.LLA, instanceID, parent)
		{
		}

		public List<byte> SMFInstanceList
		{
			get
			{
				return GetConnectedInstanceList<SMFFunctionBlockVM>();
			}
		}

		public List<byte> LLAInstanceList
		{
			get
			{
				return GetConnectedInstanceList<LLAFunctionBlockVM>();
			}
		}

		/// <summary>
		/// Walks the input pins in order and collects the instance ID of each connected output pin
		/// whose block is of type T. Unconnected or other-typed pins are skipped, so list positions
		/// do not match pin indexes, and duplicates can appear.
		/// </summary>
		private List<byte> GetConnectedInstanceList<T>() where T : FunctionBlockVM
		{
			var instanceList = new List<byte>();
			for(int i = 0; i < InputPinCount; i++)
			{
				InputPinVM inputPinVM = InputPinVMs[i];
				OutputPinVM connectedOutputPinVM = inputPinVM.GetConnectedOutputPinVM();
				if(null != connectedOutputPinVM && connectedOutputPinVM.VMParent is T)
				{
					instanceList.Add((byte)connectedOutputPinVM.InstanceID);
				}
			}
			return instanceList;
		}

		protected override void SetConfiguredInput(InputPinVM inputPinVm, byte? configuredInput)
		{
			// A null configuration leaves the pin unconnected. Otherwise the first output pin of
			// the LLA block with that instance ID is wired to this input.
			if(configuredInput.HasValue)
			{
				var instanceId = configuredInput.Value;
				var fb = EditorVM.GetFunctionBlockVm(SafetyFunctionLane.LLA, instanceId);
				var outputPinVm = fb.OutputPinVMs[0];
				EditorVM.DrawConnectionBetweenNeighborLane(inputPinVm, outputPinVm);
			}
		}

		/// <summary>
		/// Left empty, so input configurations never change the pin count here.
		/// </summary>
		protected override void UpdateInputPinCount(byte?[] inputConfigs)
		{
		}

		#region Copy and paste

		public virtual LogicFunctionConnectionData GetConnectionData()
		{
			var connectionData = new LogicFunctionConnectionData((byte)InstanceID, UniqueId, (byte)InputPinCount);
			// Unconnected pins get no entry set on connectionData.
			for(int i = 0; i < InputPinCount; i++)
			{
				var outputPinVm = InputPinVMs[i].GetConnectedOutputPinVM();
				if(null != outputPinVm)
				{
					var fb = outputPinVm.VMParent as FunctionBlockVM;
					if(null == fb)
					{
						throw new GsrException(GetType().Name, "LLA can be only connected with another function block.");
					}
					var pinConnInfo = new PinConnectionInformation(GetConnectedFunctionType(fb), (byte)fb.InstanceID, false);
					connectionData.SetPinConnectInformation(pinConnInfo, i);
				}
			}
			return connectionData;
		}

		/// <summary>
		/// Only blocks in the LLA lane are accepted here. Any other block, or null, throws, which
		/// aborts GetConnectionData. Derived classes can override this to accept more types.
		/// </summary>
		protected virtual ConnectedFunctionType GetConnectedFunctionType(FunctionBlockVM connectedFb)
		{
			if(connectedFb != null && connectedFb.FunctionLane == SafetyFunctionLane.LLA)
			{
				return ConnectedFunctionType.LLA;
			}
			throw new GsrException(GetType().Name, "Before V8.01, LLA can only be connected with SMF");
		}

		public void SetConnectionData(LogicFunctionConnectionData connectionData)
		{
			if(null == connectionData)
			{
				throw new ArgumentNullException("connectionData");
			}

			// The pin count is set first so that InputPinVMs holds a pin for every recorded index
			// before the loop reads them. The count is changed even if the parameter view check
			// below throws.
			InputPinCount = connectionData.InputCount;

			var outConfig = ParamsConfigVM as LFParamsConfigVMBase;
			if(null == outConfig)
			{
				var errMsg = "The ParamsConfigVM is not the type of LFParamsConfigVMBase";
				Logger.Debug(errMsg);
				throw new Exception(errMsg);
			}
			outConfig.SelectedInputNumber = InputPinCount;
			for(int i = 0; i < InputPinCount; i++)
			{
				var inputPinVM = InputPinVMs[i];
				var pinConnectionInformation = connectionData.GetPinConnectInformation(i);
				RestorePinInformation(pinConnectionInformation, inputPinVM);
			}
		}

		protected virtual void RestorePinInformation(PinConnectionInformation pinConnectionInformation, InputPinVM inputPinVm)
		{
			byte instanceId = pinConnectionInformation.InstanceID;
			// An instance ID of 254 leaves the pin unconnected.
			if(instanceId == 254)
			{
				return;
			}
			// Only LLA links are redrawn; entries of any other type are ignored.
			switch(pinConnectionInformation.PinDataType)
			{
				case ConnectedFunctionType.LLA:
					var outputPinVm = EditorVM.GetOutputPinVm(SafetyFunctionLane.LLA, instanceId);
					EditorVM.DrawConnectionBetweenNeighborLane(inputPinVm, outputPinVm);
					break;
				default:
					break;
			}
		}
		#endregion Copy and paste
	}
}
