/*
 * Describes one wire table record that links an input and an output wireable element with a delay
 * string, a description and an AdType. It raises an event when its IO changes and can clone
 * itself.
 */
using System;
using Ccw.Simulator.Enum;

namespace Ccw.Simulator.Interface
{
	public interface IWireTableRecordViewModel
	{
		AdType AdType { get; }

		IWireableElementViewModel Input { get; set; }
		IWireableElementViewModel Output { get; set; }

		string Delay { get; set; }
		string Desc { get; set; }

		/// <summary>
		/// DelayValue is a get-only int, next to the settable Delay string.
		/// </summary>
		int DelayValue { get; }

		string InputText { get; }
		string OutputText { get; }

		IWireTableRecordViewModel Clone();

		event EventHandler<WireTableRecordIOChangedEventArgs> OnWireTableRecordIOChanged;
	}
}
