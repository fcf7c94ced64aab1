/*
 * Shared base for terminal view models that bind a diagram terminal to one selectable I/O item. It
 * keeps the selected item's assigned count in step with the selection. It clears the selection
 * when the item's plug-in module is removed, when the terminal's line is deleted or when the
 * terminal itself is deleted, and it raises TerminalList changes whenever the I/O list changes.
 * Highlight and selection state decide the terminal's background colour, while derived classes
 * supply the number mapping, the item list and the connection lookups.
 */
using System;
using System.Windows.Data;
using TORLELIX.Logger;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ModuleExtensionInterface;
using TORLELIX.SLE.Interfaces;
using TORLELIX.Utility;

namespace TORLELIX.SLE.ViewModel
{
	public class InputsTypeChangedEventArgs : EventArgs
	{
		public InputsType SelectedInputType
		{
			get;
			private set;
		}

		public InputsTypeChangedEventArgs(InputsType it)
		{
			this.SelectedInputType = it;
		}
	}

	public abstract class TerminalVMBase : VMBase, ITerminalVMBase
	{
		/// <summary>
		/// Gets or sets terminal number.
		/// </summary>
		public abstract byte? TerminalNumber { get; set; }

		public abstract ListCollectionView TerminalList { get; }

		/// <summary>
		/// Subscribes to module removal only when a plug-in configuration is active, but always
		/// subscribes to IOVM list changes, so EditorVM and its IOVm must exist at construction.
		/// Cleanup removes both subscriptions.
		/// </summary>
		public TerminalVMBase(VMBase parent)
			: base(parent)
		{
			FBInstanceNumber = null;
			Index = null;
			if(null != GSRActivePluginConfig)
			{
				GSRActivePluginConfig.ModuleRemovedEvent += GSRActivePluginConfig_ModuleRemoved;
			}
			IOVM.IOListChangedEvent += IOVM_IOListChangedEvent;
		}

		void IOVM_IOListChangedEvent(object sender, EventArgs e)
		{
			OnPropertyChanged("TerminalList");
		}

		protected override void Cleanup()
		{
			base.Cleanup();
			if(null != GSRActivePluginConfig)
			{
				GSRActivePluginConfig.ModuleRemovedEvent -= GSRActivePluginConfig_ModuleRemoved;
			}
			IOVM.IOListChangedEvent -= IOVM_IOListChangedEvent;
		}

		/// <summary>
		/// Slot 0 maps to Plugin_1 and slot 1 to Plugin_2; any other slot index throws. A selection
		/// from the removed slot is cleared, which releases its assigned count.
		/// </summary>
		private void GSRActivePluginConfig_ModuleRemoved(object sender, PluginEventArgs e)
		{
			int moduleId = e.SlotIndex;
			IOSource moduleIOType;
			switch(moduleId)
			{
				case 0:
					moduleIOType = IOSource.Plugin_1;
					break;
				case 1:
					moduleIOType = IOSource.Plugin_2;
					break;
				default:
					throw new Exception(string.Format("UnSupported Slot Number:{0}", moduleId));
			}
			if(null != SelectedItem && SelectedItem.Source == moduleIOType)
			{
				SelectedItem = null;
			}
		}

		/// <summary>
		/// currently selected output
		/// </summary>
		private TerminalItemVM selectedItem_ = null;
		/// <summary>
		/// Gets or sets currently selected output item.
		/// </summary>
		/// <value>An instance of <see cref="TerminalItemVM"/> type that binding to treeview control ItemSource property.</value>
		public virtual TerminalItemVM SelectedItem
		{
			get { return this.selectedItem_; }
			set
			{
				// Uses reference comparison, so assigning the same item again does nothing and
				// counts are never changed twice. The old item's count is decreased before the new
				// item's count is increased. An embedded item gets its configured type from
				// ConfiguredEmbeddedType before it is counted, and in InputTerminalVM that read
				// throws if the terminal is not wired to an SMF input pin.
				if(this.selectedItem_ != value)
				{
					if(null != this.selectedItem_)
					{
						this.selectedItem_.DecreaseAssignedCount();
					}
					this.selectedItem_ = value;
					if(null != this.selectedItem_)
					{
						var terminalVM = this.selectedItem_ as EmbeddedTerminalItemVM;
						if(null != terminalVM)
						{
							terminalVM.ConfiguredType = ConfiguredEmbeddedType;
						}
						this.selectedItem_.IncreaseAssignedCount();
					}
					this.OnPropertyChangedAndTriggerDirty("SelectedItem");
				}
			}
		}

