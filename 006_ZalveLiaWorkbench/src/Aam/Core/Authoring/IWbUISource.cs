/*
 * Pairs a capability test for an element with a Control factory for that element.
 */
namespace ZalveLia.Workbench.Aam.Core.Authoring {
    using System.Windows.Controls;
    
    
    public interface IWbUISource : IWbSource {

        bool CanProvideUserControl(object element);
        Control GetUserControl(object element);

    }
}
