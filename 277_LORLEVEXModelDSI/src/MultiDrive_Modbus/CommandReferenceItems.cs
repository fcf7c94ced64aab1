/*
 * Keeps four 16-bit values in a freezable holder: command, reference, status and feedback. Each
 * setter calls FailIfImmutable before storing, so the values can be set only until the object is
 * frozen. CloneUnfrozen copies all four into a new editable instance.
 */
using System;
using System.Diagnostics;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DSI.MultiDrive_Modbus
{
	/// <summary>
	/// This class holds the Command, Reference, Status and Feedback values.
	/// </summary>
	public class CommandReferenceItems : FreezableBase
	{
		private UInt16 m_command = 0;

		public UInt16 Command
		{
			[DebuggerStepThrough]
			get { return m_command; }
			set
			{
				FailIfImmutable();
				m_command = value;
			}
		}
		private UInt16 m_reference = 0;

		public UInt16 Reference
		{
			[DebuggerStepThrough]
			get { return m_reference; }
			set
			{
				FailIfImmutable();
				m_reference = value;
			}
		}
		private UInt16 m_status = 0;

		public UInt16 Status
		{
			[DebuggerStepThrough]
			get { return m_status; }
			set
			{
				FailIfImmutable();
				m_status = value;
			}
		}

		private UInt16 m_feedback = 0;
		/// <summary>
		/// returns the current feedback value.
		/// </summary>
		public UInt16 Feedback
		{
			[DebuggerStepThrough]
			get { return m_feedback; }
			set
			{
				FailIfImmutable();
				m_feedback = value;
			}
		}

		/// <summary>
		/// The copy starts unfrozen whatever state the source is in, so it can be edited and then
		/// frozen again.
		/// </summary>
		public override IFreezable CloneUnfrozen()
		{
			return new CommandReferenceItems() { Command = Command, Reference = Reference, Status = Status, Feedback = Feedback };
		}
	}
}
