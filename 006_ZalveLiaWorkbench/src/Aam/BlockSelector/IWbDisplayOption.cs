/*
 * Describes one display option as four independent boolean flags, Checked, Enabled, Visible and
 * Default, each readable and writable.
 */
namespace ZalveLia.Workbench.Aam.BlockSelector {
    
    
    public interface IWbDisplayOption {
        
        bool Checked {
            get;
            set;
        }
        
        bool Enabled {
            get;
            set;
        }
        
        bool Visible {
            get;
            set;
        }
        
        bool Default {
            get;
            set;
        }
    }
}
