/*
 * The base contract shared by the block and variable selector managers. It holds three settable
 * service references: a help service, a menu command service and a Visual Studio ITrackSelection.
 */
namespace ZalveLia.Workbench.Aam {
    using System.ComponentModel.Design;
    using Microsoft.VisualStudio.Shell.Interop;
    
    
    public interface IWbSelectionManager {
        
        IHelpService HelpService {
            get;
            set;
        }
        
        IMenuCommandService MenuCommandService {
            get;
            set;
        }
        
        ITrackSelection TrackSelection {
            get;
            set;
        }
    }
}
