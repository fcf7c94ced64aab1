/*
 * View model for a hardware output terminal in the editor. It owns one InputPinVM, so function
 * blocks feed it, and lets the user pick a terminal from IOVM.OutputsList. For embedded terminals
 * it offers a grouped list of output configuration items chosen by the selected terminal's type
 * and number, and keeps the chosen item and the terminal item's ConfiguredType in step. IsPulse
 * combines the connected block's status-out configuration, its high level and the online state,
 * and is re-announced when either of the last two changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.Globalization;

namespace TORLELIX.SLE.ViewModel
{
	/// <summary>
	/// Represents a simple view model for hardware IO output terminal alias.
	/// </summary>
	public class OutputTerminalVM : TerminalVMBase
	{
        /// <summary>
        /// Terminal numbers that decide which configuration items GetOutputConfigList offers for
        /// plain output terminals.
        /// </summary>
        private static readonly int outputTerminal1Number = 18;
        private static readonly int outputTerminal2Number = 19;
        private static readonly int outputTerminal3Number = 20;
        private static readonly int outputTerminal4Number = 21;

		private ListCollectionView list;

		private OutputConfigurationItemVM selectedOutputConfigItem_;

		/// <summary>
		/// Created once per terminal; GetConfigurationItem and GetOutputConfigList hand out these
		/// same instances, so the reference checks in the setter and in Contains match them.
		/// </summary>
		private OutputConfigurationItemVM pulseTypeItem_ = new OutputConfigurationItemVM(EmbededTerminalType.OSSDWithTestpulse, SafetyLogicEditorVMRes.OutputConfigPulseTestCaption);
		private OutputConfigurationItemVM noPulseTypeItem_ = new OutputConfigurationItemVM(EmbededTerminalType.OSSDWithoutTestPulse, SafetyLogicEditorVMRes.OutputConfigNoPulseTestCaption);
		private OutputConfigurationItemVM swsOutputItem_ = new OutputConfigurationItemVM(EmbededTerminalType.SingleWireSafetyOutput, SafetyLogicEditorVMRes.OutputConfigSWSCaption);

		public OutputTerminalVM(VMBase parent)
            : base(parent)
        {
            // The terminal's pin is an input because lines run from a block's output into the
            // terminal.
            InputPinVM pin = new InputPinVM(this);
			PinVM = pin;
		}

        public bool IsEmbeddedTerminalSelected
        {
            get
            {
                if (SelectedItem == null)
                {
                    return false;
                }
                return SelectedItem.Source == IOSource.Embedded;
            }
        }

		public ListCollectionView OutputConfigItemList
		{
			get
			{
				// Rebuilt on first read or whenever the item set differs; the null check must come
				// first because OutputConfigItemListChange reads list.
				if (list == null || OutputConfigItemListChange)
				{
					list = new ListCollectionView(GetOutputConfigList().Cast<OutputConfigurationItemVM>().ToList());
					list.GroupDescriptions.Add(new PropertyGroupDescription("Group"));
				}
				return list;
			}
		}

		private bool OutputConfigItemListChange
		{
			get
			{
                // A fresh candidate list is built on every check and compared with the cached one.
                ListCollectionView new_list = new ListCollectionView(GetOutputConfigList().Cast<OutputConfigurationItemVM>().ToList());

				if (list.Count != new_list.Count)
				{
					return true;
				}

				int sameEntrys = 0;

				foreach (var newEntry in list)
				{
					if (new_list.Contains(newEntry))
					{
						sameEntrys++;
					}
				}

				// True when fewer than all entries match; e.g. cached [pulse, noPulse] against new
				// [pulse, sws] gives 1 <= 1, a rebuild, while two empty lists give 0 <= -1, no
				// rebuild.
				return sameEntrys <= (new_list.Count - 1);
			}
		}

        public OutputConfigurationItemVM SelectedOutputConfigItem
		{
			get { return selectedOutputConfigItem_; }
			set
			{
				// Pushes ConfiguredEmbeddedType into an embedded item, so clearing the selection
				// writes OSSDWithTestpulse to it.
				if (selectedOutputConfigItem_ != value)
				{
					selectedOutputConfigItem_ = value;

					var item = SelectedItem as EmbeddedTerminalItemVM;

					if (item != null)
					{
						item.ConfiguredType = ConfiguredEmbeddedType;
					}

					OnPropertyChangedAndTriggerDirty("SelectedOutputConfigItem");
				}
			}
		}

        /// <summary>
        /// Gets or sets terminal number of selected terminal. Invisible, used for saving only. 
        /// </summary>
        public override byte? TerminalNumber
        {
            get
            {
                if(SelectedItem == null)
                {
                    return null;
                }
                return SelectedItem.Number;
            }
            // Assignments are ignored; the number comes only from SelectedItem.
            set
            {
            }
        }

        /// <summary>
        /// Get list with terminals.
        /// </summary>
        public override ListCollectionView TerminalList
        {
            get
            {
                return IOVM.OutputsList;
            }
        }

		public override EmbededTerminalType ConfiguredEmbeddedType
		{
			get
			{
				// OSSDWithTestpulse is the fallback when no configuration item is chosen.
				if (SelectedOutputConfigItem == null)
				{
					return EmbededTerminalType.OSSDWithTestpulse;
				}

				return SelectedOutputConfigItem.Type;
			}
		}

        public override FunctionBlockVM ConnectedFBVM
        {
            get
            {
                // With no line at this terminal's pin, Find returns null and so does this getter.
                var connectLine = EditorVM.ConnectLineVMList.Find(line =>
                {
                    return line.VMInputID == this.PinVM.VMID;
                });
                if (connectLine == null)
                {
                    return null;
                }
                return connectLine.VMOutput.VMParent as FunctionBlockVM;
            }
        }
		public override TerminalItemVM SelectedItem
		{
			get
			{
				return base.SelectedItem;
			}

			set
			{
				if (base.SelectedItem != value)
				{
					base.SelectedItem = value;
					var embededTerminalItem = base.SelectedItem as EmbeddedTerminalItemVM;

					if (embededTerminalItem != null)
					{
						// The item's stored type round-trips through the SelectedOutputConfigItem
						// setter; a type GetConfigurationItem doesn't know yields null there,
						// which rewrites the item as OSSDWithTestpulse.
						SelectedOutputConfigItem = GetConfigurationItem(embededTerminalItem.ConfiguredType);
					}
					else
					{
						SelectedOutputConfigItem = null;
					}

					// Lets the view re-read the list, which rebuilds it for the new terminal.
					OnPropertyChanged("OutputConfigItemList");

                    OnPropertyChanged("IsEmbeddedTerminalSelected");
				}
			}
		}

        public bool IsPulse
        {
             get
             {
                // False unless a connected block has a StatusOutConfigVM with pulse set, is at
                // high level, and the terminal is online.
                if (ConnectedFBVM == null)
                {
                    return false;
                }
                StatusOutConfigVM statusOutConfigVm = ConnectedFBVM.ParamsConfigVM as StatusOutConfigVM;
                 return  statusOutConfigVm != null &&
                         (IsOnline && statusOutConfigVm.IsPulse && ConnectedFBVM.IsHighLevel);
             }
        }
		/// <summary>
		/// Sets SelectedOutputConfigItem to noPulseTypeItem_
		/// </summary>
		public void ChangeSelectedOutputConfigItemToNoPulseType()
		{
			SelectedOutputConfigItem = noPulseTypeItem_;
		}

		public OutputConfigurationItemVM GetConfigurationItem(EmbededTerminalType type)
		{
			// Types other than these three map to null.
			if (type == EmbededTerminalType.OSSDWithTestpulse)
			{
				return pulseTypeItem_;
			}
			else if (type == EmbededTerminalType.SingleWireSafetyOutput)
			{
				return swsOutputItem_;
			}
			else if (type == EmbededTerminalType.OSSDWithoutTestPulse)
			{
				return noPulseTypeItem_;
			}
			
			return null;
		}

		private List<OutputConfigurationItemVM> GetOutputConfigList()
		{
			List<OutputConfigurationItemVM> ls = new List<OutputConfigurationItemVM>();
			// Empty for no selection or a non-embedded terminal; multi-functional terminals get
			// pulse and no-pulse, outputs 18 and 19 pulse only, outputs 20 and 21 pulse and SWS,
			// and any other output number gets nothing.
			if(SelectedItem == null || SelectedItem.Source != IOSource.Embedded)
			{
				return ls;
			}
           
			if (SelectedItem.Type == IOPinType.Multi_Functional)
			{
				ls.Add(pulseTypeItem_);
				ls.Add(noPulseTypeItem_);
			}
            else if (SelectedItem.Type == IOPinType.Output)
            {
                if(SelectedItem.Number == outputTerminal1Number || 
                       SelectedItem.Number == outputTerminal2Number)
                {
                     ls.Add(pulseTypeItem_);
                }
                else if (SelectedItem.Number == outputTerminal3Number ||
                      SelectedItem.Number == outputTerminal4Number)
                {
                    ls.Add(pulseTypeItem_);
                    ls.Add(swsOutputItem_);
                }
            }

			return ls;
		}

        protected override void OnOnlinePropertyChanged()
        {
            // IsPulse depends on IsOnline, so it is re-announced here; the high-level hook below
            // does the same for the block side.
            OnPropertyChanged("IsPulse");
        }

        public virtual void OnOutputFBHighLevelChanged()
        {
            OnPropertyChanged("IsPulse");
        }
	}
}
