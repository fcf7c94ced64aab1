/*
 * Control-bar launch button that binds the repository's control bar model. It subscribes itself to
 * the event aggregator and, on click, publishes a request for control I/O. At construction it
 * decides whether the button is enabled.
 */
using System.Windows;
using System.Windows.Controls;
using LORLEVEX.DrivePresentationModels.Models;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.WpfViews.WpfUtilities;

namespace LORLEVEX.WpfViews.PageLayouts.ControlBar
{
    /// <summary>
    /// Interaction logic for ControlBarLaunch.xaml
    /// </summary>
    public partial class ControlBarLaunch : UserControl
    {
        private IControlBarModel m_controlBarModel;
        private Utilities.EventAggregator.EventAggregator m_eventAggregator; 

        public ControlBarLaunch(PresentationModels.Repository.ModelRepository modelRepository)
        {
            InitializeComponent();

            m_controlBarModel = modelRepository.Get<IControlBarModel>();

            this.DataContext = m_controlBarModel;

            m_eventAggregator = modelRepository.EventAggregator;
            m_eventAggregator.Subscribe(this);

            // The button is enabled only when the device is online, a control bar exists, and the
            // opening read yields a non-null DeviceId.
            bool buttonenable = m_controlBarModel.IsOnline &&
                                m_controlBarModel.ControlBar.IsNotNull();

            if (buttonenable)
            {
                // The read runs synchronously here with a TaskToken that is disposed as soon as
                // the read returns.
                using (var token = new TaskToken())
                {
                    m_controlBarModel.ControlBar.OpeningRead(token);
                }
                buttonenable = m_controlBarModel.ControlBar.Data.Value.DeviceId.IsNotNull();
            }

            ControlBarButton.IsEnabled = buttonenable;
            
            ControlBarButton.Click += ControlBarButton_Click;
        }

        private void ControlBarButton_Click(object sender, RoutedEventArgs e)
        {
            // The button raises no action itself; handling is left to whatever receives
            // ControlIoRequestEventArgs from the aggregator.
            m_eventAggregator.Publish(new ControlIoRequestEventArgs());
        }
    }
}
