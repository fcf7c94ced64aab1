/*
 * Holds one row of the interrupt table: a target interrupt, the program assigned to it and its
 * initial value, parsed from a string. The parent InterruptsViewModel builds the rows, feeds each
 * one its list of selectable programs through RefreshAvailablePrograms, and reacts to its Program
 * and InitialValue notifications. Validation goes through IDataErrorInfo and compares this row
 * with the other rows in the parent's AvailableInterrupts, so the parent must be set before the UI
 * asks for errors. For complex data types, the initial value is flattened into
 * ElementaryValueViewModel rows tagged with a nesting level and a group name.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.DotNet.Util;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Globalization;
using ZalveLia.ObviFen.Workbench.DeviceView.Model;

namespace ZalveLia.ObviFen.Workbench.DeviceView.ViewModel
{
	[System.Diagnostics.DebuggerDisplay("Interrupt: {Interrupt.Name} - Program: {Program.Name}")]
	internal class InterruptViewModel : ZalveLia.Workbench.Wpf.ObservableObject, System.ComponentModel.IDataErrorInfo, IEditableObject
	{
		/// <summary>
		/// One placeholder shared by all rows and offered in every program list, so that picking it
		/// clears the assignment.
		/// </summary>
		private static readonly IIsa5Program DummyProgram = new DummyProgram();

		private readonly InterruptsViewModel _mainViewModel;
		private readonly ObservableCollection<IIsa5Program> _availablePrograms;

		private readonly IIsa5TargetInterrupt _interrupt;
		public IIsa5TargetInterrupt Interrupt { get { return this._interrupt; } }

		private IIsa5Program _program;
		public IIsa5Program Program
		{
			get { return this._program; }
			set
			{
				if (this._program == value) return;
				// Picking the placeholder stores null, which turns HasProgram false; HasProgram is
				// notified as well because it is derived from the same field.
				this._program = value == DummyProgram ? null : value;

				this.NotifyPropertyChanged(() => this.Program);
				this.NotifyPropertyChanged(() => this.HasProgram);
			}
		}

		public bool HasProgram
		{
			get { return this._program != null; }
		}

		public int Number { get { return this._interrupt.Number; } }

		public IAcfDataType DataType { get { return this._interrupt.DataType; } }

		public string Comment { get { return this._interrupt.Comment; } }

		/// <summary>
		/// Parsed once in the constructor; edits change this object in place through StringValue,
		/// and the elementary value rows are built over it.
		/// </summary>
		private readonly IAcfElementaryValue _initialValue;
		public IAcfValue InitialValue { get { return this._initialValue; } }

		public string InitialValueString { get { return this._initialValue.ToString(); } }

		/// <summary>
		/// Captured by BeginEdit so that CancelEdit can put the text back.
		/// </summary>
		private string _initialValueBackup;

		private bool _isSelected;
		public bool IsSelected
		{
			get { return this._isSelected; }
			set
			{
				this._isSelected = value;
				this.NotifyPropertyChanged(() => this.IsSelected);
			}
		}

		private readonly ObservableCollection<ElementaryValueViewModel> _elementaryValues;
		public ICollectionView ElementaryValues { get; private set; }

		#region ValidationErrors

		/// <summary>
		/// Set only as a side effect of validation; each change also notifies ValidationErrors,
		/// which yields just the non-empty messages.
		/// </summary>
		private string _interruptError;
		public string InterruptError
		{
			get { return this._interruptError; }
			private set
			{
				this._interruptError = value;
				this.NotifyPropertyChanged(() => this.InterruptError);
				this.NotifyPropertyChanged(() => this.ValidationErrors);
			}
		}

		private string _programError;
		public string ProgramError
		{
			get { return this._programError; }
			private set
			{
				this._programError = value;
				this.NotifyPropertyChanged(() => this.ProgramError);
				this.NotifyPropertyChanged(() => this.ValidationErrors);
			}
		}

		public IEnumerable<string> ValidationErrors
		{
			get
			{
				if (!string.IsNullOrEmpty(this.InterruptError)) yield return this.InterruptError;
				if (!string.IsNullOrEmpty(this.ProgramError)) yield return this.ProgramError;
			}
		}

		#endregion

		public ICollectionView AvailablePrograms { get; private set; }

		#region Contructor

		public InterruptViewModel(
			InterruptsViewModel mainViewModel, IIsa5TargetInterrupt interrupt,
			IIsa5Program program, string initialValue)
		{
			this._mainViewModel = mainViewModel;
			this._interrupt = interrupt;
			this._program = program;
			// The interrupt is stored before this call because DataType reads it to parse the
			// string.
			this._initialValue = CreateInitialValue(initialValue, this.DataType);

			this._availablePrograms = new ObservableCollection<IIsa5Program>();
			this.AvailablePrograms = CollectionViewSource.GetDefaultView(this._availablePrograms);
			// The placeholder entry is sorted by its name along with the real programs.
			this.AvailablePrograms.SortDescriptions.Add(new SortDescription("Name", ListSortDirection.Ascending));

			this._elementaryValues = new ObservableCollection<ElementaryValueViewModel>();
			this.ElementaryValues = CollectionViewSource.GetDefaultView(this._elementaryValues);

			this.InitElementaryValues();
		}

		protected InterruptViewModel()
		{
		}

		#endregion

		#region IDataErrorInfo

		/// <summary>
		/// Only "Interrupt" and "Program" yield messages; any other name gives an empty string,
		/// which the binding treats as valid.
		/// </summary>
		public string this[string columnName]
		{
			get { return this.GetValidationError(columnName); }
		}

		public string Error
		{
			get { return string.Empty; }
		}

		#endregion

		#region IEditableObject

		public void BeginEdit()
		{
			this._initialValueBackup = this._initialValue.StringValue;
		}

		public void EndEdit()
		{
			// The parent handles the "InitialValue" notification by writing a freshly parsed copy
			// of InitialValueString to the resource interrupt.
			this.NotifyPropertyChanged(() => this.InitialValue);
			this.NotifyPropertyChanged(() => this.InitialValueString);
		}

		public void CancelEdit()
		{
			try
			{
				this._initialValue.StringValue = this._initialValueBackup;
				// The rows are rebuilt after the restore so they show the restored value again.
				this._elementaryValues.Clear();
				this.InitElementaryValues();
			}
			catch (NullReferenceException)
			{
			}
		}

		#endregion

		/// <summary>
		/// The sequence from the parent leaves out programs held by any row, this one included, so
		/// the row's own program is added back at the end to keep it selectable.
		/// </summary>
		public void RefreshAvailablePrograms(IEnumerable<IIsa5Program> programs)
		{
			// add available programs
			foreach (var p in programs.Where(p => p != this._program))
				if (!this._availablePrograms.Contains(p))
					this._availablePrograms.Add(p);
			// remove no longer available programs
			for (var i = this._availablePrograms.Count - 1; i >= 0; i--)
			{
				var pou = this._availablePrograms[i];
				// The loop runs backwards so removing an item does not shift entries that are
				// still to be checked.
				if (pou != this._program && !programs.Contains(pou)) this._availablePrograms.Remove(pou);
			}

			// Add a dummy entry that allows unassigning the program
			if (!this._availablePrograms.Contains(DummyProgram))
				this._availablePrograms.Add(DummyProgram);

			// Insert currently selected program if it was removed from list
			if (!this._availablePrograms.Contains(this._program) && this._program != null)
				this._availablePrograms.Add(this._program);

			this.AvailablePrograms.Refresh();
		}

		#region Private Methods

		#region Validation

		private string GetValidationError(string propertyName)
		{
			// Duplicates are searched among all rows of the parent list, skipping this one by
			// reference.
			var collection = this._mainViewModel.AvailableInterrupts.OfType<InterruptViewModel>();

			if (propertyName.Equals("Interrupt"))
			{
				if (this.Interrupt == null)
				{
					this.InterruptError = ZalveLia.ObviFen.Globalization.DeviceView.SelectInterruptType;
					return this.InterruptError;
				}
				// If two rows name the same interrupt, each of them gets the "already used"
				// message with that interrupt's name.
				if (collection.Where(i => i != this && i._interrupt == this.Interrupt).Any())
				{
					this.InterruptError = string.Format(ZalveLia.ObviFen.Globalization.DeviceView.InterruptAlreadyUsedFormat,
						this.Interrupt.Name);
					return this.InterruptError;
				}
				this.InterruptError = string.Empty;
			}

			if (propertyName.Equals("Program"))
			{
				if (this._program == null || this._program == DummyProgram)
				{
					this.ProgramError = ZalveLia.ObviFen.Globalization.DeviceView.NoProgramSelected;
					return this.ProgramError;
				}
				if (collection.Where(i => i != this && i._program == this.Program).Any())
				{
					this.ProgramError = string.Format(ZalveLia.ObviFen.Globalization.DeviceView.ProgramAlreadyUsedFormat, this.Program.Name);
					return this.ProgramError;
				}
				this.ProgramError = string.Empty;
			}
			return string.Empty;
		}

		#endregion

		/// <summary>
		/// The parent uses this too, to turn a row's InitialValueString into the value stored on
		/// the resource interrupt; the text is parsed with ST syntax.
		/// </summary>
		public static IAcfElementaryValue CreateInitialValue(string initialValue, IAcfDataType dataType)
		{
			return Singleton<Isa5InitialValueFactory>.Instance.CreateValue(
				initialValue,
				dataType,
				Isa5Language.ST,
				null);
		}

		#region InitElementaryValues and RecurseGetElementaryValues

		private void InitElementaryValues()
		{
			// An elementary type gives a single row for the whole value, with no name, group or
			// level.
			if (!this.DataType.IsComplexType)
			{
				this._elementaryValues.Add(new ElementaryValueViewModel(this._initialValue, this.DataType));
			}
			else
			{
				var complexValue = this._initialValue;
				this.RecurseGetElementaryValues(complexValue, string.Empty, 0);
			}
		}

		private void RecurseGetElementaryValues(IAcfValue parentValue, string groupName, int level)
		{
			// Only complex body values have fields; anything else ends this branch of the
			// recursion.
			if (!(parentValue is Isa5ComplexBodyValue)) return;
			foreach (var pair in (parentValue as Isa5ComplexBodyValue).FieldsAndValues)
			{
				if (pair.Value is IAcfElementaryValue)
				{
					var lastLevel = 0;
					if (this._elementaryValues.Count > 0)
						lastLevel = this._elementaryValues[this._elementaryValues.Count - 1].Level;

					// Example: the first field at level 0, with no rows yet, keeps the empty
					// group; a field "A" at level 1 that follows a level-0 row gets group "A1",
					// and its later siblings keep that group.
					if (lastLevel != level)
						groupName = string.Format("{0}{1}", pair.Key.Name, level);

					var dataType = pair.Value.DataType ?? pair.Key.DataType;
					var vm = new ElementaryValueViewModel(
						pair.Value as IAcfElementaryValue,
						dataType,
						pair.Key.Name,
						groupName,
						pair.Key.Comment,
						level);
					this._elementaryValues.Add(vm);

					// This only goes further when the field's value is itself an
					// Isa5ComplexBodyValue; fields whose values are not elementary are skipped and
					// get no row.
					this.RecurseGetElementaryValues(pair.Value, groupName, level + 1);
				}
			}
		}

		#endregion

		#endregion
	}
}
