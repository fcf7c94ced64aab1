/*
 * Wraps a mutable IList of cross reference infos as an IAcfPart.
 */
namespace ZalveLia.Workbench.Aam.CrossReference {
    using System.Collections.Generic;
    using ZalveLia.Acf;


    public interface IWbCrossReferenceInfoListProvider : IAcfPart {
        IList<IWbCrossReferenceInfo> CrossReferenceInfos { get; }
    }
}
