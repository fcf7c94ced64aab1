/*
 * Provides a WPF Control, either without an argument or for a given element, and names a parent
 * source through ParentSourceId.
 */
namespace ZalveLia.Workbench.Aam.Core.Authoring {
    using System;
    using ZalveLia.Acf;
    using System.Windows.Controls;
    
    
    public interface IWbDataTemplateSource : IAcfPart, IWbCamSource, IWbSource {
        
        Control GetUserControl();
        
        Control GetUserControl(object element);
        
        Guid ParentSourceId {
            get;
        }
    }
}
