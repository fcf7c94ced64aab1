/*
 * Runs the port-verification step for a standard-drive node, reading conflict bit masks from the
 * primary module's port verification data. Run stops early when verification is unsupported or no
 * conflict bit is set. Otherwise it first reports incompatible, broken and duplicate conflicts
 * through the token, then collects changed and NVS-corrupt ports, waits for user input on them and
 * writes the accept command. CreatePortConflictList turns each conflict mask into port numbers.
 * Port descriptions come either from the configured node's modules or from device information read
 * from the port.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.PeripheralPorts;
using LORLEVEX.Model.DPI.PortVerification;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;

namespace LORLEVEX.OperationComponents.StdDrive
{
	/// <summary>
	/// Process portion of the "Verify Ports" workflow
	/// </summary>
	public class VerifyPorts : Workflow
	{
		/// <summary>
		/// The whole step counts as one progress unit, and Run reports 1 at each of its three
		/// exits.
		/// </summary>
		public override uint GetProgressRatio()
		{
			return 1;
		}

		public override void Run(TaskToken token)
		{
			token.Progress.Report(Properties.Resources.Subroutine_VerifyPorts);

			IStdDriveNode configurationNode = (IStdDriveNode)WorkflowConfiguration.ConfiguredNode;

			// IsSupported has to come before GetConflicts, which calls GetValue on the same data
			// without the null check that IsSupported makes.
			if (IsSupported() == false)
			{
				token.Progress.Report(1);
				return;
			}

			// AllConflicts uses the combined mask. With no bit set, both the user dialog and the
			// accept-command write are skipped.
			if (GetConflicts(ConflictType.AllConflicts).Count == 0)
			{
				token.Progress.Report(1);
				return;
			}

			// Unresolvable conflicts are handled before the user is asked about the resolvable
			// ones.
			this.CheckUnresolvableConflicts(token, configurationNode);
			this.CheckResolvableConflicts(token, configurationNode);

			token.Progress.Report(1);
		}

		/// <summary>
		/// gets the description of the module on the given port, or the default device text
		/// </summary>
		/// <param name="configurationNode"></param>
		/// <param name="portNumber"></param>
		/// <returns></returns>
		private string GetModuleInfo(IStdDriveNode configurationNode, byte portNumber)
		{
			IStdDriveModule module;
			// TryGetValue leaves module null when the port has no configured module, and the check
			// below handles that case.
			configurationNode.Ports.TryGetValue(portNumber, out module);

			string description = string.Empty;
			if (module.IsNotNull())
			{
				description = module.DeviceInfo.DeviceDescription;
			}

			// An empty description, from a missing module or a module with empty text, falls back
			// to the default device text.
			if (description == string.Empty)
			{
				description = Properties.Resources.Subroutine_VerifyPort_DefaultDeviceText;
			}

			return description;
		}

		/// <summary>
		/// check for unresolvable errors
		/// </summary>
		/// <param name="token"></param>
		/// <param name="configurationNode"></param>
		private void CheckUnresolvableConflicts(TaskToken token, IStdDriveNode configurationNode)
		{
			byte currentPortNumber = 0;
			string currentName = string.Empty;
			
			// FirstOrDefault yields 0 for an empty list, so 0 means no conflict of this kind. Only
			// the lowest conflicting port is reported.
			currentPortNumber = this.GetConflicts(ConflictType.Incompatible).FirstOrDefault();
			if (currentPortNumber != 0)
			{
				currentName = this.GetModuleInfo(configurationNode, currentPortNumber);
				// The message is formatted with the module description first and the port number
				// second.
				token.ThrowIfEnding(new Result("Incompatible conflict detected", Properties.Resources.Subroutine_VerifyPort_ErrorHeaderText, string.Format(CultureInfo.CurrentCulture, Properties.Resources.Subroutine_VerifyPort_Incompatible, currentName, currentPortNumber)));
			}

			currentPortNumber = this.GetConflicts(ConflictType.Broken).FirstOrDefault();
			if (currentPortNumber != 0)
			{
				currentName = this.GetModuleInfo(configurationNode, currentPortNumber);
				token.ThrowIfEnding(new Result("Broken conflict detected", Properties.Resources.Subroutine_VerifyPort_ErrorHeaderText, string.Format(CultureInfo.CurrentCulture, Properties.Resources.Subroutine_VerifyPort_Broken, currentName, currentPortNumber)));
			}

			currentPortNumber = this.GetConflicts(ConflictType.Duplicate).FirstOrDefault();
			if (currentPortNumber != 0)
			{
				currentName = this.GetModuleInfo(configurationNode, currentPortNumber);
				token.ThrowIfEnding(new Result("Duplicate conflict detected", Properties.Resources.Subroutine_VerifyPort_ErrorHeaderText, string.Format(CultureInfo.CurrentCulture, Properties.Resources.Subroutine_VerifyPort_Duplicate, currentName, currentPortNumber)));
			}
		}

		/// <summary>
		/// check for resolvable errors.  dialog box will be displayed
		/// </summary>
		/// <param name="token"></param>
		/// <param name="configurationNode"></param>
		private void CheckResolvableConflicts(TaskToken token, IStdDriveNode configurationNode)
		{
			string deviceName;
			List<PortConflictInfo> resolvableConflicts = new List<PortConflictInfo>();

			// device(s) have been swapped.. take the new port, or go back to the original set on this port
			foreach (byte currentPortNumber in this.GetConflicts(ConflictType.Changed))
			{
				IStdDriveModule module;
				configurationNode.Ports.TryGetValue(currentPortNumber, out module);

				// The name comes from device information read from the port; a blank name is
				// replaced with the default text.
				deviceName = this.GetDeviceInfo(currentPortNumber, token, configurationNode);
				if (deviceName.IsNullOrWhiteSpace())
				{
					deviceName = Properties.Resources.Subroutine_VerifyPort_DefaultDeviceText;
				}

				// A null module means the configured node has nothing on this port, so the entry
				// reads as removed. Otherwise the message names the configured module's
				// description.
				if (module.IsNull())
				{
					resolvableConflicts.Add(new PortConflictInfo(currentPortNumber, deviceName, Properties.Resources.Subroutine_VerifyPort_PeripheralRemoved));
				}
				else
				{
					resolvableConflicts.Add(new PortConflictInfo(currentPortNumber, deviceName, string.Format(CultureInfo.CurrentCulture, Properties.Resources.Subroutine_VerifyPort_PeripheralReplaced, module.DeviceInfo.DeviceDescription)));
				}
			}

			// NVS corruption
			foreach (byte currentPortNumber in this.GetConflicts(ConflictType.NvsCorruption))
			{
				// NVS-corrupt ports are described from the configured module, not from a device
				// read.
				deviceName = this.GetModuleInfo(configurationNode, currentPortNumber);
				resolvableConflicts.Add(new PortConflictInfo(currentPortNumber, deviceName, Properties.Resources.Subroutine_VerifyPort_NvsCorrupt));
			}

			// User input is awaited before the write below, so the accept command goes out only
			// after the user responds.
			token.AwaitUserInput(new VerifyPortsViewModel(
				Properties.Resources.Subroutine_VerifyPort_ErrorMessage, 
				Properties.Resources.Subroutine_VerifyPort_ErrorResolution, 
				resolvableConflicts));

			this.VerifyPortsWrite(token);
		}

		#region Helper functions

		private bool IsSupported()
		{
			IDpiPortVerificationClass control;
			// control stays null when the module data has no verification class.
			this.WorkflowConfiguration.ConfiguredNode.PrimaryModule.Data.TryGetValue(out control);

			if (control.IsNull())
			{
				return false;
			}

			return control.IsSupported;
		}

		private List<byte> GetConflicts(ConflictType conflict)
		{
			List<byte> rtn = new List<byte>();

			var conflicts = this.WorkflowConfiguration.ConfiguredNode.PrimaryModule.Data.GetValue<IDpiPortVerificationClass>().DeviceConflictBits.Data.Value;

			// A ConflictType not listed here leaves rtn as an empty list.
			switch (conflict)
			{
				case ConflictType.AllConflicts:
					rtn = this.CreatePortConflictList(conflicts.Conflicts);
					break;
				case ConflictType.Broken:
					rtn = this.CreatePortConflictList(conflicts.Broken);
					break;
				case ConflictType.Changed:
					rtn = this.CreatePortConflictList(conflicts.Changed);
					break;
				case ConflictType.Duplicate:
					rtn = this.CreatePortConflictList(conflicts.Duplicate);
					break;
				case ConflictType.Incompatible:
					rtn = this.CreatePortConflictList(conflicts.Incompatible);
					break;
				case ConflictType.NvsCorruption:
					rtn = this.CreatePortConflictList(conflicts.NvsCorrupt);
					break;
			}

			return rtn;
		}

		private string GetDeviceInfo(byte portNumber, TaskToken token, IStdDriveNode configurationNode)
		{
			// Items is zero-based, so port 1 reads Items[0].
			var port = configurationNode.PrimaryModule.Data.GetValue<IDpiPortVerificationClass>().Items[portNumber - 1];
			var deviceInfo = port.DeviceInformation;

			// ReadRetry refreshes the device information before Data.Value is read.
			deviceInfo.ReadRetry(token, false);

			// FamilyText and ConfigText are joined by a space. If both are empty, the result " "
			// is whitespace and the caller substitutes the default text.
			return deviceInfo.Data.Value.FamilyText + " " + deviceInfo.Data.Value.ConfigText;
		}

		/// <summary>
		/// helper to command the port verify signal to clear the conflicts
		/// </summary>
		/// <param name="token"></param>
		private void VerifyPortsWrite(TaskToken token)
		{
			var command = this.WorkflowConfiguration.ConfiguredNode.PrimaryModule.Data.GetValue<IDpiPortVerificationClass>().PortAcceptCommand;

			// ushort.MaxValue sets all 16 bits, so every port is accepted in one write.
			command.WriteRetry(token, (PortBitFlags)ushort.MaxValue, false);
		}

		private List<byte> CreatePortConflictList(PortBitFlags flags)
		{
			List<byte> rtn = new List<byte>();

			// Bits 0 through 14 are checked and bit i gives port i; bit 15 is not examined. For
			// example, flags 0x000A (bits 1 and 3) give [1, 3].
			for (int i = 0; i <= 14; i++)
			{
				if (flags.HasFlag((PortBitFlags)((ushort)1 << i)))
				{
					rtn.Add((byte)i);
				}
			}

			return rtn;
		}

		#endregion 
	}
}
