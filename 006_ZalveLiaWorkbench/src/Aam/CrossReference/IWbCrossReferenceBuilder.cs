/*
 * A COM-visible service whose UpdateCrossReference takes a set of filters and returns a map from
 * each symbolic element to a provider of its reference list. IsUpToDateCrossReference is a
 * settable flag.
 */
namespace ZalveLia.Workbench.Aam.CrossReference {
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;


    [ComVisibleAttribute(true)]
    public interface IWbCrossReferenceBuilder : IAcfService, IAcfPart {
        IEnumerable<IWbCrossReferenceFilter> CrossReferenceFilters { get; }

        bool IsUpToDateCrossReference { get; set; }

        IDictionary<IAcfSymbolicElement, IWbCrossReferenceInfoListProvider> UpdateCrossReference(IEnumerable<IWbCrossReferenceFilter> filters);

    }
}
