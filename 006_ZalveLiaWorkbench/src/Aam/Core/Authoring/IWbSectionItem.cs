/*
 * A section item holds a settable Element and links back to its IWbSection. It exposes data
 * context and priority, for which its IWbSectionItemSource has Get methods taking the item.
 */
namespace ZalveLia.Workbench.Aam.Core.Authoring {
    using System.ComponentModel;
    using ZalveLia.Acf;
    
    
    public interface IWbSectionItem : IAcfPart, INotifyPropertyChanged {
        
        object Element {
            get;
            set;
        }
        
        object DataContext {
            get;
        }
        
        IWbSectionItemSource Source {
            get;
        }
        
        IWbSection Section {
            get;
        }
        
        int Priority {
            get;
        }
    }
}
