using System.Collections.Generic;
using System.ComponentModel;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Internal.Core.Authoring;

namespace ZalveLia.Workbench.Internal.CrossReference
{
	/// <summary>
	/// Provide a service that produce a cross reference
	/// </summary>
	public interface IWbCrossReferenceProducer : ZalveLia.Acf.IAcfService, IAcfVersionCountProvider, INotifyPropertyChanged
	{
		/// <summary>
		/// Collect all cross references that he was able to produce
		/// </summary>
		/// <param name="project">the project to aggregate</param>
		IEnumerable<IWbCrossReference> CollectCrossReferences(IAcfProject project);
	}

	/// <summary>
	/// Meta-data object for service implementation
	/// </summary>
	public interface IWbCrossReferenceProducerMetadata
	{
		/// <summary>
		/// Get the name of the service producer
		/// </summary>
		string Name {get;}
	}
}
