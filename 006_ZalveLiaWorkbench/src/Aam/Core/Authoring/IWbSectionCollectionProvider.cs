/*
 * A factory-style provider that creates and lists sections, exposes a HasSectionItems flag, and
 * carries a source Guid from IWbSource.
 */
namespace ZalveLia.Workbench.Aam.Core.Authoring {
    using System.Collections.Generic;
    using ZalveLia.Acf;
    
    
    public interface IWbSectionCollectionProvider : IAcfPartFactory, IAcfFactory, IAcfPart, IWbSource {
        
        bool HasSectionItems {
            get;
        }
        
        IEnumerable<IWbSection> Sections {
            get;
        }
        
        IWbSection CreateSection();
    }
}
