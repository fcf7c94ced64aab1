/*
 * Declares the expansion area view model: slot count and width, an end cap image and its width,
 * module holders and module view models. Modules are added by holder or by slot number, mouse
 * enter and leave on slots and the end cap, and opening or closing the context menu are passed in
 * as calls. The view model reports width changes and updates through two events.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Ccw.Simulator.Interface
{
	public interface IExpansionViewModel: ISimulatorViewModel, IContextMenuSuppoerted, IWireableElementsContainer
	{
		Canvas ParentCanvas { set; }

		int SlotsCount { get; set; }
		double SlotWidth { get; set; }
		BitmapImage EndCapImage { get; set; }
		double EndCapImageWidth { get; set; }
		ObservableCollection<IHolderViewModel> ModuleHolderViewModels { get; set; }
		List<IModuleViewModel> ExpansionModuleViewModels { get; set; }

		void ExpandView();
		void CollapseView();
		void AddModule(IHolderViewModel holder, string catalog);
		/// <summary>
		/// An overload that adds a module by slot number instead of by holder.
		/// </summary>
		void AddModule(ushort slot, string catalog);
		void OnMouseEnterEndCap();
		void OnMouseEnterSlot(object sender);
		/// <summary>
		/// The bool argument tells the call whether the mouse is on the end cap.
		/// </summary>
		void OnMouseLeaveSlot(bool isMouseOnEndCap);
		void OnMouseLeaveEndCap(bool isLeaveFromLeft);
		void ContextMenuOpen();
		void ContextMenuClose();

		event EventHandler<ExpansionWidthChangeEventArgs> OnExpansionWidthChanged;
		event EventHandler<EventArgs> OnExpansionUpdated;
	}
}
