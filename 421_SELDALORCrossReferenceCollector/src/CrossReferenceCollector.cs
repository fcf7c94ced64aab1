/*
 * Collects cross references for a solution through MEF parts found in an AcpExtensions directory.
 * The catalog is built once and shared by all calls, while each call builds a fresh composition
 * container, composes an AggregatorClient for the solution, and returns what its Current part
 * collects. Dispose releases the catalog.
 */
namespace SELDALOR.CrossReferenceBrowserPackage
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel.Composition;
	using System.ComponentModel.Composition.Hosting;
	using System.ComponentModel.Composition.Primitives;
	using ZalveLia.Workbench.Internal.CrossReference;
	using ZalveLia.Acf.Core.Authoring;
	using ZalveLia.Acf;
	using SELDALOR.CrossReferenceBrowserPackage.Model;

	public class CrossReferenceCollector : ICrossReferenceCollector
	{
		private AggregateCatalog _aggregateCatalog;
		
		/// <summary>
		/// MEF resolves the relative AcpExtensions path against the application's base directory
		/// and scans it when the catalog is created.
		/// </summary>
		public CrossReferenceCollector()
		{
			// An aggregate catalog that combines multiple catalogs
			_aggregateCatalog = new AggregateCatalog();

			// Add the directory catalog to the aggregate
			_aggregateCatalog.Catalogs.Add(new DirectoryCatalog("AcpExtensions"));
		}

		public IEnumerable<IWbCrossReference> CollectCrossReference(IAcfSolution2 solution)
		{
			// Create the CompositionContainer with the parts in the catalog
			using (CompositionContainer container = 
				new CompositionContainer(_aggregateCatalog))
			{
				// Fill the imports of this object
				var client = new AggregatorClient(solution);
				container.ComposeParts(client);
				// The container is disposed as this method returns, so the parts it created are
				// released then.
				var crossRefList = client.Current.CollectCrossReferences();
				return crossRefList;
			}
		}

		#region IDisposable Members

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		#endregion

		#region IDisposable Implementation

		bool _disposed;

		/// <summary>
		/// The flag makes repeated calls a no-op; the catalog is disposed only when called from
		/// Dispose().
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (_disposed)
			{
				return;
			}

			if (disposing)
			{
				_aggregateCatalog.Dispose();
			}
			_disposed = true;
		}
		#endregion
	}
}
