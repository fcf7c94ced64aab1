using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Stencil;

using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.Win32;

namespace ZalveLia.Acf.Core.Authoring
{
	/// <summary>
	/// Defines user interface layer of IAcfStencilManager.
	/// </summary>
	/// <seealso cref="ZalveLia.Acf.Core.Authoring.IAcfStencilManager"/>
	internal class AcfStencilManager : AcfService, IAcfStencilManager
	{
		#region Private Field

		/// <summary>
		/// The stencils collection.
		/// </summary>
		private Dictionary<Guid, IAcfStencil> _stencils;

		/// <summary>
		/// The stencil categories.
		/// </summary>
		private Dictionary<AcfLanguageContainerKind, List<IAcfStencil>> _stencilTypes;

		#endregion Private Field

		#region Constructors

		/// <summary>
		/// Create a new AcfStencilManager instance.
		/// </summary>
		/// <param name="serviceProvider">The service provider.</param>
		public AcfStencilManager(IServiceProvider serviceProvider) : base(serviceProvider)
		{
		}

		#endregion Constructors

		#region Public Methods

		/// <summary>
		/// Return an enumerator that iterates through the collection of all stencils.
		/// </summary>
		/// <returns>An enumerator that iterates through the collection of all stencils.</returns>
		IEnumerator<IAcfStencil> IEnumerable<IAcfStencil>.GetEnumerator()
		{
			return GetStencils().GetEnumerator();
		}

		/// <summary>
		/// Gets an enumerator that iterate through the collection of stencils.
		/// </summary>
		/// <param name="stencilType">The observation stencil type.</param>
		/// <returns>An enumerator that iterates through the collection of stencils.</returns>
		public IEnumerator<IAcfStencil> GetStencils(AcfLanguageContainerKind stencilType)
		{
			// Null rather than an empty enumerator is returned when no stencil is registered for
			// the kind, so callers must check for null before iterating.
			IEnumerator<IAcfStencil> enumerator = null;

			// Stencils are loaded lazily on first access. Init is not guarded by a lock, so
			// concurrent first calls can each run it.
			if (!IsInit())
				Init();

			List<IAcfStencil> categories;
			if (_stencilTypes.TryGetValue(stencilType, out categories))
			{
				if (categories != null && categories.Count > 0)
					enumerator = categories.GetEnumerator();
			}

			return enumerator;
		}

		/// <summary>
		/// Returns the read-only stencil with the specified guid.
		/// </summary>
		/// <param name="guid">The stencil GUID.</param>
		/// <returns>The read-only query result stencil or null if there is non-found stencil.</returns>
		public IAcfStencil GetStencil(Guid guid)
		{
			// Guid.Empty is rejected before loading, so an invalid key never triggers the registry
			// scan.
			if (guid == Guid.Empty)
				throw new ArgumentException("guid");

			if (!IsInit())
				Init();

			IAcfStencil result;
			_stencils.TryGetValue(guid, out result);
			return result;
		}

		/// <summary>
		/// Returns a collection of the currently registered
        /// stencils in the system.
		/// </summary>
		/// <returns>All the registered stencil objects</returns>
		public IList<IAcfStencil> GetStencils()
		{
			if (!IsInit())
				Init();

			// A copy of the values is returned, so callers may change the list without affecting
			// the cache.
			return new List<IAcfStencil>(_stencils.Values);
		}

		/// <summary>
		/// Return an enumerator that iterates through the collection of all stencils.
		/// </summary>
		/// <returns>An enumerator that iterates through the collection of all stencils.</returns>
		IEnumerator IEnumerable.GetEnumerator()
		{
			if (!IsInit())
				Init();

			// This non-generic enumerator yields the stencils, like the generic GetEnumerator.
			return _stencils.Values.GetEnumerator();
		}

		#endregion Public Methods

		#region Private Methods

		/// <summary>
		/// Resolves a type by searching the assemblies loaded in the current domain.
		/// </summary>
		/// <param name="sender">The event source.</param>
		/// <param name="args">The resolve event data.</param>
		/// <returns>The assembly that contains the type or null if none does.</returns>
		private static Assembly CurrentDomainTypeResolve(object sender, ResolveEventArgs args)
		{
			// This is hooked only while stencils are created. It lets Type.GetType find a type in
			// any assembly already loaded, such as one brought in by the package load.
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				if (assembly.GetType(args.Name) != null)
					return assembly;
			}

			return null;
		}

