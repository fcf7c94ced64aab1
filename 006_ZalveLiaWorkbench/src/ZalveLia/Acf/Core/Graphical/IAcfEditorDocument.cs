/*
 * An editor document exposes the pou it edits and three Show overloads. They locate a position by
 * container line and column, by container sub-category with a start-to-end line and column range,
 * or by breakpoint. Each overload takes a highlight flag and returns a bool.
 */
namespace ZalveLia.Acf.Core.Graphical {
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Imperative;
    using ZalveLia.Acf.Fieldbus.Debug;
    
    
    public interface IAcfEditorDocument {
        
        ZalveLia.Acf.Control.IAcfPou EditedPou {
            get;
        }
        
        bool Show(ZalveLia.Acf.Control.IAcfLanguageContainer languageContainer, uint line, uint column, bool highlight);
        
        bool Show(ZalveLia.Acf.Control.IAcfLanguageContainer languageContainer, string subCategoryName, uint line, uint column, uint endLine, uint endColumn, bool highlight);
        
        bool Show(ZalveLia.Acf.Fieldbus.Debug.IAcfBreakpoint breakpoint, bool highlight);
    }
}
