using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using ZalveLia.Workbench.Wpf.Core;
using Ccw.Simulator.Enum;
using Ccw.Simulator.Interface;

namespace Ccw.Simulator.ViewModel
{
	/// <summary>
	///     WireTableViewModel.
	///     Responsible for communicating with and updating the View
	///     - via Data Binding and events.
	/// </summary>
	public class WireTableViewModel : BaseViewModel, IWireTableViewModel
	{
		#region Fields

		/// <summary>
		/// Defaults to the shared singleton; the setter lets another manager be supplied before
		/// import or export runs.
		/// </summary>
		private IWireTableManager wireTableManager = WireTableManager.Instance;
		/// <summary>
		/// Last selection per tab, so switching tabs restores the record the user had selected
		/// there.
		/// </summary>
		private IWireTableRecordViewModel lastDigitalCurrentRecord;
		private IWireTableRecordViewModel lastAnalogCurrentRecord;
		private IWireTableRecordViewModel currentRecord;

		/// <summary>
		/// Starts as Unknown, so the first real tab selection always passes the change check and
		/// restores a record.
		/// </summary>
		private AdType selectedTabAdType = AdType.Unknown;
		#endregion

		#region Properties
		/// <summary>
		///     Gets or sets the wire table manager.
		/// </summary>
		/// <value>
		///     The wire table manager instance.
		/// </value>
		public IWireTableManager WireTableManagerInstance
		{
			protected get { return wireTableManager; }
			set { wireTableManager = value; }
		}

		/// <summary>
		///     Gets or sets the ad type of the selected tab.
		/// </summary>
		/// <value>
		///     The ad type of the selected tab.
		/// </value>
		public AdType SelectedTabAdType
		{
			get { return selectedTabAdType; }
			set
			{
				// Unknown is ignored, so the last real tab type stays in effect for add, delete
				// and the combo box lists.
				if (AdType.Unknown.Equals(value))
				{
					return;
				}
				// Setting the same tab again must not reassign CurrentRecord, which would rebuild
				// the combo boxes and raise the change event.
				if (selectedTabAdType == value)
				{
					return;
				}

				// Assigned before CurrentRecord is set, because the CurrentRecord setter reads
				// this field to pick the tab memory to update and the lists to build.
				selectedTabAdType = value;
				if (selectedTabAdType == AdType.Digital)
				{
					CurrentRecord = lastDigitalCurrentRecord;
				}
				else if (selectedTabAdType == AdType.Analog)
				{
					CurrentRecord = lastAnalogCurrentRecord;
				}
			}
		}

		/// <summary>
		/// Gets a value indicating whether this instance is read only.
		/// </summary>
		/// <value>
		///   <c>true</c> if this instance is read only; otherwise, <c>false</c>.
		/// </value>
		public bool IsReadOnly
		{
			// The table is editable only while the controller is powered off; add, delete and
			// import all check this.
			get { return ControllerModel.IsPowerOn; }
		}

		/// <summary>
		/// Gets or sets the wire table response ios.
		/// </summary>
		/// <value>
		/// The wire table response ios.
		/// </value>
		public ObservableCollection<IOComboBoxItem> InputComboBoxItems { get; set; }

		/// <summary>
		/// Gets or sets the wire table command ios.
		/// </summary>
		/// <value>
		/// The wire table command ios.
		/// </value>
		public ObservableCollection<IOComboBoxItem> OutputComboBoxItems { get; set; }

		/// <summary>
		///     Gets or sets the digital records.
		/// </summary>
		/// <value>
		///     The digital records.
		/// </value>
		public ObservableCollection<IWireTableRecordViewModel> DigitalRecords { get; set; }

		/// <summary>
		///     Gets or sets the analog records.
		/// </summary>
		/// <value>
		///     The analog records.
		/// </value>
		public ObservableCollection<IWireTableRecordViewModel> AnalogRecords { get; set; }

