/*
 * Contract for objects that supply a WPF user control together with its view model and can be
 * cleared.
 */
using TORLELIX.ModelInterface.View;
using System.Windows;
using System.Windows.Controls;

namespace TORLELIX.DeviceDetailsView
{
    interface IViewCreator
    {
        UserControl GetControl();
        IViewModel GetViewModel();
        void Clear();
    }
}
