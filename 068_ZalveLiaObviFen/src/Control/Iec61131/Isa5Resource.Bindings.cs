/*
 * Exposes a resource's memory usage, online settings, binding groups, binding variable errors and
 * I/O devices on top of rows in the typed project DataSet. The two memory figures are read fresh
 * on each call from a per-resource link-info profile file. The two online settings live in the
 * properties row, and writes need both the SyncRoot lock and a granted EditResource feature. Each
 * collection is built lazily, once, from the resource row's non-deleted child rows. The Create
 * methods add rows to the same DataSet, reached through the explicit IIsa5DatabaseWrapper
 * implementation.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Security;
using System.Text;
using System.Threading;
using ZalveLia.Acf;
using ZalveLia.Acf.Aam;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Authoring.Vsc;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Fieldbus.Aam;
using ZalveLia.Acf.Fieldbus.Monitor;
using ZalveLia.ObviFen.Aam;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.ComponentModel.TypeConverters;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen.Control.Iec61131
{
	public partial class Isa5Resource : AcfResource, IIsa5Resource, IIsa5DatabaseWrapper
	{
		/// <summary>
		/// Returns null when the file yields no text or the text does not parse; otherwise it
		/// parses the entry described in MemoryUsageByRetain.
		/// </summary>
		public uint? MemoryUsageByData
		{
			get
			{
				StringBuilder zReturn = new StringBuilder(255);
				string fileinfo = this.GetFileSystemPath().FullName + @"\" + Name + Isa5Resource.ENDING_LINKINFO_FILENAME;

				// The path is the resource's file-system folder, a backslash, then Name plus the
				// link-info ending; the lookup passes an empty default, so a missing key or file
				// gives ret 0 and a null result.
				int ret = Isa5Registry.GetPrivateProfileString(SECTION_MEMORY, KEY_MEMORY_USAGE_DATA, "", zReturn, zReturn.Capacity, fileinfo);
				uint value;
				// The first two characters are dropped and the rest is parsed as hexadecimal, so
				// for stored text whose remainder is 1F40 the result is 8000.
				if (ret > 0 && UInt32.TryParse(zReturn.Remove(0, 2).ToString(), NumberStyles.HexNumber, null, out value))
				{
					return value;
				}
				return null;
			}
		}

		/// <summary>
		/// Same lookup and parsing as MemoryUsageByData, but for the retain key of the memory
		/// section.
		/// </summary>
		public uint? MemoryUsageByRetain
		{
			get
			{
				StringBuilder zReturn = new StringBuilder(255);
				string fileinfo = this.GetFileSystemPath().FullName + @"\" + Name + Isa5Resource.ENDING_LINKINFO_FILENAME;

				int ret = Isa5Registry.GetPrivateProfileString(SECTION_MEMORY, KEY_MEMORY_USAGE_RETAIN, "", zReturn, zReturn.Capacity, fileinfo);
				uint value;
				if (ret > 0 && UInt32.TryParse(zReturn.Remove(0, 2).ToString(), NumberStyles.HexNumber, null, out value))
				{
					return value;
				}
				return null;
			}
		}

		/// <summary>
		/// Returns 0 when there is no properties row, the row is deleted or the column is DBNull;
		/// the setter silently ignores the write in the first two cases.
		/// </summary>
		public int OnlineMaxExtraPous
		{
			get
			{
				if (_propertiesRow == null || _propertiesRow.RowState == DataRowState.Deleted)
				{
					return 0;
				}

				return _propertiesRow.IsOnlineMaxExtraPousNull()
					       ? 0
					       : _propertiesRow.OnlineMaxExtraPous;
			}
			set
			{
				// This check runs before the lock is taken, so the row state can change between it
				// and the write.
				if (_propertiesRow == null || _propertiesRow.RowState == DataRowState.Deleted)
				{
					return;
				}

				// Monitor.Enter with lockTaken ensures Exit runs only if the lock was actually
				// acquired, even when Enter is interrupted.
				bool lockTaken = false;
				try
				{
					Monitor.Enter(SyncRoot, ref lockTaken);
					// When the feature demand fails, the setter returns without writing and
					// without raising an error; the finally block still releases the lock.
					if (!base.DemandFeature("SetOnlineMaxExtraPous", Acf61131Features.EditResource, AcfFeatureArgs.Empty))
					{
						return;
					}

					_propertiesRow.OnlineMaxExtraPous = value;
				}
				finally
				{
					if (lockTaken)
					{
						Monitor.Exit(SyncRoot);
					}
				}
			}
		}

		/// <summary>
		/// Same pattern as OnlineMaxExtraPous: 0 for a missing, deleted or null value, and writes
		/// only under the lock after the feature demand succeeds.
		/// </summary>
		public int OnlineMemorySfc
		{
			get
			{
				if (_propertiesRow == null || _propertiesRow.RowState == DataRowState.Deleted)
				{
					return 0;
				}

				return _propertiesRow.IsOnlineMemorySfcNull()
					       ? 0
					       : _propertiesRow.OnlineMemorySfc;
			}
			set
			{
				if (_propertiesRow == null || _propertiesRow.RowState == DataRowState.Deleted)
				{
					return;
				}

				bool lockTaken = false;
				try
				{
					Monitor.Enter(SyncRoot, ref lockTaken);
					if (!base.DemandFeature("SetOnlineMemorySfc", Acf61131Features.EditResource, AcfFeatureArgs.Empty))
					{
						return;
					}

					_propertiesRow.OnlineMemorySfc = value;
				}
				finally
				{
					if (lockTaken)
					{
						Monitor.Exit(SyncRoot);
					}
				}
			}
		}

		public new IIsa5Library Library
		{
			// Yields null when Root is not an Isa5Library.
			get { return this.Root as Isa5Library; }
		}

		/// <summary>
		/// Holding SyncRoot here means the lazy initialization below runs at most once when reached
		/// through this property.
		/// </summary>
		public IAcfCollection<IIsa5ImportedBindingGroup> ImportedBindingGroups
		{
			get
			{
				bool lockTaken = false;
				try
				{
					Monitor.Enter(SyncRoot, ref lockTaken);
					return GetImportedBindingGroups();
				}
				finally
				{
					if (lockTaken)
					{
						Monitor.Exit(SyncRoot);
					}
				}
			}
		}

		private IAcfCollection<IIsa5ImportedBindingGroup> GetImportedBindingGroups()
		{
			return _importedBindingGroups ?? InitializeImportedBindingGroups();
		}

		/// <summary>
		/// The field is assigned before PostInitializeChild, so a re-entrant read during that call
		/// gets the same collection instead of building a second one.
		/// </summary>
		private IAcfCollection<IIsa5ImportedBindingGroup> InitializeImportedBindingGroups()
		{
			_importedBindingGroups = CreateInitialImportedBindingGroups();
			this.PostInitializeChild(_importedBindingGroups);
			return _importedBindingGroups;
		}

		protected virtual IAcfCollection<IIsa5ImportedBindingGroup> CreateInitialImportedBindingGroups()
		{
			return new Isa5ImportedBindingGroupCollection(GetInitialImportedBindingGroups());
		}

		protected IEnumerable<IIsa5ImportedBindingGroup> GetInitialImportedBindingGroups()
		{
			if (_row == null)
			{
				return Enumerable.Empty<IIsa5ImportedBindingGroup>();
			}

			// The LINQ query is deferred, so child rows are read and ordered by GroupId when the
			// collection enumerates it, not here.
			IEnumerable<IIsa5ImportedBindingGroup> query = from row in _row.GetImportedBindingGroupsRows()
			                                               where row.RowState != DataRowState.Deleted
			                                               orderby row.GroupId ascending
			                                               select row.GetWrapper();
			return query;
		}

		/// <summary>
		/// The row comes from NewImportedBindingGroupsRow, so it is detached and not in the table;
		/// it has no link to this resource until someone adds it.
		/// </summary>
		public Isa5ImportedBindingGroup CreateImportedBindingGroup()
		{
			var iso = (IIsa5DatabaseWrapper) this;
			var db = iso.GetDatabase();

			ProjectStructure.ImportedBindingGroupsRow row = db.ImportedBindingGroups.NewImportedBindingGroupsRow();
			row.SetInitialValues();

			return row.GetWrapper();
		}

		/// <summary>
		/// Unlike the parameterless overload, this adds the row to the table with this resource's
		/// row as parent.
		/// </summary>
		public Isa5ImportedBindingGroup CreateImportedBindingGroup(int id, string relPath, int resNum)
		{
			var iso = (IIsa5DatabaseWrapper) this;
			var db = iso.GetDatabase();
			ProjectStructure.ImportedBindingGroupsRow row = db.ImportedBindingGroups.AddImportedBindingGroupsRow(id, relPath, GetRow(), resNum);
			row.SetInitialValues();

			return row.GetWrapper();
		}

		public IAcfCollection<IIsa5ExportedBindingGroup> ExportedBindingGroups
		{
			get
			{
				bool lockTaken = false;
				try
				{
					Monitor.Enter(SyncRoot, ref lockTaken);
					return GetExportedBindingGroups();
				}
				finally
				{
					if (lockTaken)
					{
						Monitor.Exit(SyncRoot);
					}
				}
			}
		}

		private IAcfCollection<IIsa5ExportedBindingGroup> GetExportedBindingGroups()
		{
			return _exportedBindingGroups ?? InitializeExportedBindingGroups();
		}

		private IAcfCollection<IIsa5ExportedBindingGroup> InitializeExportedBindingGroups()
		{
			_exportedBindingGroups = CreateInitialExportedBindingGroups();
			this.PostInitializeChild(_exportedBindingGroups);
			return _exportedBindingGroups;
		}

		protected virtual IAcfCollection<IIsa5ExportedBindingGroup> CreateInitialExportedBindingGroups()
		{
			return new Isa5ExportedBindingGroupCollection(GetInitialExportedBindingGroups(), this);
		}

		protected virtual IEnumerable<IIsa5ExportedBindingGroup> GetInitialExportedBindingGroups()
		{
			if (_row == null)
			{
				return Enumerable.Empty<IIsa5ExportedBindingGroup>();
			}

			IEnumerable<IIsa5ExportedBindingGroup> query = from row in _row.GetExportedBindingGroupsRows()
			                                               where row.RowState != DataRowState.Deleted
			                                               orderby row.GroupID ascending
			                                               select row.GetWrapper();
			return query;
		}

		/// <summary>
		/// Returns a wrapper over a detached row, as CreateImportedBindingGroup does.
		/// </summary>
		public IIsa5ExportedBindingGroup CreateExportedBindingGroup()
		{
			var iso = (IIsa5DatabaseWrapper)this;
			var db = iso.GetDatabase();

			ProjectStructure.ExportedBindingGroupsRow row = db.ExportedBindingGroups.NewExportedBindingGroupsRow();
			row.SetInitialValues();

			return row.GetWrapper();
		}

		public IIsa5ExportedBindingGroup CreateExportedBindingGroup(string comment, int id, Isa5NetworkInfo network)
		{
			var iso = (IIsa5DatabaseWrapper) this;
			var db = iso.GetDatabase();

			ProjectStructure.ExportedBindingGroupsRow row;
			// A null network stores a null network parent; the resource row is the parent in both
			// branches.
			if (network != null)
			{
				row = db.ExportedBindingGroups.AddExportedBindingGroupsRow(comment, id, network.GetRow(), GetRow());
			}
			else
			{
				row = db.ExportedBindingGroups.AddExportedBindingGroupsRow(comment, id, null, GetRow());
			}

			return row.GetWrapper();
		}

		#region Binding variable errors

		public IAcfCollection<IIsa5BindingVariableError> BindingVariableErrors
		{
			get
			{
				bool lockTaken = false;
				try
				{
					Monitor.Enter(SyncRoot, ref lockTaken);
					return GetBindingVariableErrors();
				}
				finally
				{
					if (lockTaken)
					{
						Monitor.Exit(SyncRoot);
					}
				}
			}
		}

		private Isa5BindingVariableErrorCollection GetBindingVariableErrors()
		{
			return _bindingVariableErrors ?? InitializeBindingVariableErrors();
		}

		private Isa5BindingVariableErrorCollection InitializeBindingVariableErrors()
		{
			_bindingVariableErrors = CreateInitialBindingVariableErrors();
			this.PostInitializeChild(_bindingVariableErrors);
			return _bindingVariableErrors;
		}

		private Isa5BindingVariableErrorCollection CreateInitialBindingVariableErrors()
		{
			return new Isa5BindingVariableErrorCollection(GetInitialBindingVariableErrors());
		}

		private IEnumerable<IIsa5BindingVariableError> GetInitialBindingVariableErrors()
		{
			if (_row == null)
			{
				return Enumerable.Empty<IIsa5BindingVariableError>();
			}

			// Errors are ordered by their RefSymbols value.
			IEnumerable<IIsa5BindingVariableError> query = from row in _row.GetBinding_error_symbolsRows()
			                                               where row.RowState != DataRowState.Deleted
			                                               orderby row.RefSymbols ascending
			                                               select row.GetWrapper();
			return query;
		}

		public Isa5BindingVariableError CreateBindingVariableError()
		{
			var iso = (IIsa5DatabaseWrapper) this;
			var db = iso.GetDatabase();

			ProjectStructure.Binding_error_symbolsRow row = db.Binding_error_symbols.NewBinding_error_symbolsRow();
			row.SetInitialValues();

			return row.GetWrapper();
		}

		/// <summary>
		/// group must not be null, since its row is read unconditionally; the position passed is
		/// always 0.
		/// </summary>
		public Isa5BindingVariableError CreateBindingVariableError(Isa5Symbol symbol, Isa5NetworkInfo network, Isa5ImportedBindingGroup group)
		{
			var iso = (IIsa5DatabaseWrapper) this;
			var db = iso.GetDatabase();

			int pos = 0;
			// The checked cast throws OverflowException when the group reference exceeds
			// int.MaxValue instead of wrapping to a negative number.
			long groupPos = group.GetRow().RefImportedBindingGroup;
			ProjectStructure.Binding_error_symbolsRow row = null; 
			if (network != null)
			{
				row = db.Binding_error_symbols.AddBinding_error_symbolsRow(symbol.GetRow().RefSymbols, GetRow(), 
					network.GetRow(), pos, checked((int)groupPos));
			}
			else
			{
				row = db.Binding_error_symbols.AddBinding_error_symbolsRow(symbol.GetRow().RefSymbols, GetRow(),
					null, pos, checked((int)groupPos));
			}
	
			return row.GetWrapper();
		}

		/// <summary>
		/// Returns internal, non-constant Bool symbols that no binding error names and that no
		/// exported or imported group binds. Names are compared with ==, which is ordinal and
		/// case-sensitive.
		/// </summary>
		public IList<Isa5Symbol> GetAvailableBindingErrorVariable()
		{
			var symbols = new List<Isa5Symbol>();
			IAcfVariableCollectionProvider provider = this;
			// The foreach casts each variable to Isa5VariableProxy, so any other item type throws
			// InvalidCastException; proxies whose variable is not an Isa5Symbol are skipped.
			foreach (Isa5VariableProxy variable in provider.Variables)
			{
				var symbol = variable.GetVariable() as Isa5Symbol;
				if (symbol != null && symbol.DataType.StandardDataType == AcfStandardDataType.Bool && symbol.Kind != AcfVariableKind.Constant
				    && symbol.Direction == Isa5Direction.Internal)
				{
					// Each property access takes and releases SyncRoot separately, so the three
					// checks do not see one atomic snapshot.
					IAcfCollection<IIsa5BindingVariableError> bindingError = BindingVariableErrors;
					if (!bindingError.Any(error => error.Variable.Name == symbol.Name))
					{
						bool isVarUsed = false;
						IAcfCollection<IIsa5ExportedBindingGroup> exportedGroup = ExportedBindingGroups;
						foreach (IIsa5ExportedBindingGroup group in exportedGroup)
						{
							IAcfCollection<IIsa5VariableView> variables = group.BindingVariables;
							isVarUsed = isVarUsed || variables.Any(v => v.Variable.Name == symbol.Name);
						}
						// The imported groups are searched only when no exported group already
						// uses the name.
						if (!isVarUsed)
						{
							foreach (Isa5ImportedBindingGroup group in ImportedBindingGroups)
							{
								IAcfCollection<IIsa5VariableView> variables = group.BindingVariables;
								isVarUsed = isVarUsed || variables.Any(v => v.Variable.Name == symbol.Name);
							}
						}
						if (!isVarUsed)
						{
							symbols.Add(symbol);
						}
					}
				}
			}
			return symbols;
		}

		#endregion

		#region IIsa5DatabaseWrapper

		/// <summary>
		/// Explicit implementation, which is why the Create methods cast this to
		/// IIsa5DatabaseWrapper first. The lock covers only reading the reference, and a null _row
		/// throws here.
		/// </summary>
		ProjectStructure IIsa5DatabaseWrapper.GetDatabase()
		{
			bool lockTaken = false;
			try
			{
				Monitor.Enter(SyncRoot, ref lockTaken);
				return (ProjectStructure)_row.Table.DataSet;
			}
			finally
			{
				if (lockTaken)
				{
					Monitor.Exit(SyncRoot);
				}

			}
		}
		#endregion

		/// <summary>
		/// Unlike the binding-group collections, this collection is built without passing the
		/// resource.
		/// </summary>
		private IAcfCollection<IIsa5IODeviceInstance> CreateInitialResourceIODevices()
		{
			IAcfCollection<IIsa5IODeviceInstance> resourceIODevices = new Isa5ResourceIODeviceCollection(GetInitialResourceIODevices());
			return resourceIODevices;
		}

		private IAcfCollection<IIsa5IODeviceInstance> InitializeResourceIODevices()
		{
			_resourceIODevices = this.CreateInitialResourceIODevices();
			this.PostInitializeChild(_resourceIODevices);
			return _resourceIODevices;
		}

		/// <summary>
		/// Takes no lock, so two threads calling this at the same time can each build and
		/// post-initialize their own collection.
		/// </summary>
		public IAcfCollection<IIsa5IODeviceInstance> GetResourceIODevices()
		{
			return _resourceIODevices ?? InitializeResourceIODevices();
		}
	}
}