		/// <summary>
		///     Gets or sets the current record.
		/// </summary>
		/// <value>
		///     The current record.
		/// </value>
		public IWireTableRecordViewModel CurrentRecord
		{
			get { return currentRecord; }
			set
			{
				// Null is allowed; ResetComboBoxesSource then leaves the current combo box items
				// unchanged.
				currentRecord = value;

				// reset current input and output combox item source
				ResetComboBoxesSource(currentRecord);

				// With Unknown as the tab type, neither tab memory is updated, but the event is
				// still raised.
				if (selectedTabAdType == AdType.Digital)
				{
					lastDigitalCurrentRecord = currentRecord;
				}
				else if (selectedTabAdType == AdType.Analog)
				{
					lastAnalogCurrentRecord = currentRecord;
				}

				var currentTypeChanged = new WireTableCurrentRecordChangedEventArgs
				{
					CurrentRecordViewModel = currentRecord
				};

				if (OnCurrentRecordChanged != null)
				{
					OnCurrentRecordChanged(this, currentTypeChanged);
				}
			}
		}
		#endregion

		#region private properties
		/// <summary>
		/// Gets or sets the controller view model.
		/// </summary>
		/// <value>
		/// The controller view model.
		/// </value>
		private IControllerViewModel ControllerViewModel { get; set; }
		#endregion

		#region commands

		/// <summary>
		/// Gets or sets the add command.
		/// </summary>
		/// <value>
		/// The add command.
		/// </value>
		public ICommand AddCommand { get; set; }

		/// <summary>
		/// Gets or sets the delete command.
		/// </summary>
		/// <value>
		/// The delete command.
		/// </value>
		public ICommand DeleteCommand { get; set; }

		/// <summary>
		/// Gets or sets the import command.
		/// </summary>
		/// <value>
		/// The import command.
		/// </value>
		public ICommand ImportCommand { get; set; }

		/// <summary>
		/// Gets or sets the export command.
		/// </summary>
		/// <value>
		/// The export command.
		/// </value>
		public ICommand ExportCommand { get; set; }
		#endregion

		#region events
		/// <summary>
		/// Occurs when [on current record changed].
		/// </summary>
		public event EventHandler<WireTableCurrentRecordChangedEventArgs> OnCurrentRecordChanged;

		#endregion
		#region Constructor

		/// <summary>
		/// Initializes a new instance of the <see cref="WireTableViewModel" /> class.
		/// </summary>
		/// <param name="controllerViewModel">The controller.</param>
		/// <param name="records">The records.</param>
		public WireTableViewModel(IControllerViewModel controllerViewModel, List<IWireTableRecordViewModel> records)
		{
			// Export has no CanExecute, so it stays available while powered on and with an empty
			// table.
			AddCommand = new RelayCommand(ExecuteAdd, CanExecuteAdd);
			DeleteCommand = new RelayCommand(ExecuteDelete, CanExecuteDelete);
			ImportCommand = new RelayCommand(ExecuteImport, CanExecuteImport);
			ExportCommand = new RelayCommand(ExecuteExport);

			InputComboBoxItems = new ObservableCollection<IOComboBoxItem>();
			OutputComboBoxItems = new ObservableCollection<IOComboBoxItem>();
			ControllerViewModel = controllerViewModel;
			DigitalRecords = new ObservableCollection<IWireTableRecordViewModel>();
			AnalogRecords = new ObservableCollection<IWireTableRecordViewModel>();
			// Records are split by AdType: anything not Digital goes to the analog list.
			InitWireTableRecordRecords(records);
		}
		#endregion

		#region private methods
		/// <summary>
		/// Initializes the wire table record records.
		/// </summary>
		/// <param name="records">The records.</param>
		private void InitWireTableRecordRecords(List<IWireTableRecordViewModel> records)
		{
			DigitalRecords.Clear();
			AnalogRecords.Clear();
			// Does not unsubscribe from records it previously held, so after an import the old
			// records can still reach OnWireTableRecordIOChanged.
			foreach (var record in records)
			{
				if (record.AdType == AdType.Digital)
				{
					DigitalRecords.Add(record);
				}
				else
				{
					AnalogRecords.Add(record);
				}

				// Subscribed after the record is placed in its list, so the handler sees it among
				// the existing records.
				record.OnWireTableRecordIOChanged += OnWireTableRecordIOChanged;
			}
		}

