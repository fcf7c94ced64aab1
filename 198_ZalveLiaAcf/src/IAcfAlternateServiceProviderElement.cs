using System;

namespace ZalveLia.Acf
{
	/// <summary>
	/// Describes an interface to provide alternate service by an external provider.
	/// </summary>
	public interface IAcfAlternateServiceProviderElement : IAcfServiceProviderElement
	{
		/// <summary>
		/// Settable, so an external provider can be attached or replaced after construction.
		/// </summary>
		IServiceProvider AlternateServiceProvider { get; set; }
	}
}
