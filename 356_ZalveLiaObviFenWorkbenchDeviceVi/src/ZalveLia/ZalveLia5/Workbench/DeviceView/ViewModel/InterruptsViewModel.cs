/*
 * Keeps the interrupt table of one resource in step with the resource in both directions. The
 * constructor builds one row for each assigned interrupt found in the resource and then one row
 * for each unused interrupt, sorts them by number, and subscribes to the resource's events.
 * Changes on the resource side update the rows' programs, while a row's Program or InitialValue
 * change rewrites the resource interrupt. The _internalModification flag blocks the echo from the
 * resource's Interrupts collection during these writes. RefreshCollectionViews recomputes which
 * programs each row may choose.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows.Data;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Aam.Util;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Workbench.DeviceView.Model;
using Isa5Interrupts = ZalveLia.ObviFen.Utilities.Interrupts;

namespace ZalveLia.ObviFen.Workbench.DeviceView.ViewModel
{
	internal class InterruptsViewModel : ZalveLia.Workbench.Wpf.ObservableObject
	{
		public IIsa5Resource Resource
		{
			get { return this._resource; }
		}

		public ICollectionView AvailableInterrupts { get; private set; }

		private readonly IIsa5Resource _resource;
		private readonly ObservableCollection<InterruptViewModel> _interrupts = new ObservableCollection<InterruptViewModel>();
		/// <summary>
		/// True while InterruptPropertyChanged is writing to the resource, so
		/// InterruptsCollectionChanged ignores the events it causes.
		/// </summary>
		private bool _internalModification;

		public InterruptsViewModel(IAcfResource resource)
		{
			// For any other resource type, the constructor returns here and leaves _resource and
			// AvailableInterrupts null.
			if (!(resource is IIsa5Resource)) return;
			this._resource = resource as IIsa5Resource;
			this._resource.PropertyChanged += this.ResourcePropertyChanged;
			this._resource.Interrupts.CollectionChanged += this.InterruptsCollectionChanged;

			foreach (var v in this._resource.Interrupts.OfType<Isa5VariableProxy>())
			{
				var interrupt = v.GetVariable() as IIsa5ResourceInterrupt;
				if (interrupt == null) continue;

				var vm = new InterruptViewModel(this, interrupt.Interrupt, interrupt.Program, interrupt.InitialValue.ToString());
				this._interrupts.Add(vm);
				vm.PropertyChanged += this.InterruptPropertyChanged;
			}

			// Interrupts without a program still get a row, with an empty initial value, so they
			// can be assigned from the table.
			var unusedInterrupts = Isa5Interrupts.GetUnusedInterrupts(this._resource);
			foreach (var i in unusedInterrupts)
			{
				var vm = new InterruptViewModel(this, i, null, string.Empty);
				this._interrupts.Add(vm);
				vm.PropertyChanged += this.InterruptPropertyChanged;
			}
			this.AvailableInterrupts = CollectionViewSource.GetDefaultView(this._interrupts);
			this.AvailableInterrupts.SortDescriptions.Add(new SortDescription("Number", ListSortDirection.Ascending));

			var pouCollectionProvider = AcfPart.GetServiceFromProvider<IAcfPouCollectionProvider>(this._resource);
			if (pouCollectionProvider == null) return;

			this.RefreshCollectionViews();
		}

		private void ResourcePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only notifications sent by a program are handled, and every one of them refreshes
			// the program lists.
			if (!(sender is IIsa5Program)) return;
			if (e.PropertyName.Equals("IsInterrupt"))
			{
				// SingleOrDefault throws if two rows hold the same program.
				var i = this._interrupts.Where(i1 => i1.Program == sender).SingleOrDefault();
				if (i != null) i.Program = sender as IIsa5Program;
			}
			this.RefreshCollectionViews();
		}

		private void InterruptsCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			if (this._internalModification) return;
			switch (e.Action)
			{
				case System.Collections.Specialized.NotifyCollectionChangedAction.Add:
					// Setting Program raises the row's PropertyChanged, which reaches
					// InterruptPropertyChanged.
					foreach (var v in e.NewItems.OfType<Isa5VariableProxy>())
					{
						var item = v.GetVariable() as IIsa5ResourceInterrupt;
						if (item == null) continue;

						var viewModel = this._interrupts.Where(i => i.Interrupt == item.Interrupt).SingleOrDefault();
						if (viewModel != null) viewModel.Program = item.Program;
					}
					break;
				case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
					var unusedInterrupts = Isa5Interrupts.GetUnusedInterrupts(this._resource);
					// Pairs every row with every unused interrupt and keeps the rows whose
					// interrupt appears among them. For example, if interrupt 5 is now unused, the
					// row for 5 loses its program.
					var foobar = this._interrupts.SelectMany(i => unusedInterrupts, (i, u) => new { i, u })
						.Where(fb => fb.i.Interrupt == fb.u)
						.Select(fc => fc.i);
					foreach (var vm in foobar)
						vm.Program = null;
					break;
				case System.Collections.Specialized.NotifyCollectionChangedAction.Reset:
					// Reset drops every row and rebuilds them from the resource's current interrupts,
					// assigned ones first and then the unused ones.
					foreach (var oldRow in this._interrupts)
						oldRow.PropertyChanged -= this.InterruptPropertyChanged;
					// The handlers were detached first, so the discarded rows can no longer write
					// back to the resource.
					this._interrupts.Clear();
					foreach (var proxy in this._resource.Interrupts.OfType<Isa5VariableProxy>())
					{
						var resourceInterrupt = proxy.GetVariable() as IIsa5ResourceInterrupt;
						if (resourceInterrupt == null) continue;

						var assignedRow = new InterruptViewModel(this, resourceInterrupt.Interrupt, resourceInterrupt.Program, resourceInterrupt.InitialValue.ToString());
						this._interrupts.Add(assignedRow);
						assignedRow.PropertyChanged += this.InterruptPropertyChanged;
					}
					foreach (var unused in Isa5Interrupts.GetUnusedInterrupts(this._resource))
					{
						var unusedRow = new InterruptViewModel(this, unused, null, string.Empty);
						this._interrupts.Add(unusedRow);
						unusedRow.PropertyChanged += this.InterruptPropertyChanged;
					}
					break;
			}
			this.RefreshCollectionViews();
		}

		private void InterruptPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var viewModel = sender as InterruptViewModel;
			if (viewModel == null) return;
			// This is looked up before any change, so it still holds the interrupt's previous
			// assignment.
			var hardwareInterrupt = Isa5Interrupts.GetInterruptWithNumber(this._resource, viewModel.Number) as Isa5ResourceInterrupt;
			if (e.PropertyName.Equals("Program"))
			{
				this._internalModification = true;
				// The old assignment is removed first so the interrupt can be handed to the new
				// program, or left empty when the row's program is null.
				if (hardwareInterrupt != null) Isa5Interrupts.RemoveInterruptForProgram(hardwareInterrupt.Program);
				if (viewModel.Program != null)
				{
					hardwareInterrupt = Isa5Interrupts.AddInterruptToResource(viewModel.Program, viewModel.Interrupt, this._resource) as Isa5ResourceInterrupt;
					if (hardwareInterrupt != null)
						hardwareInterrupt.InitialValue = InterruptViewModel.CreateInitialValue(viewModel.InitialValueString, viewModel.DataType);
				}
				this.RefreshCollectionViews();
			}

			if (e.PropertyName.Equals("InitialValue") && hardwareInterrupt != null)
			{
				this._internalModification = true;
				hardwareInterrupt.InitialValue = InterruptViewModel.CreateInitialValue(viewModel.InitialValueString, viewModel.DataType);
			}
			// Cleared on every call, including calls that changed neither property.
			this._internalModification = false;
		}

		private void RefreshCollectionViews()
		{
			var pouCollectionProvider = AcfPart.GetServiceFromProvider<IAcfPouCollectionProvider>(this._resource);
			if (pouCollectionProvider == null) return;
			// The query is lazy, so each row evaluates it against the current rows. Example: if P1
			// and P2 support interrupts and P1 is assigned, the sequence yields only P2, and P1's
			// row adds P1 back itself.
			var availablePrograms = pouCollectionProvider.Pous.OfType<IIsa5Program>().Where(pou =>
				 !this._interrupts.Any(i => i.Program == pou) &&
				 pou is Isa5Pou &&
				 (pou as Isa5Pou).SupportsInterrupts);

			foreach (var vm in this._interrupts)
				vm.RefreshAvailablePrograms(availablePrograms);
			this.AvailableInterrupts.Refresh();
		}
	}
}
