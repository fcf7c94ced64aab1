/*
 * Queues data rows together with a collection operation and later applies each operation to the
 * object-model collection that owns the row. Stack only enqueues. Sync drains the queue in
 * first-in, first-out order, so the queue is empty once it returns, and it skips rows that have
 * become detached. For each remaining row, GetRowCollectionProvider resolves the owner's provider
 * and a per-row-type method picks the matching collection. That method then calls the operation
 * with the row's wrapper, or with a proxy for variable rows. Resource and configuration rows get
 * follow-up work after the operation runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using ZalveLia.Acf;
using AcfStatus = ZalveLia.Acf.AcfElementStatus;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Core.Rights;
using ZalveLia.ObviFen.DeviceManagement;
using static ZalveLia.ObviFen.ProjectStructure;

namespace ZalveLia.ObviFen.DataImport
{
	public class Isa5DataImportCollectionSync
	{
		public Isa5DataImportCollectionSync()
		{
			// This queue is the class's only state, and Sync is the only member that removes
			// entries from it.
			_collectionSyncOperationStack = new Queue<SyncOperationStackData>();
		}

		/// <summary>
		/// Nothing is checked here. A row stacked twice is processed twice, and a row that is
		/// detached before Sync runs is skipped.
		/// </summary>
		public void Stack(DataRow row, Isa5CollectionSyncOperation operation)
		{
			_collectionSyncOperationStack.Enqueue(new SyncOperationStackData(row, operation));
		}

		public void Sync()
		{
			// The loop ends only when the queue is empty, so an operation that stacks new work
			// during Sync has that work processed in the same call.
			while (_collectionSyncOperationStack.Count != 0)
			{
				SyncOperationStackData syncOperationStackData = _collectionSyncOperationStack.Dequeue();
				// A detached row no longer belongs to a table, so its owner cannot be resolved and
				// it is not synchronized.
				if (syncOperationStackData.Row.RowState != DataRowState.Detached)
				{
					SynchronizeCollection(syncOperationStackData.Row, syncOperationStackData.Operation);
				}
			}
		}

		private void SynchronizeCollection(DataRow row, Isa5CollectionSyncOperation operation)
		{
			// The provider comes back null for row types this class does not handle. It is also
			// null for a symbol, definition-type or defines row whose owner's wrapper is not
			// initialized yet. Either way the row is skipped silently.
			var acfCollectionProvider = GetRowCollectionProvider(row);
			if (acfCollectionProvider == null)
			{
				return;
			}
			// Symbol and parameter rows both end up in a Variables collection. Every other row
			// type has its own collection.
			var symbolsRow = row as SymbolsRow;
			if (symbolsRow != null)
			{
				SynchronizeVariableCollection(symbolsRow, acfCollectionProvider, operation);
				return;
			}
			var parameterRow = row as Functions_and_FB_ParametersRow;
			if (parameterRow != null)
			{
				SynchronizeVariableCollection(parameterRow, acfCollectionProvider, operation);
				return;
			}
			var pouRow = row as POUsRow;
			if (pouRow != null)
			{
				SynchronizePouCollection(pouRow, acfCollectionProvider, operation);
				return;
			}
			var resourceRow = row as ResourcesRow;
			if (resourceRow != null)
			{
				SynchronizeResourceCollection(resourceRow, acfCollectionProvider, operation);
				return;
			}
			var configurationRow = row as ConfigurationsRow;
			if (configurationRow != null)
			{
				SynchronizeConfigurationCollection(configurationRow, acfCollectionProvider, operation);
				return;
			}
			var definitionTypeRow = row as Definition_typeRow;
			if (definitionTypeRow != null)
			{
				SynchronizeDataTypeCollection(definitionTypeRow, acfCollectionProvider, operation);
				return;
			}
			var libraryRow = row as LibrariesRow;
			if (libraryRow != null)
			{
				SynchronizeLibraryCollection(libraryRow, acfCollectionProvider, operation);
				return;
			}
			var definesRow = row as DefinesRow;
			if (definesRow != null)
			{
				SynchronizeDefinesCollection(definesRow, acfCollectionProvider, operation);
				return;
			}
			var dpmNetworkRow = row as DPM_NetworkRow;
			if (dpmNetworkRow != null)
			{
				SynchronizeNetworkCollection(dpmNetworkRow, acfCollectionProvider, operation);
				return;
			}
			var connectionRow = row as ConnectionsRow;
			if (connectionRow != null)
			{
				SynchronizeNetworkConnectionCollection(connectionRow, acfCollectionProvider, operation);
				return;
			}
			throw new NotImplementedException();
		}

		private void SynchronizeNetworkConnectionCollection(ConnectionsRow row, IAcfCollectionProvider collectionProvider, Isa5CollectionSyncOperation operation)
		{
			var wrapper = row.GetWrapper();
			// The provider is cast with as, so the operation receives the Connections collection
			// only when the owner's wrapper implements the connection provider interface.
			operation((collectionProvider as IAcfConnectionCollectionProvider).Connections, wrapper);
		}

		private void SynchronizeNetworkCollection(DPM_NetworkRow row, IAcfCollectionProvider collectionProvider, Isa5CollectionSyncOperation operation)
		{
			var wrapper = row.GetWrapper();
			operation((collectionProvider as IAcfNetworkCollectionProvider).Networks, wrapper);
		}

		private void SynchronizeLibraryCollection(LibrariesRow libraryRow, IAcfCollectionProvider collectionProvider, Isa5CollectionSyncOperation operation)
		{
			var wrapper = libraryRow.GetWrapper();
			operation((collectionProvider as IAcfDependencyCollectionProvider).Dependencies, wrapper);
		}

		private void SynchronizeVariableCollection(SymbolsRow symbolRow, IAcfCollectionProvider collectionProvider, Isa5CollectionSyncOperation operation)
		{
			var wrapper = symbolRow.GetWrapper();
			var proxy = wrapper.GetProxy();
			// Variable rows pass the proxy obtained from their wrapper, not the wrapper itself.
			operation((collectionProvider as IAcfVariableCollectionProvider).Variables, proxy);
		}

		private void SynchronizeVariableCollection(Functions_and_FB_ParametersRow parameterRow, IAcfCollectionProvider collectionProvider, Isa5CollectionSyncOperation operation)
		{
			var wrapper = parameterRow.GetWrapper();
			var proxy = wrapper.GetProxy();
			operation((collectionProvider as IAcfVariableCollectionProvider).Variables, proxy);
		}

		private void SynchronizeConfigurationCollection(ConfigurationsRow configurationRow, IAcfCollectionProvider collectionProvider, Isa5CollectionSyncOperation operation)
		{
			var wrapper = configurationRow.GetWrapper();
			operation((collectionProvider as IAcfConfigurationCollectionProvider).Configurations, wrapper);
			// UpdateConnections runs only when the configuration wrapper's parent is an
			// Isa5Library. It runs after the operation, so it sees the updated Configurations
			// collection.
			var configuration = wrapper.Parent as Isa5Library;
			if (configuration != null)
			{
				configuration.UpdateConnections();
			}
		}

		private void SynchronizeResourceCollection(ResourcesRow resourceRow, IAcfCollectionProvider collectionProvider, Isa5CollectionSyncOperation operation)
		{
			var wrapper = resourceRow.GetWrapper();
			operation((collectionProvider as IAcfResourceCollectionProvider).Resources, wrapper);
			// A resource still flagged InModification stops here, so no direct variables are
			// created and the SFC memory setting is left unchanged.
			if ((((IAcfElement)wrapper).Status & AcfStatus.InModification) == AcfStatus.InModification)
			{
				return;
			}
			if (!(wrapper is IIsa5IODeviceInstanceCollectionProvider))
			{
				return;
			}
			IAcfFeatureMatrix acfFeatureMatrix = null;
			// A missing feature matrix service leaves acfFeatureMatrix null, which keeps flag
			// true.
			var service = wrapper.GetService(typeof(SAcfFeatureMatrix));
			if (service != null)
			{
				acfFeatureMatrix = (service as IAcfFeatureMatrix);
			}
			bool flag = true;
			if (acfFeatureMatrix != null)
			{
				IAcfGlobalFeatureMatrix globalFeatureMatrix = acfFeatureMatrix.GetGlobalFeatureMatrix();
				// The flag is cleared only when a feature matrix exists and the read-only
				// permission on the "Import Target Mismatch" feature is not allowed.
				IAcfFeaturePermission permission = globalFeatureMatrix.New(globalFeatureMatrix.New(Isa5VsxFeatureDefinition.GuidIsa5VsxPkg, "Import Target Mismatch"), AcfFeaturePermissionAccess.ReadOnly);
				if (!permission.IsAllowed())
				{
					flag = false;
				}
			}
			// When flag is false, only direct-variable creation is skipped. The SFC check below
			// still runs.
			if (flag)
			{
				IIsa5IODeviceInstanceCollectionProvider iodeviceInstanceCollectionProvider = (IIsa5IODeviceInstanceCollectionProvider)wrapper;
				foreach (IIsa5IODeviceInstance isa5IODeviceInstance in iodeviceInstanceCollectionProvider.IoDeviceInstances)
				{
					isa5IODeviceInstance.CreateAllDirectVariables();
				}
			}
			// Each check exits quietly. OnlineMemorySfc is set to 20 only when the parent is an
			// Isa5Configuration, its Info is an Isa5Target, and the target lists SFC but marks it
			// as unsupported.
			var config = wrapper.Parent as Isa5Configuration;
			if (config == null) return;
			var target = config.Info as Isa5Target;
			if (target == null) return;
			var sfcLanguage = target.Languages.FirstOrDefault(l => l.Language == Isa5Language.SFC);
			if (sfcLanguage == null) return;
			if (!sfcLanguage.IsSupported)
			{
				wrapper.OnlineMemorySfc = 20;
			}
		}

		private void SynchronizeDataTypeCollection(Definition_typeRow definitionTypeRow, IAcfCollectionProvider colelctionProvider, Isa5CollectionSyncOperation operation)
		{
			var wrapper = definitionTypeRow.GetWrapper();
			// Data types whose element modifier is Hidden are never added to or removed from the
			// DataTypes collection.
			if (AcfAttributesUtility.GetElementModifier(wrapper.Attributes) == AcfUserAccessModifier.Hidden)
			{
				return;
			}
			operation((colelctionProvider as IAcfDataTypeCollectionProvider).DataTypes, wrapper);
		}

		private void SynchronizePouCollection(POUsRow pouRow, IAcfCollectionProvider collectionProvider, Isa5CollectionSyncOperation operation)
		{
			// A POU row is skipped only when all three hold: RefOriginalPOU is set, it is
			// positive, and Name starts with "__". For example, RefOriginalPOU 5 with Name
			// "__Copy1" is skipped, while RefOriginalPOU 5 with Name "Main" is synchronized.
			if (pouRow.IsRefOriginalPOUNull() || pouRow.RefOriginalPOU <= 0 || !pouRow.Name.StartsWith("__"))
			{
				var wrapper = pouRow.GetWrapper();
				operation((collectionProvider as IAcfPouCollectionProvider).Pous, wrapper);
			}
		}

		private void SynchronizeDefinesCollection(DefinesRow defineRow, IAcfCollectionProvider collectionProvider, Isa5CollectionSyncOperation operation)
		{
			var wrapper = defineRow.GetWrapper();
			operation((collectionProvider as IAcfDefinedWordCollectionProvider).DefinedWords, wrapper);
		}

		/// <summary>
		/// Both the provider lookup and the dispatch in SynchronizeCollection test the same ten row
		/// types. A null return means the row type is not handled or the owner's wrapper is not
		/// ready. NotSupportedException is thrown when a symbol or POU row has an owner of an
		/// unexpected kind.
		/// </summary>
		public static IAcfCollectionProvider GetRowCollectionProvider(DataRow row)
		{
			var symbolsRow = row as SymbolsRow;
			if (symbolsRow != null)
			{
				return GetSymbolCollectionProvider(symbolsRow);
			}
			var parameterRow = row as Functions_and_FB_ParametersRow;
			if (parameterRow != null)
			{
				return GetParameterCollectionProvider(parameterRow);
			}
			var pouRow = row as POUsRow;
			if (pouRow != null)
			{
				return GetPouRowCollectionProvider(pouRow);
			}
			var definitionTypeRow = row as Definition_typeRow;
			if (definitionTypeRow != null)
			{
				return GetDefinitionTypeCollectionProvider(definitionTypeRow);
			}
			var resourceRow = row as ResourcesRow;
			if (resourceRow != null)
			{
				return GetResourceCollectionProvider(resourceRow);
			}
			var configurationRow = row as ConfigurationsRow;
			if (configurationRow != null)
			{
				return GetConfigurationCollectionProvider(configurationRow);
			}
			var libraryRow = row as LibrariesRow;
			if (libraryRow != null)
			{
				return GetLibraryCollectionProvider(libraryRow);
			}
			var definesRow = row as DefinesRow;
			if (definesRow != null)
			{
				return GetDefinesCollectionProvider(definesRow);
			}
			var connectionsRow = row as ConnectionsRow;
			if (connectionsRow != null)
			{
				return GetNetworkConnectionCollectionProvider(connectionsRow);
			}
			var dpmNetworkRow = row as DPM_NetworkRow;
			if (dpmNetworkRow != null)
			{
				return GetNetworkCollectionProvider(dpmNetworkRow);
			}
			return null;
		}
		private static IAcfCollectionProvider GetNetworkConnectionCollectionProvider(ConnectionsRow row)
		{
			// Connection, network, library and parameter rows all resolve to their owner row's
			// wrapper, and none of them checks whether that wrapper is initialized.
			var projectRow = row.GetOwner();
			var wrapper = projectRow.GetWrapper();
			return wrapper;
		}

		private static IAcfCollectionProvider GetNetworkCollectionProvider(DPM_NetworkRow row)
		{
			var projectRow = row.GetOwner();
			var wrapper = projectRow.GetWrapper();
			return wrapper;
		}

		private static IAcfCollectionProvider GetLibraryCollectionProvider(LibrariesRow libraryRow)
		{
			var projectRow = libraryRow.GetOwner();
			var wrapper = projectRow.GetWrapper();
			return wrapper;
		}

		private static IAcfCollectionProvider GetSymbolCollectionProvider(SymbolsRow symbolRow)
		{
			// A symbol's owner may be a resource or a POU. An owner whose wrapper is not
			// initialized yields null rather than creating a wrapper.
			var owner = symbolRow.GetOwner();
			var resourcesRow = owner as ResourcesRow;
			if (resourcesRow != null)
			{
				if (!(resourcesRow).IsWrapperInitialized())
				{
					return null;
				}
				return resourcesRow.GetWrapper();
			}
			else
			{
				var pousRow = owner as POUsRow;
				if (pousRow != null)
				{
					if (!(pousRow).IsWrapperInitialized())
					{
						return null;
					}
					return pousRow.GetWrapper();
				}
				throw new NotSupportedException();
			}
		}

		private static IAcfCollectionProvider GetParameterCollectionProvider(Functions_and_FB_ParametersRow parameterRow)
		{
			var projectRow = parameterRow.GetOwner();
			var wrapper = projectRow.GetWrapper();
			return wrapper;
		}

		private static IAcfCollectionProvider GetConfigurationCollectionProvider(ConfigurationsRow configurationRow)
		{
			var projectRow = configurationRow.GetOwner();
			// Configurations resolve to the wrapper of the whole ProjectStructure data set,
			// reached through the owner's table, not to the owner row's own wrapper.
			var wrapper = ((ProjectStructure)projectRow.Table.DataSet).GetWrapper();
			return wrapper;
		}

		private static IAcfCollectionProvider GetResourceCollectionProvider(ResourcesRow resourceRow)
		{
			// A resource's provider is the wrapper of its owning configuration row, which
			// SynchronizeResourceCollection expects to implement the resource provider interface.
			var configurationRow = resourceRow.GetOwner();
			var wrapper = configurationRow.GetWrapper();
			return wrapper;
		}

		private static IAcfCollectionProvider GetDefinitionTypeCollectionProvider(Definition_typeRow definitionTypeRow)
		{
			var owner = definitionTypeRow.GetOwner();
			// A definition type is skipped until its owner's wrapper has been initialized.
			if (!(owner).IsWrapperInitialized())
			{
				return null;
			}
			return owner.GetWrapper();
		}

		/// <summary>
		/// A POU can be nested in another POU or owned by a resource or a target. Unlike symbols,
		/// no initialization check is made before GetWrapper is called.
		/// </summary>
		private static IAcfCollectionProvider GetPouRowCollectionProvider(POUsRow pouRow)
		{
			var owner = pouRow.GetOwner();
			var pousRow = owner as POUsRow;
			if (pousRow != null)
			{
				var wrapper = pousRow.GetWrapper();
				return wrapper;
			}
			else
			{
				var resourcesRow = owner as ResourcesRow;
				if (resourcesRow != null)
				{
					var resourceWrapper = resourcesRow.GetWrapper();
					return resourceWrapper;
				}
				else
				{
					var targetRow = owner as TargetRow;
					if (targetRow != null)
					{
						var targetWrapper = targetRow.GetWrapper();
						return targetWrapper;
					}
					else
					{
						throw new NotSupportedException();
					}
				}
			}
		}

		private static IAcfCollectionProvider GetDefinesCollectionProvider(DefinesRow defineRow)
		{
			var project = defineRow.GetOwner();
			// Defines are skipped until the owning project's wrapper is initialized.
			if (!(project).IsWrapperInitialized())
			{
				return null;
			}
			return project.GetWrapper();
		}

		private readonly Queue<SyncOperationStackData> _collectionSyncOperationStack;

		/// <summary>
		/// The base class holds the row, which Sync reads for its RowState and passes on. This
		/// subclass adds the operation delegate that will be applied to the row.
		/// </summary>
		private class SyncOperationStackData : Isa5SyncStackData
		{
			public SyncOperationStackData(DataRow row, Isa5CollectionSyncOperation operation) : base(row)
			{
				Operation = operation;
			}

			public readonly Isa5CollectionSyncOperation Operation;
		}
	}
}