		/// <summary>
		/// Called when [wire table record command parent changed].
		/// </summary>
		/// <param name="sender">The sender.</param>
		/// <param name="e">The <see cref="WireTableRecordIOChangedEventArgs"/> instance containing the event data.</param>
		private void OnWireTableRecordIOChanged(object sender, WireTableRecordIOChangedEventArgs e)
		{
			// Events from senders that are not record view models are ignored.
			var record = sender as IWireTableRecordViewModel;

			if (record == null)
			{
				return;
			}

			var wireableElement = e.WireableElement;

			// Only analog elements on a UPM or expansion module re-pair; digital changes and other
			// parents leave the partner as it is.
			if (wireableElement.IOType == IOType.Input)
			{
				// when input changed, reset the corresponding output
				if (wireableElement.Parent is IUpmViewModel)
				{
					// A UPM input must pair with a UPM output, so the output moves to the first
					// analog output on that kind of module.
					var ouputs = GetAnalogOutputs<IUpmViewModel>();

					// First() throws if no analog output exists for this parent type.
					record.Output = ouputs.First();
				}
				else if (wireableElement.Parent is IExpansionModuleViewModel)
				{
					var ouputs = GetAnalogOutputs<IExpansionModuleViewModel>();

					record.Output = ouputs.First();
				}
			}
			else if (wireableElement.IOType == IOType.Output)
			{
				// when output changed, reset the corresponding input
				if (wireableElement.Parent is IUpmViewModel)
				{
					// Inputs already used by other analog records are excluded. Because this
					// record is not passed, its own current input also counts as used.
					var inputs = GetAnalogAvailableInputs<IUpmViewModel>();

					// First() throws if every input of this parent type is already wired.
					record.Input = inputs.First();
				}
				else if (wireableElement.Parent is IExpansionModuleViewModel)
				{
					var inputs = GetAnalogAvailableInputs<IExpansionModuleViewModel>();

					record.Input = inputs.First();
				}
			}
		}

		/// <summary>
		/// Resets the combo boxes source for the given record.
		/// Does nothing if the record is null.
		/// </summary>
		private void ResetComboBoxesSource(IWireTableRecordViewModel record)
		{
			if (record == null)
			{
				return;
			}

			// ios
			List<IWireableElementViewModel> inputList = new List<IWireableElementViewModel>();
			List<IWireableElementViewModel> outputList = new List<IWireableElementViewModel>();

			// The result is ignored: if either side has no candidates, both lists stay empty and
			// the combo boxes are cleared.
			GetAvailableIOs(ref inputList, ref outputList, record);
			ResetComboBoxSource(inputList, InputComboBoxItems);
			ResetComboBoxSource(outputList, OutputComboBoxItems);
		}

		/// <summary>
		/// Resets the combo box source.
		/// </summary>
		/// <param name="ios">The ios.</param>
		/// <param name="comboBoxItems">The items.</param>
		private void ResetComboBoxSource(List<IWireableElementViewModel> ios, ObservableCollection<IOComboBoxItem> comboBoxItems)
		{
			comboBoxItems.Clear();
			foreach (var io in ios)
			{
				comboBoxItems.Add(new IOComboBoxItem(io));
			}
		}

