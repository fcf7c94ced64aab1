/*
 * OnParentBuild takes the item provider and a list of selected objects and returns section items.
 * Data context and priority are asked for one item at a time.
 */
namespace ZalveLia.Workbench.Aam.Core.Authoring {
    using System.Collections.Generic;
    using ZalveLia.Acf;
    
    
    public interface IWbSectionItemSource : IWbDataTemplateSource, IAcfPart, IWbCamSource, IWbSource {
        
        IEnumerable<IWbSectionItem> OnParentBuild(IWbSectionItemCollectionProvider factory, IList<object> selection);
        
        object GetDataContext(IWbSectionItem sectionItem);
        
        int GetPriority(IWbSectionItem sectionItem);
    }
}
