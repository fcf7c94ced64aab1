/*
 * A section exposes display text, priority, image and data context. Its IWbSectionSource has Get
 * methods for the same four values that take the section as an argument. Elements is a settable
 * object array.
 */
namespace ZalveLia.Workbench.Aam.Core.Authoring {
    using System.ComponentModel;
    using System.Windows.Media;
    using ZalveLia.Acf;
    
    
    public interface IWbSection : IAcfPart, INotifyPropertyChanged {
        
        string DisplayText {
            get;
        }
        
        int Priority {
            get;
        }
        
        ImageSource Image {
            get;
        }
        
        object[] Elements {
            get;
            set;
        }
        
        object DataContext {
            get;
        }
        
        IWbSectionSource Source {
            get;
        }
    }
}
