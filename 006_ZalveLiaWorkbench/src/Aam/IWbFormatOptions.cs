/*
 * Groups the integer, real and lreal format options, with change events through
 * INotifyPropertyChanged.
 */
namespace ZalveLia.Workbench.Aam {
    using System.ComponentModel;
    
    
    public interface IWbFormatOptions : INotifyPropertyChanged {
        
        IWbFormatOption IntegerFormatOption {
            get;
        }
        
        IWbFormatOption RealFormatOption {
            get;
        }
        
        IWbFormatOption LRealFormatOption {
            get;
        }
    }
}
