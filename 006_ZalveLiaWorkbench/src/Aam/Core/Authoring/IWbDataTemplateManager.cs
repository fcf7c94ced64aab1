/*
 * A COM-visible contract with a fixed interface Guid that enumerates the available data template
 * sources.
 */
namespace ZalveLia.Workbench.Aam.Core.Authoring {
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    
    
    [GuidAttribute("fec3be31-ae28-4a0f-9e42-b2f6c90f6067")]
    [ComVisibleAttribute(true)]
    public interface IWbDataTemplateManager {
        IEnumerable<IWbDataTemplateSource> GetDataTemplateSources();
    }
}
