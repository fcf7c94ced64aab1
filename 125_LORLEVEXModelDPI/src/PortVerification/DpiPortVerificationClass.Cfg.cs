/*
 * Static setup for the port verification class. It registers the IUXML definition adapter under
 * the class GUID, and it registers the DPI read-source factory and DPI definition adapter under a
 * key that pairs that GUID with the DpiMessage type's GUID.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;

namespace LORLEVEX.Model.DPI.PortVerification
{
	internal partial class DpiPortVerificationClass
	{
		static DpiPortVerificationClass()
		{
			System.Guid id = new System.Guid(IDpiPortVerificationGuid);
			IuxmlAdapters.IudxModuleDataDefinitionAdapters[id] = new PortVerificationDefinitionIuxmlAdapter();
			// Initialize looks up the factory by this same pairing, using the connection's primary
			// type as the second half of the key.
			var data = new DataToConnectionId(id, typeof(LORLEVEX.Utilities.Message.DpiMessage).GUID);
			Adapters.ChangingDataToSourceAdapterFactories[data] = new DpiReadSourceFactory();
			Adapters.DefinitionConnectionAdapters[data] = new PortVerificationDefinitionDpiAdapter();
		}
	}
}
