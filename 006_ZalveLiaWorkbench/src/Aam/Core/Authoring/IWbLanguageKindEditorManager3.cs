/*
 * Adds an IAcfStyle lookup keyed by the same kind and element pair as CanEditLanguageKind and
 * CreateWindowPane.
 */
namespace ZalveLia.Workbench.Aam.Core.Authoring {
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Core.Authoring;
    using System.Runtime.InteropServices;
    
    
    [GuidAttribute("acc23748-b011-4816-9fa0-3e8585d048d8")]
    [ComVisibleAttribute(true)]
    public interface IWbLanguageKindEditorManager3 : IWbLanguageKindEditorManager2, IWbLanguageKindEditorManager {
        IAcfStyle GetLanguageKindStyle(AcfLanguageContainerKind kind, IAcfElement element);
    }
}
