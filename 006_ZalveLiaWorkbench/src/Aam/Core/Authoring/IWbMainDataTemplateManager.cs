/*
 * Adds an overload of GetDataTemplateSources that takes a parent Guid, the same type as
 * IWbDataTemplateSource.ParentSourceId.
 */
namespace ZalveLia.Workbench.Aam.Core.Authoring {
    using System;
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    
    
    [GuidAttribute("79d49ef1-fa72-45b2-b390-3a7c4693596d")]
    public interface IWbMainDataTemplateManager : IWbDataTemplateManager {
        IEnumerable<IWbDataTemplateSource> GetDataTemplateSources(Guid parent);
    }
}