		/// <summary>
		/// Selects the first item that reports Available, in the order given by
		/// GetOrderedTerminalListForSelection. If no item is available, the selection is left
		/// unchanged.
		/// </summary>
		public virtual void SelectFirstAvailableItem()
		{
			var orderedList = GetOrderedTerminalListForSelection();
			foreach(var item in orderedList)
			{
				var rsItem = item as TerminalItemVM;
				if(rsItem.Available)
				{
					SelectedItem = rsItem;
					break;
				}
			}
		}

		protected virtual ListCollectionView GetOrderedTerminalListForSelection()
		{
			return TerminalList;
		}

		public int? FBInstanceNumber { get; set; }

		public int? Index { get; set; }

		public IOListVM IOVM
		{
			get
			{
				return EditorVM.IOVm;
			}
		}

		/// <summary>
		/// Gets configured embedded terminal type for input terminal.
		/// </summary>
		public abstract EmbededTerminalType ConfiguredEmbeddedType { get; }

		public IOPinVMBase PinVM { get; set; }

		public abstract FunctionBlockVM ConnectedFBVM { get; }

		/// <summary>
		/// LO, LS, RS and CM VM will call this function when lines connected with them is deleted.
		/// </summary>
		/// <param name="sender">deleted line.</param>
		public void OnConnectLineDelete(VMBase sender)
		{
			var line = sender as ConnectLineVM;
			if(null != line)
			{
				// Reacts only to lines where either end belongs to this terminal. Clearing the
				// selection first releases the item's assigned count before the terminal is
				// deleted and removed from the editor.
				if(line.VMOutput.VMParent.VMID == this.VMID || line.VMInput.VMParent.VMID == this.VMID)
				{
					if(null != SelectedItem)
					{
						SelectedItem = null;
					}
					Delete();
					EditorVM.RemoveTerminalVM(this);
				}
			}
		}
		/// <summary>
		/// Deletion releases the selected item through the SelectedItem setter.
		/// </summary>
		protected override void InternalDelete()
		{
			ClearValue();
		}
		public void ClearValue()
		{
			SelectedItem = null;
		}

		#region hiLight
		private bool isHighLevel_;
		public virtual bool IsHighLevel
		{
			get
			{
				return isHighLevel_;
			}
			set
			{
				// The derived hook runs before ViewBackgroundColor is raised, so it already sees
				// the new IsHighLevel value.
				if(isHighLevel_ != value)
				{
					isHighLevel_ = value;
					OnHighLevelChanged();
					OnPropertyChanged("ViewBackgroundColor");
				}
			}
		}

		protected virtual void OnHighLevelChanged()
		{ }

		public string ViewBackgroundColor
		{
			get
			{
				// Highlight takes priority over selection; for example, a terminal that is both
				// highlighted and selected shows the highlight colour.
				if(IsHighLevel)
				{
					return HighLevelBackgroundColor;
				}
				else if(this.IsSelected)
				{
					return SelectedBackgroundColor;
				}
				else
				{
					return NormalBackgroundColor;
				}
			}
		}

		protected virtual string HighLevelBackgroundColor
		{
			get
			{
				return "#4ED762";
			}
		}
		protected virtual string SelectedBackgroundColor
		{
			get
			{
				return "#787878";
			}
		}
		protected virtual string NormalBackgroundColor
		{
			get
			{
				return "#D2D2D2";
			}
		}

		protected override void OnIsSelectedChanged()
		{
			OnPropertyChanged("ViewBackgroundColor");
		}

		#endregion hiLight

		#region methods for track IOVM item available state change
		/// <summary>
		/// Empty hooks that derived classes can override to adjust item availability.
		/// </summary>
		public virtual void UpdateItemAvailableStateForReuse()
		{
		}

		public virtual void RestoreItemAvailableStateForReuse()
		{
		}
		#endregion
	}
}
