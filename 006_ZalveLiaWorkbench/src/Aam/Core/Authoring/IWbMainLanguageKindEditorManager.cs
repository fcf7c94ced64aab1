/*
 * Enumerates IWbLanguageKindEditorManager instances, each of which can be asked through
 * CanEditLanguageKind whether it handles a kind.
 */
namespace ZalveLia.Workbench.Aam.Core.Authoring {
    using System.Collections.Generic;
    using System.Runtime.InteropServices;
    
    
    [GuidAttribute("ae785bdc-f3b7-4f52-8222-aff970679994")]
    public interface IWbMainLanguageKindEditorManager {
        IEnumerable<IWbLanguageKindEditorManager> GetLanguageKindEditorManager();
    }
}
