/*
 * Code-behind for a WPF user control whose constructor only builds the XAML-defined content; it
 * holds no state and adds no logic.
 */
using NORSAREX.DeviceGraphicViewCtrl.ViewModel;
using System.Windows;
using System.Windows.Controls;
using NORSAREX.Enums;
using NORSAREX.Logger;
using NORSAREX.Utilities;

namespace NORSAREX.DeviceGraphicViewCtrl
{
    /// <summary>
    /// Interaction logic for BlankingColorsCtrl.xaml
    /// </summary>
    public partial class BlankingColorsCtrl : UserControl
    {
        public BlankingColorsCtrl()
        {
            InitializeComponent();
        }
    }
}
