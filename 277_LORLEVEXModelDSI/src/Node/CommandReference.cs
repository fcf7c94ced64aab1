/*
 * Mutable value type that pairs a DsiCommonCommands value with a 16-bit reference number; both
 * properties read and write their backing fields directly.
 */
using LORLEVEX.Model.DSI.ControlIo;
using LORLEVEX.Model.DSI.Properties;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Utilities;
using System;
using System.Diagnostics;

namespace LORLEVEX.Model.DSI.Node
{
	public struct CommandReference {

		private DsiCommonCommands m_command;
		private UInt16 m_reference;

		public DsiCommonCommands Command {
			[DebuggerStepThrough]
			get {
				return m_command;
			}
			[DebuggerStepThrough]
			set {
				m_command = value;
			}
		}

		public UInt16 Reference {
			[DebuggerStepThrough]
			get {
				return m_reference;
			}
			[DebuggerStepThrough]
			set {
				m_reference = value;
			}
		}

		/// <summary>
		/// Sets both fields at once; the default struct value instead leaves the command at the
		/// enum's zero value and the reference at 0.
		/// </summary>
		public CommandReference(DsiCommonCommands command, UInt16 reference) {
			m_command = command;
			m_reference = reference;
		}
	}
}
