/*
 * Extends the editor manager with OnNodeAdded, which hands a file extension back to the caller
 * through an out string.
 */
namespace ZalveLia.Workbench.Aam.Core.Authoring {
    using System.Runtime.InteropServices;
    using ZalveLia.Acf.Core.Authoring;
    
    
    [ComVisibleAttribute(true)]
    [GuidAttribute("3474FA43-1CBC-4A94-9877-33DF50EF6EA9")]
    public interface IWbLanguageKindEditorManager2 : IWbLanguageKindEditorManager {
        void OnNodeAdded(IAcfTreeNode node, out string fileExtension);
    }
}
