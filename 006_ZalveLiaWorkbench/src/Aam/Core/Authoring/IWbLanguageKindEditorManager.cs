/*
 * A COM-visible contract that, for a language container kind and element pair, answers whether it
 * can edit them and creates the matching IWbLanguageKindEditor.
 */
namespace ZalveLia.Workbench.Aam.Core.Authoring {
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Core.Authoring;
    using System.Runtime.InteropServices;
    
    
    [GuidAttribute("92638eed-40a8-4df8-87ce-9b696a5e2f2b")]
    [ComVisibleAttribute(true)]
    public interface IWbLanguageKindEditorManager {
        bool CanEditLanguageKind(AcfLanguageContainerKind kind, IAcfElement element);
        IWbLanguageKindEditor CreateWindowPane(AcfLanguageContainerKind kind, IAcfElement element);
    }
}
