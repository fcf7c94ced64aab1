/*
 * Code-behind for the operation modes page, a ConfigPageBase whose constructor only loads its XAML
 * layout.
 */
using System.Diagnostics.CodeAnalysis;
using NORSAREX.ConfigViewInterface;
using NORSAREX.WpfBase;

namespace NORSAREX.DeviceConfigPages.View.StartUp
{
    /// <summary>
    /// Interaction logic for OperationModesPage.xaml
    /// </summary>
    public partial class OperationModesPage : ConfigPageBase
    {
        public OperationModesPage()
        {
            InitializeComponent();
        }
    }
}
