/*
 * Creates and lists section items, and is the factory handed to IWbSectionItemSource.OnParentBuild
 * together with a selection list.
 */
namespace ZalveLia.Workbench.Aam.Core.Authoring {
    using System.Collections.Generic;
    using ZalveLia.Acf;
    
    
    public interface IWbSectionItemCollectionProvider : IAcfPartFactory, IAcfFactory, IAcfPart {
        
        IEnumerable<IWbSectionItem> SectionItems {
            get;
        }
        
        IWbSectionItem CreateSectionItem();
    }
}
