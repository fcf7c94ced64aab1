/*
 * Declares a container of wireable elements that can clear wired IOs, list its elements and show
 * or hide wire lines, with a matching event.
 */
using System;
using System.Collections.Generic;

namespace Ccw.Simulator.Interface
{
	public interface IWireableElementsContainer
	{
		void ClearWiredIOs();

		List<IWireableElementViewModel> GetWireableElements();

		void ShowHideWireLine(object sender, ShowWireLineEventArgs e);

		event EventHandler<ShowWireLineEventArgs> OnShowHideWireLine;
	}
}
