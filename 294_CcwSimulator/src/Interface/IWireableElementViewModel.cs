/*
 * Describes an element that can be wired: index, tab index, slot, IO and AD type, parent
 * container, tooltip and text, wire icon state and a value. It keeps a list of the elements it is
 * wired to and can compute wire icon points and wire shapes from an offset point.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using Ccw.Simulator.Enum;

namespace Ccw.Simulator.Interface
{
	public interface IWireableElementViewModel: ISimulatorViewModel
	{
		List<IWireableElementViewModel> WiredElements { get; set; }

		int Index { get; set; }
		/// <summary>
		/// TabIndex is get-only, while Index and Slot are settable.
		/// </summary>
		int TabIndex { get; }
		int Slot { get; set; }

		IOType IOType { get; set; }
		AdType AdType { get; set; }

		IWireableElementsContainer Parent { get; set; }

		string ToolTipContentFormat { get; set; }
		string ToolTipContent { get; set; }
		string TextBlockContent { get; set; }

		bool WireIconHighlight { get; set; }
		/// <summary>
		/// Visibility and tooltip for the wire icon are get-only.
		/// </summary>
		Visibility WireIconVisibility { get; }
		string WireIconToolTip { get; }
		bool ShowWireLine { get; set; }

		object Value { get; set; }

		bool IsReadOnly { get; set; }

		WireIcon WireIcon { get; set; }

		event EventHandler<ShowWireLineEventArgs> OnShowHideWireLine;

		Point GetWireIconLocationPoint(Point offsetPoint);

		/// <summary>
		/// The out flag reports whether the IO is on an expansion module, next to the wire shapes
		/// it returns.
		/// </summary>
		ObservableCollection<IWireShapeViewModel> GenerateWireShapes(Point offsetPoint, out bool isIOOnExpansion);

		void ClearWiredElements();

		void ClearValue();

		/// <summary>
		/// Adds one element to WiredElements, while ClearWiredElements empties that list.
		/// </summary>
		void AppendWiredElement(IWireableElementViewModel wiredElement);
	}
}
