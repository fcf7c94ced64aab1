using System.Windows;
using System.Windows.Controls;
using TORLELIX.Logger;

namespace TORLELIX.DeviceDetailsView
{    
    /// <summary>
    /// Interaction logic for DeviceGraphicView.xaml
    /// </summary>
    public partial class DeviceGraphicView : UserControl
    {
        #region Construction
        /// <summary>
        /// Initializes a new instance of the DeviceGraphicView class.
        /// </summary>
        public DeviceGraphicView()
        {
            InitializeComponent();
        }
        #endregion

        /// <summary>
        /// Handle the mouse down on the control 
        /// </summary>        
        void GraphicView_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Any mouse press inside the graphic view, caught in the tunnelling phase, first
            // points help at the device graphic topic.
            ContextHelper.GSRContextHelper.SetHelpKeyword(ContextHelper.HelpKeywords.SafetyRelayDeviceGraphicView);        
        }
    }
}
