/*
 * An editor is initialized with an IAcfTreeNode and can report a caption string.
 */
namespace ZalveLia.Workbench.Aam.Core.Authoring {
    using ZalveLia.Acf.Core.Authoring;
    
    
    public interface IWbLanguageKindEditor {
        
        void Initialize(ZalveLia.Acf.Core.Authoring.IAcfTreeNode treeNode);
        
        string GetEditorCaption();
    }
}
