using LORLEVEX.PresentationModels.Models;
using System;
using System.Windows.Controls;

namespace LORLEVEX.WpfDriveViews.ViewModels
{
    /// <summary>
    /// A view model used by the UI controls to bind to the business logic.
    /// </summary>
    /// <seealso cref="LORLEVEX.WpfDriveViews.ViewModels.IPortCardViewModel" />
    public class PortCardViewModel : IPortCardViewModel
    {
        /// <summary>
        /// Stored but not read by the code shown here.
        /// </summary>
        private Guid m_frameworkModalEventScope;
        private IPort m_portModel;

        public UserControl PortContent { get; }
        public string PortName { get; private set; }
        public int PortNumber { get; private set; }

        /// <summary>
        /// Name and number are copied once at construction, so later changes to the port model are
        /// not reflected.
        /// </summary>
        public PortCardViewModel(IPort portModel, Guid frameworkModalEventScope, UserControl portContent)
        {
            m_portModel = portModel;
            m_frameworkModalEventScope = frameworkModalEventScope;

            PortName = portModel.PortDescription;
            PortNumber = portModel.PortNum;
            PortContent = portContent;
        }
    }
}
