/*
 * Identifies a workbench source by a single Guid, SourceId.
 */
namespace ZalveLia.Workbench.Aam.Core.Authoring {
    using System;
    
    
    public interface IWbSource {
        
        Guid SourceId {
            get;
        }
    }
}