		/// <summary>
		/// Create an instance of IAcfStencil based package type key.
		/// </summary>
		/// <param name="packageTypeKey">The package type key.</param>
		/// <returns>Return an instance of IAcfStencil if it find the specified key otherwise return null.</returns>
		private IAcfStencil CreateStencil(RegistryKey packageTypeKey)
		{
			IAcfStencil stencil = null;
			// Both registry values must be non-empty strings; otherwise the subkey is skipped and
			// null is returned.
			string fullName = packageTypeKey.GetValue(AcfStencilAttribute.FullName) as string;
			string packageId = packageTypeKey.GetValue(AcfStencilAttribute.Package) as string;
			if (!string.IsNullOrEmpty(fullName) && !string.IsNullOrEmpty(packageId))
			{
				// The package is loaded first so that its assembly, and the stencil type in it,
				// are in the AppDomain before Type.GetType runs.
				IVsPackage packageInstance = Utilities.TryLoadPackage(new Guid(packageId));
				if (packageInstance != null)
				{
					// Combined with GetCustomAttributes check that is for load VS SDK dll to the Appdomain.
					Attribute.GetCustomAttributes(packageInstance.GetType());
					// A type that cannot be resolved, or one that does not implement IAcfStencil,
					// yields null rather than an exception. A type without a public parameterless
					// constructor still throws from Activator.CreateInstance.
					Type stencilType = Type.GetType(fullName);
					if (stencilType != null)
						stencil = Activator.CreateInstance(stencilType) as IAcfStencil;
				}
			}

			return stencil;
		}

		/// <summary>
		/// Add new stencil to the instance of AcfStencilManager.
		/// </summary>
		/// <param name="stencilGuid">The stencil GUID.</param>
		/// <param name="stencil">The stencil instance.</param>
		private void AddStencil(Guid stencilGuid, IAcfStencil stencil)
		{
			// The indexer overwrites, so a second stencil with the same GUID replaces the first in
			// _stencils. The earlier one stays in the per-language lists.
			_stencils[stencilGuid] = stencil;

			// A stencil with null Languages is still reachable by GUID but appears under no
			// language kind.
			if (stencil.Languages != null)
			{
				foreach (AcfLanguageContainerKind category in stencil.Languages)
				{
					List<IAcfStencil> categories;
					if (_stencilTypes.TryGetValue(category, out categories))
						categories.Add(stencil);
					else
						_stencilTypes.Add(category, new List<IAcfStencil> { stencil });
				}
			}
		}

		/// <summary>
		/// Creates the registered stencils from the registry.
		/// </summary>
		private void CreateStencilTypes()
		{
			try
			{
				// The handler is removed in finally, so a failing package load or registry read
				// does not leave it attached to the AppDomain.
				AppDomain.CurrentDomain.TypeResolve += CurrentDomainTypeResolve;

				using (RegistryKey rootKey = VSRegistry.RegistryRoot(__VsLocalRegistryType.RegType_Configuration))
				using (RegistryKey stencilsKey = rootKey.OpenSubKey(AcfStencilAttribute.RegKeyName, false))
				{
					// A missing stencils key means no stencils are installed; the collections stay
					// empty but initialized.
					if (stencilsKey != null)
					{
						foreach (string subKeyName in stencilsKey.GetSubKeyNames())
						{
							IAcfStencil stencil;
							using (RegistryKey packageTypeKey = stencilsKey.OpenSubKey(subKeyName))
							{
								stencil = CreateStencil(packageTypeKey);
							}

							if (stencil != null)
								AddStencil(stencil.GetType().GUID, stencil);
						}
					}
				}
			}
			finally
			{
				AppDomain.CurrentDomain.TypeResolve -= CurrentDomainTypeResolve;
			}
		}

		/// <summary>
		/// Gets whether the stencil collections have been initialized.
		/// </summary>
		/// <returns>True if initialized; otherwise false.</returns>
		private bool IsInit()
		{
			// Both collections must exist; Init creates them before scanning, so a scan that
			// throws partway still leaves this true and does not retry.
			return _stencils != null && _stencilTypes != null;
		}

		/// <summary>
		/// Initializes the stencil collections.
		/// </summary>
		private void Init()
		{
			// The collections are assigned before the scan because AddStencil writes into them.
			_stencils = new Dictionary<Guid, IAcfStencil>();
			_stencilTypes = new Dictionary<AcfLanguageContainerKind, List<IAcfStencil>>();
			CreateStencilTypes();
		}

		#endregion Private Methods
	}
}
