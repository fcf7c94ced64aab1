using System;
using System.Collections.Generic;
using ZalveLia.Acf.Core.Authoring.Vsc;

namespace ZalveLia.Acf.Core.Authoring
{
	/// <summary>
	/// This class is a proxy of IAcfQueryVscInfoProviders.
	/// This can take place of the existing IAcfQueryVscInfoProviders. The existing IAcfQueryVscInfoProviders
	/// will be pass as parameter of the constructor.
	/// </summary>
	public class AcfQueryVscInfoProvidersProxy : AcfService, IAcfQueryVscInfoProviders
	{
		/// <summary>
		/// Create a new instance of AcfQueryVscInfoProvidersProxy.
		/// </summary>
		/// <param name="parentProvider">The parent ACF service provider.</param>
		/// <param name="foreign">The existing instance of IAcfQueryVscInfoProviders.</param>
		public AcfQueryVscInfoProvidersProxy(IServiceProvider parentProvider, IAcfQueryVscInfoProviders foreign) : base(parentProvider)
		{
			// The null check keeps Foreign non-null for the life of the proxy, so
			// QueryVscInfoProviders needs no check of its own.
			if (foreign == null)
				throw new ArgumentNullException("foreign");
			Foreign = foreign;
		}

		/// <summary>
		/// The external existing instance of IAcfQueryVscInfoProviders what passed to the constructor.
		/// </summary>
		public IAcfQueryVscInfoProviders Foreign { get; private set; }

		/// <summary>
		/// Queries the info providers from Foreign.
		/// </summary>
		/// <param name="part">The instance of any entity.</param>
		/// <param name="isQueryingDescendants">
        /// True if the querying part's descendants; otherwise false.
		/// </param>
		public IEnumerable<IAcfVscInfoProvider> QueryVscInfoProviders(IAcfPart part, bool isQueryingDescendants)
		{
			// Arguments are passed through unchanged. A null part is handled by Foreign, not by
			// the proxy.
			return Foreign.QueryVscInfoProviders(part, isQueryingDescendants);
		}
	}
}
