/*
 * Keeps a resource's program units, variables and interrupts consistent as lists change and the
 * target changes, and handles the on-disk side of saving and renaming. List-changed handlers
 * renumber Order within each program-unit kind and mirror target-related variables into Variables.
 * The saving handler raises this resource's own saving event first, then stamps the row and moves
 * the resource folder if the name changed. Online status and cycle time units route through
 * private core accessors, and the refresh methods reconcile current collections against freshly
 * computed expected sets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Acf.DeviceManagement;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.ObviFen.DeviceManagement;
using static ZalveLia.ObviFen.ProjectStructure;
using Microsoft.VisualStudio.Shell.Interop;


namespace ZalveLia.ObviFen.Control.Iec61131
{
	/// <summary>
	/// Represents a resource.
	/// </summary>
	public partial class Isa5Resource : AcfResource, IIsa5Resource
	{ 
		#region pou order

		/// <summary>
		/// Programs, function blocks and functions each keep their own Order sequence. On add, the
		/// new element is appended after the others of its kind sorted by Order, so it lands last.
		/// For example, programs with Order 0 and 1 plus a new one give index 2. On change, the
		/// whole kind is re-sorted including the element. Elements of other kinds are not
		/// renumbered.
		/// </summary>
		private void OnPousListChanged(object sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.ItemAdded)
			{
				object sync = ((IAcfPart)_pous).SyncRoot;
				object affectedElement = _pous.BindingList[e.NewIndex];

				IList ordered = null;
				if (affectedElement is Isa5Program)
				{
					ordered = _pous.BindingList.OfType<Isa5Program>().Where(p => !ReferenceEquals(p, affectedElement)).OrderBy(p => p.Order).ToList();
				}
				else if (affectedElement is Isa5FunctionBlock)
				{
					ordered = _pous.BindingList.OfType<Isa5FunctionBlock>().Where(p => !ReferenceEquals(p, affectedElement)).OrderBy(p => p.Order).ToList();
				}
				else if (affectedElement is Isa5Function)
				{
					ordered = _pous.BindingList.OfType<Isa5Function>().Where(p => !ReferenceEquals(p, affectedElement)).OrderBy(p => p.Order).ToList();
				}

				if (ordered != null)
				{
					ordered.Add(affectedElement);
					Isa5OrderedElement.SetOrder(ordered, ordered.IndexOf(affectedElement), sync);
				}
				// Duplicate interrupt cleanup runs only for additions, after the new unit has its
				// order.
				RemoveDuplicatePouInterrupt(sender, e);
			}

			if (e.ListChangedType == ListChangedType.ItemChanged)
			{
				object sync = ((IAcfPart)_pous).SyncRoot;
				object affectedElement = _pous.BindingList[e.NewIndex];

				IList ordered = null;
				if (affectedElement is Isa5Program)
				{
					ordered = _pous.BindingList.OfType<Isa5Program>().OrderBy(p => p.Order).ToList();
				}
				else if (affectedElement is Isa5FunctionBlock)
				{
					ordered = _pous.BindingList.OfType<Isa5FunctionBlock>().OrderBy(p => p.Order).ToList();
				}
				else if (affectedElement is Isa5Function)
				{
					ordered = _pous.BindingList.OfType<Isa5Function>().OrderBy(p => p.Order).ToList();
				}

				if (ordered != null)
				{
					Isa5OrderedElement.SetOrder(ordered, ordered.IndexOf(affectedElement), sync);
				}
			}
			// Runs for every change type, including deletions and resets that skip renumbering.
			UpdateInterrupts();
		}

		private void OnVariablesListChanged(IAcfCollection<IAcfVariable> sender, ListChangedEventArgs e)
		{
			if (e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemChanged)
			{
				object sync = ((IAcfPart)sender).SyncRoot;
				// Unlike program units, variables are renumbered in the binding list as it stands,
				// at the reported index.
				Isa5OrderedElement.SetOrder(sender.BindingList, e.NewIndex, sync);
			}
		}

		private void OnTargetRelatedVariableListChanged(object sender, ListChangedEventArgs e)
		{
			// Mirrors a target-related collection into Variables; senders of any other type are
			// ignored.
			if (sender is IAcfCollection<IAcfVariable>)
			{
				var collection = sender as IAcfCollection<IAcfVariable>;

				switch (e.ListChangedType)
				{
					case ListChangedType.ItemAdded:
						var itemToAdd = collection[e.NewIndex];
						if (collection[e.NewIndex] is Isa5ResourceInterrupt)
						{
							// Interrupts are mirrored through their proxy, so Variables holds the
							// proxy rather than the interrupt itself.
							itemToAdd = ((Isa5ResourceInterrupt)collection[e.NewIndex]).GetProxy();
						}
						// Prevents a second copy when the same item is reported as added again.
						if (!Variables.Contains(itemToAdd))
						{
							Variables.Add(itemToAdd);
						}
						break;
					case ListChangedType.ItemChanged:
						var itemToChanged = collection[e.NewIndex];

						if (collection[e.NewIndex] is Isa5ResourceInterrupt)
						{
							itemToChanged = ((Isa5ResourceInterrupt)collection[e.NewIndex]).GetProxy();

						}
						// The changed item replaces its existing slot; if it was never mirrored,
						// nothing happens.
						var originalIndex = Variables.IndexOf(itemToChanged);

						if (originalIndex >= 0)
						{
							Variables[originalIndex] = itemToChanged;
						}
						break;
					case ListChangedType.Reset:
					case ListChangedType.ItemDeleted:
						// Walks backwards so RemoveAt does not shift entries not yet visited;
						// every variable whose Status has bit 0x10 set is dropped, whatever item
						// was actually deleted.
						for (int i = Variables.Count - 1; i >= 0; i--)
						{
							var item = Variables[i];
							if (((int)item.Status & 0x10) == 0x10)
							{
								Variables.RemoveAt(i);
							}
						}
						break;
					case ListChangedType.ItemMoved:
						throw new NotImplementedException();
				}
			}
		}
		#endregion


		#region configuration interf

		protected virtual void OnConfigurationSaved(object sender, AcfDocumentSavedEventArgs e)
		{
			NotifyResourceSaved();
		}

		protected virtual void OnConfigurationSaving(object sender, AcfDocumentSavingEventArgs e)
		{
			// Listeners receive the document path computed before any rename below.
			NotifyResourceSaving(GetFileSystemPath(AcfFileSystemBindingKind.Document));

			// Captured before the rename logic so it can be compared with Name and used to restore
			// it on failure.
			_originalResourceName = OriginalName;

			// Modified or added resources get a UTC last-modification stamp and, if still missing,
			// a resource number.
			if (IsResourceModifiedOrAdded())
			{
				_row.LastModifDate = ResourcesRow.ToLastModifDate(DateTime.UtcNow);
				if (this._row.IsResourceNbNull())
				{
					this._row.SetResourceNumber();
				}
			}

			var row = (Isa5Configuration)sender;

			if (_originalResourceName != Name)
			{
				var cur = row.GetFileSystemPath(AcfFileSystemBindingKind.Document).FullName;
				// The old folder is expected directly under the configuration's document folder,
				// named after the original resource name.
				var oldRes = Path.Combine(cur, _originalResourceName);

				try
				{

					if (Directory.Exists(oldRes))
					{
						var newRes = this.GetFileSystemPath(AcfFileSystemBindingKind.Document).FullName;
						// A folder already present at the new path is deleted first so the rename
						// can take its place, unless both paths differ only by case.
						if (string.Compare(oldRes, newRes, true) != 0 && GetFileSystemPath(AcfFileSystemBindingKind.Document).Exists)
						{
							FileSystem.DirectoryDeleteSync(GetFileSystemPath(AcfFileSystemBindingKind.Document).FullName);
						}
						FileSystem.Rename(oldRes, newRes);
					}
				}
				catch (IOException ex)
				{
					// On a failed move the name is reverted so it keeps matching the folder left
					// on disk.
					string cachedName = Name;
					Name = _originalResourceName;

					EnvDTE.DTE dte = (EnvDTE.DTE)((AcfServiceProviderElement)row).GetService(typeof(EnvDTE.DTE));

					if (dte == null || dte.MainWindow == null)
					{
						// Without a main window there is no place for a message box, so the
						// failure is rethrown as "old -> new" with the cause attached.
						throw new IOException(_originalResourceName + " -> " + cachedName, ex);
					}
					MessageBox.Show(Globalization.Control.DirectoryMoveError + oldRes, dte.MainWindow.Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}

			// Ensures the resource folder exists after saving, whether or not a rename happened.
			if (!GetFileSystemPath(AcfFileSystemBindingKind.Document).Exists)
			{
				Directory.CreateDirectory(GetFileSystemPath(AcfFileSystemBindingKind.Document).FullName);
			}
		}

		private void OnNameChanging()
		{
			// Generated files are removed before the name changes and recorded in the file-system
			// tombstone.
			Clean(new Isa5CleanOptions { CleanFiles = true, AddCleanedFileToFileSystemTombstone = true }, null);
		}

		protected void NotifyResourceSaving(FileSystemInfo fileSystemInfo)
		{
			if (_onSaving != null)
			{
				_onSaving(this, new AcfDocumentSavingEventArgs(fileSystemInfo.FullName));
			}
		}

		protected void NotifyResourceSaved()
		{
			if (_onSaved != null)
			{
				_onSaved(this, new AcfDocumentSavedEventArgs());
			}
		}

		#endregion configuration interf

		#region online feedback

		/// <summary> 
		/// Occurs when this resource is status change.
		/// </summary>
		public event EventHandler StatusChange
		{
			add { statusChange += value; }
			remove { statusChange -= value; }
		}

		/// <summary>
		/// Gets the last time this resource status was updated.
		/// </summary>
		/// <value>The last status update time.</value>
		public DateTime LastStatusUpdateTime
		{
			get { return GetLastStatusUpdateTimeCore(); }
		}

		/// <summary>
		/// Gets or sets the online status of this resource.
		/// </summary>
		/// <value>The online status of this resource.</value>
		public AcfOnlineStatus Status
		{
			get { return GetOnlineStatusCore(); }
			set { SetOnlineStatusCore(value); }
		}

		private AcfOnlineStatus GetOnlineStatusCore()
		{
			return status;
		}

		private void SetOnlineStatusCore(AcfOnlineStatus status)
		{
			// Assigning the same status raises nothing and leaves the timestamp unchanged; the
			// timestamp uses local time.
			if (this.status != status)
			{
				this.status = status;
				lastStatusUpdateTime = DateTime.Now;
				NotifyStatusChange();
			}
		}

		private DateTime GetLastStatusUpdateTimeCore()
		{
			return lastStatusUpdateTime;
		}

		[SuppressMessage("Microsoft.Design", "CA1031")]
		private void NotifyStatusChange()
		{
			// Subscriber exceptions are reported as fatal through the shell service and not passed
			// to the status setter's caller.
			try
			{
				if (statusChange != null)
				{
					statusChange(this, null);

					// The command UI refresh happens only when there is at least one subscriber.
					var uiShell = this.GetService(typeof(IVsUIShell)) as IVsUIShell;

					if (uiShell != null)
					{
						uiShell.UpdateCommandUI(0);
					}
				}
			}
			catch (Exception ex)
			{
				IAcfUIShell shell = this.GetService(typeof(SAcfUIShell)) as IAcfUIShell;
				if (shell != null)
				{
					shell.ReportFatalError("Online Status Change Error", ex, GetType(), string.Empty);
				}
			}
		}

		#endregion

		#region Cycle Time
		/// <summary>
		/// Gets or sets the cycle time units.
		/// </summary>
		/// <value>The cycle time units.</value>
		public EnumCycleTimeUnits CycleTimeUnits
		{
			get { return GetCycleTimeUnitsCore(); }
			set
			{
				// If the feature demand is refused, the new units are silently ignored.
				if (this.DemandFeature("SetCycleTimeUnits", Acf61131Features.EditResource, AcfFeatureArgs.Empty))
				{
					SetCycleTimeUnitsCore(value);
				}
			}
		}

		private EnumCycleTimeUnits GetCycleTimeUnitsCore()
		{
			return cycleTimeUnits;
		}
		private void SetCycleTimeUnitsCore(EnumCycleTimeUnits cycleTimeUnits)
		{
			if (this.cycleTimeUnits != cycleTimeUnits)
			{
				this.cycleTimeUnits = cycleTimeUnits;
				// The stored cycle time value is applied again so it is handled under the new
				// units.
				SetCycleTimeCore(this.cycleTime);
			}
		}
		#endregion

		#region Interface target

		public void RefreshInterrupts(IIsa5Target newTarget, List<string> conflicts)
		{
			// When a conflicts list is supplied, only the target change step runs and Interrupts
			// is left unreconciled.
			ChangeTargetInterrupt(newTarget, conflicts);

			if (conflicts != null)
			{
				return;
			}

			CleanPouInterrupts();

			// The same comparer drives both the removal test and the Except below, so both use one
			// notion of equality.
			var interruptComparer = new InterruptEqualityComparer();
			var expectedInterrupts = GetInitialInterrupts().ToList();
			for (int i = Interrupts.Count - 1; i >= 0; --i)
			{
				var inter = Interrupts[i];
				if (!expectedInterrupts.Contains(inter, interruptComparer))
				{
					IIsa5ResourceInterrupt resInter = inter as IIsa5ResourceInterrupt;
					if (resInter == null && inter is IIsa5Proxy)
					{
						// A proxy is unwrapped to its remote so the warning can name the interrupt
						// and its program.
						resInter = ((IIsa5Proxy)inter).Remote as IIsa5ResourceInterrupt;
					}


					if (resInter != null)
					{
						string warning = string.Format(Globalization.Control.WarningInstanceOfInterruptRemoved,
							  resInter.Name, resInter.Program.Name, newTarget == null ? string.Empty : newTarget.Name);
						AcfOutputUtility.OutputService.PrintToOutputWindow(warning, true);
					}

					Interrupts.Remove(inter);
				}
			}

			// Adds expected interrupts that are still missing, with duplicates collapsed by
			// Except.
			foreach (var inter in expectedInterrupts.Except(Interrupts, interruptComparer))
			{
				Interrupts.Add(inter);
			}
		}

		public void RefreshUserSystemVariables(IIsa5Target newTarget, List<string> conflicts)
		{
			// As with interrupts, a supplied conflicts list stops the method before any variables
			// change.
			ChangeTargetUserSystemVariable(newTarget, conflicts);

			if (conflicts != null)
			{
				return;
			}

			var expectedUserSysVars = GetInitialUserSystemVariables().ToList();
			for (int i = Variables.Count - 1; i >= 0; --i)
			{
				var variable = Variables[i];
				// Only user system variables not in the expected set are removed; this comparison
				// uses default equality, not a custom comparer.
				if ((variable as IIsa5Variable)?.Category == Isa5VariableCategories.UserSystemVariable && !expectedUserSysVars.Contains(variable))
				{
					if (variable is IIsa5Proxy)
					{
						// A warning is printed only for proxies whose remote is a resource user
						// system variable, but the entry is removed either way.
						var perfectUser = ((IIsa5Proxy)variable).Remote as IIsa5ResourceUserSystemVariable;
						if (perfectUser != null)
						{
							var
								warning = string.Format(Globalization.Control.WarningInstanceOfUserSysVaRemoved,
								perfectUser.Name, newTarget == null ? string.Empty : newTarget.Name);
							AcfOutputUtility.OutputService.PrintToOutputWindow(warning, true);
						}
					}
					Variables.RemoveAt(i);
				}
			}

			// Missing expected user system variables are appended at the end of Variables.
			foreach (var newUserSysVa in expectedUserSysVars.Except(Variables))
			{
				Variables.Add(newUserSysVa);
			}
		}

		/// <summary>
		/// When resource is created, choose the first valid code type.
		/// </summary>
		internal virtual void FoundFirstValidCodeType()
		{
			// Leaves code types untouched unless the parent is a configuration whose Info is a
			// target.
			if (Parent == null)
			{
				return;
			}

			if (!(Parent is IIsa5Configuration))
			{
				return;
			}

			var targetNode = ((IIsa5Configuration)Parent).Info as IIsa5Target;

			if (targetNode == null)
			{
				return;
			}

			// Acts only when there is exactly one code type and it is not NoCode. A code type
			// unsupported by the target is replaced by the target's first one, and TicCode is used
			// when the target lists none.
			if (CodeTypes.Count == 1 && CodeTypes[0].CodeType != Isa5CodeType.NoCode)
			{
				if (targetNode.CodeTypes.Count > 0)
				{
					if (!targetNode.CodeTypes.Any(c => c.CodeType == CodeTypes[0].CodeType))
					{
						CodeTypes[0].CodeType = targetNode.CodeTypes.First().CodeType;
					}
				}
				else
				{
					CodeTypes[0].CodeType = Isa5CodeType.TicCode;
				}
			}
		}

		/// <summary>
		/// Unlike the other refresh methods, every system variable is dropped and recreated rather
		/// than diffed, so existing instances are always replaced.
		/// </summary>
		public void RefreshSystemVariables()
		{
			for (int i = Variables.Count - 1; i >= 0; --i)
			{
				var variable = Variables[i];
				if ((variable as IIsa5Variable)?.Category == Isa5VariableCategories.SystemVariable)
				{
					Variables.RemoveAt(i);
				}
			}
			var expectedSysVars = CreateInitialSystemVariables();

			foreach (var variable in expectedSysVars)
			{
				Variables.Add(variable);
			}
		}
		#endregion
	}
}
