using System.Collections.Generic;
using System.ComponentModel;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Internal.Core.Authoring;

namespace ZalveLia.Workbench.Internal.CrossReference
{
	/// <summary>
	/// Provide a service to collect all cross reference in a project
	/// </summary>
	public interface IWbCrossReferenceAggregator : ZalveLia.Acf.IAcfService, IAcfVersionCountProvider, INotifyPropertyChanged
	{
		/// <summary>
		/// Generate a collection of all cross references
		/// </summary>
		IEnumerable<IWbCrossReference> CollectCrossReferences();
	}
}
