using System.Windows;
using System.Windows.Controls;
using NORSAREX.CustomControls;

namespace NORSAREX.DeviceConfigPages.View.StartUp
{
    /// <summary>
    /// Interaction logic for BeamPatternZonePage.xaml
    /// </summary>
    public partial class BeamPatternZonePage
    {
        /// <summary>
        /// Constructor of BeamPatternZonePage for initialize component.
        /// </summary>
        public BeamPatternZonePage()
        {
            // Holds the settings region and the minimum and maximum beam number controls declared
            // in markup.
            InitializeComponent();
        }

    }
}
