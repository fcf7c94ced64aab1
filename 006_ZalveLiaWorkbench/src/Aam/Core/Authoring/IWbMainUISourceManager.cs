/*
 * Adds UI source lookups by source Guid. The generic form also takes an element and constrains T
 * to IWbUISource, so its results come back typed.
 */
namespace ZalveLia.Workbench.Aam.Core.Authoring {
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    
    
    [GuidAttribute("1b42b3ed-b007-40a0-bdd9-b6b6b500cb15")]
    public interface IWbMainUISourceManager : IWbUISourceManager {
        IEnumerable<IWbUISource> GetUISources(Guid sourceId);
        
        IEnumerable<T> GetUISources<T>(Guid sourceId, object element) where T : IWbUISource;


    }
}
