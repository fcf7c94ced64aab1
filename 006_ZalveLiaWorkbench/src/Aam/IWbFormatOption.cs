/*
 * A format string paired with an integer Base.
 */
namespace ZalveLia.Workbench.Aam {
    
    
    public interface IWbFormatOption {
        
        string FormatString {
            get;
        }
        
        int Base {
            get;
        }
    }
}
