/*
 * Exposes an observable collection of user controls for dynamic peripherals.
 */
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace LORLEVEX.WpfViews
{
    public interface IDynamicFeaturesViewModel 
    {
        ObservableCollection<UserControl> DynamicPeripherals { get;}
    }
}
