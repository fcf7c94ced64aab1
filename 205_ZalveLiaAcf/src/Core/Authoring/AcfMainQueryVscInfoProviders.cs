using System;
using System.Collections.Generic;
using System.Linq;

using ZalveLia.Acf.Core.Authoring.Vsc;

namespace ZalveLia.Acf.Core.Authoring
{
	/// <summary>
	/// Defines the service that chain a list of IAcfQueryVscInfoProviders for
	/// the same functionality which is defined in IAcfQueryVscInfoProviders.
	/// </summary>
	public class AcfMainQueryVscInfoProviders : AcfChainOfResponsibility<IAcfQueryVscInfoProviders>, IAcfMainQueryVscInfoProviders
	{
		/// <summary>
		/// The chaining service name of IAcfQueryVscInfoProviders instances.
		/// </summary>
		public const string ChainName = "QueryVscInfoProviders";

		/// <summary>
		/// Create a new instance of AcfMainQueryVscInfoProviders.
		/// </summary>
		/// <param name="parentProvider">The parent service provider.</param>
		/// <exception cref="System.ArgumentNullException">parentProvider is a null reference (Nothing in Visual Basic).</exception>
		public AcfMainQueryVscInfoProviders(IServiceProvider parentProvider) :
			base(parentProvider)
		{
		}

		/// <summary>Returns the name of this Acf service.</summary>
		/// <value><list type="bullet">
		///		<item>
		///			<term>In AcfService</term>
		///			<description>Is a non public read only property.</description>
		///		</item>
		///		<item>
		///			<term>In IAcfPart</term>
		///			<description>Is a public read only property.</description>
		///		</item>
		/// </list></value>
		public override string Name
		{
			get { return ChainName; }
		}

		/// <summary>
		/// Queries the info providers of all chained services.
		/// </summary>
		/// <param name="part">The instance of any entity</param>
		/// <param name="isQueryingDescendants">
        /// True if the querying part's descendants; otherwise false.
		/// </param>
		public IEnumerable<IAcfVscInfoProvider> QueryVscInfoProviders(IAcfPart part, bool isQueryingDescendants)
		{
			// A null part yields an empty sequence rather than an exception, so callers can
			// enumerate the result without checking it.
			if (part == null)
				return Enumerable.Empty<IAcfVscInfoProvider>();

			// The query is deferred, so the chain is read and each provider is asked only when the
			// result is enumerated. Results are flattened in chain order, and duplicates across
			// providers are kept.
			return from queryVscInfoProvider in GetServicesChain()
				   from vscInfoProvider in queryVscInfoProvider.QueryVscInfoProviders(part, isQueryingDescendants)
				   select vscInfoProvider;
		}
	}
}
