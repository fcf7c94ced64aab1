/*
 * Pairs the IAcf factory roles with composite view creation, a Root view and its source Guid, and
 * path-based navigation with optional params arguments.
 */
namespace ZalveLia.Workbench.Aam.Core.Authoring {
    using System;
    using ZalveLia.Acf;
    
    
    public interface IWbCompositeViewContainer : IAcfPartFactory, IAcfFactory, IAcfPart {
        
        void NavigateTo(string path, params object[] parameters);
        
        IWbCompositeView CreateCompositeView();
        
        IWbCompositeView Root {
            get;
        }
        
        Guid RootViewSourceId {
            get;
        }
    }
}
