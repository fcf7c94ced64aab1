using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Ccw.Simulator.Factory;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator.ViewModel
{
	/// <summary>
	/// Keeps one module view model per slot in ExpansionModuleViewModels, indexed by slot, with
	/// null for an empty slot; the list is expected to hold at least SlotsCount entries, since
	/// every loop indexes it up to SlotsCount - 1.
	/// </summary>
	public class ExpansionViewModel : BaseViewModel, IExpansionViewModel
	{
		private bool isHideSlotDisplayed;

		private bool isMouseOverEndCap;
		private bool isMouseOverSlot;
		private bool isContextMenuOpen;

		/// <summary>
		/// Starts collapsed, so the ResetViewWidth call in the constructor only raises a
		/// width-changed event with width 0.
		/// </summary>
		private bool isViewCollapsed = true;
		private double viewWidth;
		private double endCapImageLeft;
		private IMessageManager messageManager = MessageManager.Instance;

		/// <summary>
		///     Initializes a new instance of the <see cref="ExpansionViewModel" /> class.
		/// </summary>
		public ExpansionViewModel()
		{
			ResetViewWidth();

			ControllerModel.OnResetEm += ResetModules;
			ControllerModel.OnAddExpansion += (sender, e) =>
			{
				AddModule(e.Slot, e.Catalog);
			};
		}

		/// <summary>
		///     Gets or sets the parent canvas.
		/// </summary>
		/// <value>
		///     The parent canvas.
		/// </value>
		public Canvas ParentCanvas { private get; set; }

		/// <summary>
		///     Gets or sets the slots count.
		/// </summary>
		/// <value>
		///     The slots count.
		/// </value>
		public int SlotsCount { get; set; }

		/// <summary>
		///     Gets or sets the width of the slot.
		/// </summary>
		/// <value>
		///     The width of the slot.
		/// </value>
		public double SlotWidth { get; set; }

		/// <summary>
		///     Gets or sets the position top.
		/// </summary>
		/// <value>
		///     The position top.
		/// </value>
		public double PositionTop { get; set; }

		/// <summary>
		///     Gets or sets the position left.
		/// </summary>
		/// <value>
		///     The position left.
		/// </value>
		public double PositionLeft { get; set; }

		/// <summary>
		///     Gets or sets the width of the view.
		/// </summary>
		/// <value>
		///     The width of the view.
		/// </value>
		public double ViewWidth
		{
			get
			{
				return viewWidth;
			}

			set
			{
				viewWidth = value;
				OnPropertyChanged("ViewWidth");
			}
		}

		/// <summary>
		/// Index of the last holder to show: the last occupied slot, plus one more when the empty
		/// slot is shown. With modules in slots 0 and 1 and the empty slot shown this is 2; with no
		/// modules and no empty slot it is -1, so no holder is visible.
		/// </summary>
		private int LastDisplayedModule
		{
			get
			{
				return GetLastModule() + (DisplayHideSlot() ? 1 : 0);
			}
		}

		/// <summary>
		///     Gets or sets the height of the view.
		/// </summary>
		/// <value>
		///     The height of the view.
		/// </value>
		public double ViewHeight { get; set; }

		/// <summary>
		///     Gets or sets the width of the end cap image.
		/// </summary>
		/// <value>
		///     The width of the end cap image.
		/// </value>
		public double EndCapImageWidth
		{
			get; set;
		}

		/// <summary>
		/// Sets the message manager instance.
		/// </summary>
		/// <value>
		/// The message manager instance.
		/// </value>
		public IMessageManager MessageManagerInstance
		{
			private get
			{
				return messageManager;
			}
			set
			{
				messageManager = value;
			}
		}

		/// <summary>
		///     Gets or sets the end cap image left.
		/// </summary>
		/// <value>
		///     The end cap image left.
		/// </value>
		public double EndCapImageLeft
		{
			get
			{
				return endCapImageLeft;
			}
			set
			{
				endCapImageLeft = value;
				OnPropertyChanged("EndCapImageLeft");
			}
		}

		/// <summary>
		///     Gets or sets the end cap image.
		/// </summary>
		/// <value>
		///     The end cap image.
		/// </value>
		public BitmapImage EndCapImage { get; set; }

		/// <summary>
		///     Gets or sets the module holder view models.
		/// </summary>
		/// <value>
		///     The module holder view models.
		/// </value>
		public ObservableCollection<IHolderViewModel> ModuleHolderViewModels { get; set; }

		/// <summary>
		///     Gets or sets the expansion module view models.
		/// </summary>
		/// <value>
		///     The expansion module view models.
		/// </value>
		public List<IModuleViewModel> ExpansionModuleViewModels { get; set; }

		/// <summary>
		/// Gets or sets the menu item view models.
		/// </summary>
		/// <value>
		/// The menu item view models.
		/// </value>
		public ObservableCollection<IMenuItemViewModel> MenuItemViewModels { get; set; }

		/// <summary>
		/// Occurs when [expansion width changed].
		/// </summary>
		public event EventHandler<ExpansionWidthChangeEventArgs> OnExpansionWidthChanged;
        public event EventHandler<ShowWireLineEventArgs> OnShowHideWireLine;
        public event EventHandler<EventArgs> OnExpansionUpdated;

		/// <summary>
		///     Adds the module.
		/// </summary>
		/// <param name="holder">The holder view model.</param>
		/// <param name="catalog">The catalog.</param>
		public void AddModule(IHolderViewModel holder, string catalog)
		{
			// A null holder, a missing factory or a null view each leave the slot and canvas
			// unchanged.
			if (holder == null)
			{
				return;
			}

			var slot = holder.Slot;
			var factory = ViewFactoryProducer.GetFactory<ExpansionModuleViewFactory>() as ExpansionModuleViewFactory;
			if (factory == null)
			{
				return;
			}

			var viewModel = factory.CreateViewModel(catalog, slot, this);
			viewModel.OnDelete += DeleteModule;
			viewModel.OnChange += ChangeModule;
            viewModel.OnShowHideWireLine += ShowHideWireLine;

            var view = factory.CreateView(catalog, viewModel);
			if (view == null)
			{
				return;
			}

			// The holder is marked occupied and the view is put on the canvas only after the view
			// exists, so a failed view creation leaves no half-added module.
			holder.IsEmpty = false;
			viewModel.ModuleView = view;
			ParentCanvas.Children.Add(view);
			// Replaces whatever is in the slot. On a catalog change, the old view has already been
			// taken off the canvas by ChangeModule before this line runs.
			ExpansionModuleViewModels[slot] = viewModel;
			Refresh();
		}

        public void ShowHideWireLine(object sender, ShowWireLineEventArgs e)
        {
            if (OnShowHideWireLine != null)
            {
                // The event is raised again with a null sender, so handlers cannot tell which
                // module raised it.
                OnShowHideWireLine(null, e);
            }
        }

		private void CommitExpansionsData()
		{
			// Slots after the first empty one stay null in the array, because the loop stops at
			// the first gap. Delete shifts modules down to keep them packed from slot 0.
			var expansions = new string[ExpansionModuleViewModels.Count];
			for (var i = 0; i < ExpansionModuleViewModels.Count; i++)
			{
				if (ExpansionModuleViewModels[i] == null)
				{
					break;
				}
				
				expansions[i] = ExpansionModuleViewModels[i].Catalog;
			}

			ControllerModel.UpdateExpesions(expansions);
		}
		/// <summary>
		///     Adds the module.
		/// </summary>
		/// <param name="slot">The slot.</param>
		/// <param name="catalog">The catalog.</param>
		public void AddModule(ushort slot, string catalog)
		{
			var holder = ModuleHolderViewModels[slot];
			AddModule(holder, catalog);
		}


		/// <summary>
		/// Resets the modules.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="EventArgs"/> instance containing the event data.</param>
		private void ResetModules(object sender, EventArgs args)
		{
			// Clears every slot up to SlotsCount and takes each view off the canvas, then does one
			// refresh for the whole reset.
			for(var i = 0; i < SlotsCount; i++)
			{
				var expansion = ExpansionModuleViewModels[i];
				if(expansion == null)
				{
					continue;
				}
				var slot = expansion.Slot;
				ExpansionModuleViewModels[slot] = null;
				ParentCanvas.Children.Remove(expansion.ModuleView);
			}
			Refresh();
			ExpansionUpdated();
		}

		/// <summary>
		///     Changes the module.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="CatalogEventArgs" /> instance containing the event data.</param>
		private void ChangeModule(object sender, CatalogEventArgs args)
		{
			var viewModel = sender as IModuleViewModel;
			if (viewModel == null)
			{
				return;
			}

			// Choosing the catalog the module already has does nothing, so the view is not
			// rebuilt.
			if (viewModel.Catalog.Equals(args.Catalog))
			{
				return;
			}

			ParentCanvas.Children.Remove(viewModel.ModuleView);
			AddModule(viewModel.HolderViewModel, args.Catalog);
			ExpansionUpdated();
		}
		/// <summary>
		/// Deletes the module.
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="args">The <see cref="System.EventArgs" /> instance containing the event data.</param>
		private void DeleteModule(object sender, EventArgs args)
		{
			var moduleViewModel = sender as IModuleViewModel;
			DeleteModule(moduleViewModel);
		}


		/// <summary>
		///     Deletes the module.
		/// </summary>
		/// <param name="moduleViewModel">The module view model.</param>
		private void DeleteModule(IModuleViewModel moduleViewModel)
		{
			if (moduleViewModel == null)
			{
				return;
			}
			ushort slot = moduleViewModel.Slot;

			// Walks from the top slot down to the one just above the deleted slot. Each later
			// module takes the holder, left position and slot number of the slot below it, so the
			// tooltips built from the slot number also change.
			for (int i = SlotsCount - 1; i > slot; i--)
			{
				// if it is base of slots, we need to stop loop because i - 1 will cause out of range exception.
				if (i == 0)
				{
					break;
				}

				if (ExpansionModuleViewModels[i] != null)
				{
					ExpansionModuleViewModels[i].HolderViewModel = ExpansionModuleViewModels[i - 1].HolderViewModel;
					ExpansionModuleViewModels[i].PositionLeft = ExpansionModuleViewModels[i].HolderViewModel.PositionLeft;
					ExpansionModuleViewModels[i].Slot = (ushort)(i - 1);

					var expansionViewModel = ExpansionModuleViewModels[i] as IExpansionModuleViewModel;
					if (expansionViewModel != null)
					{
						expansionViewModel.UpdateIOsToolTipBySlot();
					}
				}
			}

			// Removing the deleted slot and then appending null keeps the list length equal to
			// SlotsCount. Without the append, indexing up to SlotsCount - 1 would go out of range.
			ExpansionModuleViewModels.RemoveAt(slot);
			ParentCanvas.Children.Remove(moduleViewModel.ModuleView);

			ExpansionModuleViewModels.Add(null);
			Refresh();
			ExpansionUpdated();
		}

		/// <summary>
		///     Refreshes view names, holders, expansion data and the view width.
		/// </summary>
		private void Refresh()
		{
			// The order matters. Names and holders use the new slot numbers, the controller is
			// updated from the packed list, and the width is summed from the holder widths that
			// RefreshEmptyHolders has just set.
			RefreshViewName();
			RefreshEmptyHolders();
			CommitExpansionsData();
			ResetViewWidth();
		}

		/// <summary>
		///     This method will loop view holder view models to refresh its empty status.
		/// </summary>
		private void RefreshEmptyHolders()
		{
			// Lays holders end to end. With holder widths 40, 60 and 40, the left positions become
			// 0, 40 and 100.
			double postionLeft = 0;
			for (var i = 0; i < SlotsCount; i++)
			{
				if (ExpansionModuleViewModels[i] == null)
				{
					ModuleHolderViewModels[i].IsEmpty = true;
					ModuleHolderViewModels[i].ViewWidth = ModuleHolderViewModels[i].DefaultViewWidth;
				}

				else
				{
					ModuleHolderViewModels[i].IsEmpty = false;
					ModuleHolderViewModels[i].ViewWidth = ExpansionModuleViewModels[i].ViewWidth;
					ExpansionModuleViewModels[i].PositionLeft = postionLeft;
				}

				ModuleHolderViewModels[i].PositionLeft = postionLeft;
				postionLeft += ModuleHolderViewModels[i].ViewWidth;
			}

			OnPropertyChanged("ModuleHolderViewModels");
		}

		/// <summary>
		///     Called when [mouse enter end cap].
		/// </summary>
		public void OnMouseEnterEndCap()
		{
			isMouseOverEndCap = true;
			ResetViewWidth();
		}

		/// <summary>
		///     Success mouse enter on a empty slot will show a empty slot image by this method.
		/// </summary>
		/// <param name="sender">The sender.</param>
		public void OnMouseEnterSlot(object sender)
		{
			// The label's Tag must hold a slot index as text. Parsing fails with an exception if
			// it does not, and the index must also be below the holder count.
			int mouseOverIndex = short.Parse(((Label)sender).Tag.ToString());
			// Only an empty slot at or past the last displayed index counts, so hovering a gap
			// between modules does not change what is shown.
			if (ModuleHolderViewModels[mouseOverIndex].IsEmpty && mouseOverIndex >= LastDisplayedModule)
			{
				isMouseOverSlot = true;
				ResetViewWidth();
			}
		}


		/// <summary>
		///     As soon as mouse leave expansion, the "empty slot image" should be hide. call this method
		///     to do this.
		/// </summary>
		/// <param name="isMouseOnEndCap">if set to <c>true</c> [is mouse on end cap].</param>
		public void OnMouseLeaveSlot(bool isMouseOnEndCap)
		{
			isMouseOverSlot = false;
			// When the mouse moves onto the end cap, the width is left as it is, so the empty slot
			// does not flicker while isMouseOverEndCap is being set.
			if(!isMouseOnEndCap)
			{
				ResetViewWidth();
			}
		}

		/// <summary>
		///     Called when [mouse leave end cap].
		/// </summary>
		/// <param name="isLeaveFromLeft">if set to <c>true</c> [is leave from left].</param>
		public void OnMouseLeaveEndCap(bool isLeaveFromLeft)
		{
			isMouseOverEndCap = false;
			if (!isLeaveFromLeft)
			{
				ResetViewWidth();
			}
		}

		/// <summary>
		/// Context menu open.
		/// </summary>
		public void ContextMenuOpen()
		{
			isContextMenuOpen = true;
		}

		/// <summary>
		///     Context menu close.
		/// </summary>
		public void ContextMenuClose()
		{
			isContextMenuOpen = false;
			ResetViewWidth();
		}

		/// <summary>
		/// Clears the module IO's wired condition.
		/// </summary>
		public void ClearWiredIOs()
		{
			foreach (var module in ExpansionModuleViewModels)
			{
				if (module != null)
				{
					module.ClearWiredIOs();
				}
			}
		}

		/// <summary>
		/// Expands the view.
		/// </summary>
		public void ExpandView()
		{
			isViewCollapsed = false;
			ResetViewWidth();
		}

		/// <summary>
		/// Collapses the view.
		/// </summary>
		public void CollapseView()
		{
			isViewCollapsed = true;

			var args = new ExpansionWidthChangeEventArgs
			{
				Width = 0
			};
			// A collapsed view always reports width 0, whatever the slots contain.
			if (OnExpansionWidthChanged != null)
			{
				OnExpansionWidthChanged(this, args);
			}
		}

		/// <summary>
		///     Resets the width of the view.
		/// </summary>
		private void ResetViewWidth()
		{
			if (isViewCollapsed)
			{
				CollapseView();
				return;
			}

			double viewWidth = 0;
			for (int i = 0; i < SlotsCount; i++)
			{
				// Slots past LastDisplayedModule are collapsed and add nothing to the width.
				if (!(i <= LastDisplayedModule))
				{
					ModuleHolderViewModels[i].Visibility = Visibility.Collapsed;
					continue;
				}

				ModuleHolderViewModels[i].Visibility = Visibility.Visible;
				viewWidth += ModuleHolderViewModels[i].ViewWidth;
			}

			// The end cap sits right after the visible holders. With holders totalling 100 and an
			// end cap width of 20, ViewWidth is 120 and EndCapImageLeft is 100.
			ViewWidth = viewWidth + EndCapImageWidth;
			EndCapImageLeft = viewWidth;

			var args = new ExpansionWidthChangeEventArgs
			{
				Width = ViewWidth
			};
			if (OnExpansionWidthChanged != null)
			{
				OnExpansionWidthChanged(this, args);
			}
		}

		/// <summary>
		/// Raises the expansion updated event.
		/// </summary>
		private void ExpansionUpdated()
		{
			var args = new EventArgs();
			if (OnExpansionUpdated != null)
			{
				OnExpansionUpdated(this, args);
			}
		}

		/// <summary>
		/// Refreshes the name of the view.
		/// </summary>
		private void RefreshViewName()
		{
			foreach(var module in ExpansionModuleViewModels)
			{
				if(module == null || module.ModuleView == null)
				{
					continue;
				}
				// Each view is renamed from its current slot number, so names follow the modules
				// after a delete shifts them.
				var name = string.Format("expm{0}", module.Slot);
				var userControl = module.ModuleView as UserControl;
				if(userControl != null)
				{
					userControl.Name = name;
				}
			}
		}

		/// <summary>
		/// Gets the last module.
		/// </summary>
		/// <returns></returns>
		private int GetLastModule()
		{
			for(var i = SlotsCount - 1; i >= 0;i--)
			{
				if(ExpansionModuleViewModels[i] != null)
				{
					return i;
				}
			}

			// Returns -1 when no slot is occupied.
			return -1;
		}

		/// <summary>
		/// Displays the hide slot.
		/// </summary>
		/// <returns></returns>
		private bool DisplayHideSlot()
		{
			// With every slot filled there is no empty slot left to show.
			if(IsSlotFull)
			{
				return false;
			}
			
			// When pwoer on, hide the slot. 
			if( ControllerModel.IsPowerOn )
			{
				isHideSlotDisplayed = false;
			}
			else
			{
				// Prior to showing hide slot, check if mouse is at position that should display expansion ui.
				// When to show the hide slot:
				// 1. mouse is at end cap
				// 2. mouse is at hide slot (empty slot ui)
				// 3. context menu is about to open and isHideSlotDisplayed is true. 
				//    we'll want to keep last state. If last state is set to false in IsDisplayHideSlot, then return false.
				isHideSlotDisplayed = isMouseOverEndCap || isMouseOverSlot || (isContextMenuOpen && isHideSlotDisplayed);
			}			

			return isHideSlotDisplayed;
		}

		/// <summary>
		/// Gets a value indicating whether this instance is slot full.
		/// </summary>
		/// <value>
		/// <c>true</c> if this instance is slot full; otherwise, <c>false</c>.
		/// </value>
		private bool IsSlotFull
		{
			get
			{
				// When SlotsCount is 0 this compares -1 with -1 and returns true.
				return GetLastModule() == (SlotsCount - 1);
			}
		}

        public List<IWireableElementViewModel> GetWireableElements()
        {
            List<IWireableElementViewModel> result = new List<IWireableElementViewModel>();
            
            foreach (var moduleViewModel in ExpansionModuleViewModels)
            {
                if (moduleViewModel != null)
                {
                    List<IWireableElementViewModel> moduleIOWireableElements = moduleViewModel.GetWireableElements();
                    result.AddRange(moduleIOWireableElements);
                }
            }

            return result;
        }
	}
}