		/// <summary>
		/// Gets the available ios.
		/// </summary>
		/// <param name="allInputs">The all inputs.</param>
		/// <param name="allOutputs">The all outputs.</param>
		/// <param name="selectedRecord">The selected record.</param>
		/// <returns></returns>
		private bool GetAvailableIOs(ref List<IWireableElementViewModel> allInputs, ref List<IWireableElementViewModel> allOutputs, IWireTableRecordViewModel selectedRecord = null)
		{
			// Analog draws from UPM and expansion modules separately, so a pair must come from one
			// kind of module. Any tab other than Analog, including Unknown, uses the digital
			// lists.
			if (SelectedTabAdType == AdType.Analog)
			{
				// get available values both on upm and expansion
				var upmAvailable = GetAnalogAvailableIOs<IUpmViewModel>(ref allInputs, ref allOutputs, selectedRecord);
				var expansionModuleAvailable = GetAnalogAvailableIOs<IExpansionModuleViewModel>(ref allInputs, ref allOutputs, selectedRecord);

				// Succeeds if either module kind has both an input and an output. For example,
				// with UPM inputs 2 and outputs 0 and expansion inputs 1 and outputs 1, only the
				// expansion elements are added.
				if (!upmAvailable && !expansionModuleAvailable)
				{
					return false;
				}
			}
			else
			{
				if (!GetDigitalAvailableIOs(ref allInputs, ref allOutputs, selectedRecord))
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Gets the digital available io values.
		/// </summary>
		/// <param name="allInputs">All inputs.</param>
		/// <param name="allOutputs">All outputs.</param>
		/// <param name="selectedRecord">The selected record.</param>
		/// <returns></returns>
		private bool GetDigitalAvailableIOs(ref List<IWireableElementViewModel> allInputs, ref List<IWireableElementViewModel> allOutputs, IWireTableRecordViewModel selectedRecord = null)
		{
			// The selected record's own input is left out of "used", so it can still appear in its
			// own list. Equals is called on each record, so a null selected record simply excludes
			// nothing.
			var usedInputs = DigitalRecords.Where(r => !r.Equals(selectedRecord)).Select(r => r.Input);

			var availableInputs = from r in ControllerViewModel.AllWireableElements
								  where !usedInputs.Contains(r) && r.IOType == IOType.Input && r.AdType == AdType.Digital
								  select r;

			// Outputs are not filtered by use, so one output can be driven by several records,
			// while each input may be wired only once.
			var availableOutputs = from r in ControllerViewModel.AllWireableElements
								   where r.IOType == IOType.Output && r.AdType == AdType.Digital
								   select r;

			var availableOutputList = availableOutputs.ToList();
			var availableInputList = availableInputs.ToList();

			// Nothing is added unless both sides have candidates, so the caller never gets an
			// input without an output.
			if (availableOutputList.Any() && availableInputList.Any())
			{
				allInputs.AddRange(availableInputList);
				allOutputs.AddRange(availableOutputList);
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Gets the analog available io values.
		/// </summary>
		/// <typeparam name="TParentType">The type of the parent type.</typeparam>
		/// <param name="allInputs">All inputs.</param>
		/// <param name="allOutputs">All outputs.</param>
		/// <param name="selectedRecord">The selected record.</param>
		/// <returns></returns>
		private bool GetAnalogAvailableIOs<TParentType>(ref List<IWireableElementViewModel> allInputs, ref List<IWireableElementViewModel> allOutputs, IWireTableRecordViewModel selectedRecord = null)
		{
			var availableInputList = GetAnalogAvailableInputs<TParentType>(selectedRecord);
			var availableOutputList = GetAnalogOutputs<TParentType>();

			if (availableInputList.Any() && availableOutputList.Any())
			{
				allInputs.AddRange(availableInputList);
				allOutputs.AddRange(availableOutputList);
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Gets the analog outputs.
		/// </summary>
		/// <typeparam name="TParentType">The type of the parent type.</typeparam>
		/// <returns></returns>
		private List<IWireableElementViewModel> GetAnalogOutputs<TParentType>()
		{
			// Unlike inputs, outputs are never filtered by use.
			var availableOutputs = from r in ControllerViewModel.AllWireableElements
								   where r.IOType == IOType.Output && r.AdType == AdType.Analog && r.Parent is TParentType
								   select r;

			return availableOutputs.ToList();
		}

		/// <summary>
		/// Gets the analog available inputs.
		/// </summary>
		/// <typeparam name="TParentType">The type of the parent type.</typeparam>
		/// <param name="selectedRecord">The selected record.</param>
		/// <returns></returns>
		private List<IWireableElementViewModel> GetAnalogAvailableInputs<TParentType>(IWireTableRecordViewModel selectedRecord = null)
		{
			// The query is deferred, so the inputs are re-read when ToList runs below.
			var usedInputs = AnalogRecords.Where(r => !r.Equals(selectedRecord)).Select(r => r.Input);

			var availableInputs = from r in ControllerViewModel.AllWireableElements
								  where !usedInputs.Contains(r) && r.IOType == IOType.Input && r.AdType == AdType.Analog && r.Parent is TParentType
								  select r;

			return availableInputs.ToList();
		}

		/// <summary>
		/// Adds the record.
		/// </summary>
		private IWireTableRecordViewModel AddRecord()
		{
			// get available input and output
			List<IWireableElementViewModel> inputs = new List<IWireableElementViewModel>();
			List<IWireableElementViewModel> outputs = new List<IWireableElementViewModel>();

			// No selected record is passed, so every existing input counts as used. The new record
			// gets the first free input and the first output.
			if (!GetAvailableIOs(ref inputs, ref outputs))
			{
				return null;
			}

			// set default values
			var input = inputs.First();
			var output = outputs.First();
			// New records start with a command value of "0" and an empty response value.
			var commandValue = "0";
			var responseValue = string.Empty;

			WireTableRecordViewModel addNewRecord = new WireTableRecordViewModel(input, output, commandValue, responseValue);

			// With Unknown as the tab type the record is built and subscribed but added to neither
			// list, yet it is still returned and made current.
			if (SelectedTabAdType == AdType.Digital)
			{
				DigitalRecords.Add(addNewRecord);
			}
			else if (SelectedTabAdType == AdType.Analog)
			{
				AnalogRecords.Add(addNewRecord);
			}

			// reset parent changed event.
			addNewRecord.OnWireTableRecordIOChanged += OnWireTableRecordIOChanged;
			return addNewRecord;
		}

		/// <summary>
		/// Get all wire table records (including digtial and analog)
		/// </summary>
		/// <returns></returns>
		public List<IWireTableRecordViewModel> GetWireTableRecords()
		{
			var allRecords = new List<IWireTableRecordViewModel>();
			allRecords.AddRange(DigitalRecords);
			allRecords.AddRange(AnalogRecords);

			return allRecords;
		}

		#endregion

		#region command methods

		/// <summary>
		/// Determines whether this instance [can execute add command] the specified object.
		/// </summary>
		/// <param name="obj">The object.</param>
		/// <returns>
		///   <c>true</c> if this instance [can execute add command] the specified object; otherwise, <c>false</c>.
		/// </returns>
		private bool CanExecuteAdd(object obj)
		{
			// This runs the same availability query as AddRecord each time the command state is
			// checked.
			List<IWireableElementViewModel> inputs = new List<IWireableElementViewModel>();
			List<IWireableElementViewModel> outputs = new List<IWireableElementViewModel>();
			var available = GetAvailableIOs(ref inputs, ref outputs);

			// Non-short-circuit &, so the availability query runs even while read-only.
			return !IsReadOnly & available;
		}

		/// <summary>
		/// Executes the add command.
		/// </summary>
		/// <param name="obj">The object.</param>
		private void ExecuteAdd(object obj)
		{
			var record = AddRecord();
			if (record == null)
			{
				return;
			}

			CurrentRecord = record;
		}

		/// <summary>
		/// Determines whether this instance [can execute delete command] the specified object.
		/// </summary>
		/// <param name="obj">The object.</param>
		/// <returns>
		///   <c>true</c> if this instance [can execute delete command] the specified object; otherwise, <c>false</c>.
		/// </returns>
		private bool CanExecuteDelete(object obj)
		{
			if (IsReadOnly || CurrentRecord == null)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		/// Executes the delete command.
		/// </summary>
		/// <param name="obj">The object.</param>
		private void ExecuteDelete(object obj)
		{
			// Only the list of the active tab is searched, so the current record is always taken
			// from that tab's list.
			ObservableCollection<IWireTableRecordViewModel> records;

			if (SelectedTabAdType == AdType.Digital)
			{
				records = DigitalRecords;
			}
			else if (SelectedTabAdType == AdType.Analog)
			{
				records = AnalogRecords;
			}
			else
			{
				return;
			}

			// remove from front-end gui.
			records.Remove(CurrentRecord);

			if (!records.Any())
			{
				CurrentRecord = null;
			}
			else
			{
				// After deleting, the last row becomes current rather than the neighbour of the
				// deleted row.
				CurrentRecord = records.Last();
			}
		}

		/// <summary>
		///     Determines whether this instance [can execute import command] the specified object.
		/// </summary>
		/// <param name="obj">The object.</param>
		/// <returns>
		///     <c>true</c> if this instance [can execute import command] the specified object; otherwise, <c>false</c>.
		/// </returns>
		private bool CanExecuteImport(object obj)
		{
			if (IsReadOnly)
			{
				return false;
			}
			else
			{
				return true;
			}
		}

		/// <summary>
		///     Executes the import command.
		/// </summary>
		/// <param name="obj">The object.</param>
		private void ExecuteImport(object obj)
		{
			var loadRecords = WireTableManagerInstance.ImportWireTable();
			// A null result leaves the existing table untouched.
			if (loadRecords == null)
			{
				return;
			}

			// Replaces both lists in place but leaves CurrentRecord and the per-tab memories
			// pointing at the old records.
			InitWireTableRecordRecords(loadRecords);
		}
		/// <summary>
		/// Executes the export command.
		/// </summary>
		/// <param name="obj">The object.</param>
		private void ExecuteExport(object obj)
		{
			// Digital records are exported first, then analog.
			var allRecords = GetWireTableRecords();
			WireTableManagerInstance.ExportWireTable(allRecords);
		}
		#endregion
	}
}
