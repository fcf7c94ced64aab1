using LORLEVEX.Framework.API.Objects;
using LORLEVEX.OperationComponents;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.WpfDriveViews.ViewModels;
using LORLEVEX.WpfViews.Properties;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace LORLEVEX.WpfDriveViews.Views
{
#pragma warning disable IDE1006 // Naming Styles
    /// <summary>
    /// Interaction logic for AddressPageView.xaml
    /// </summary>
    public partial class AddressPageView : 
        UserControl,
        ISubscriber<IWorkflow>,
        IUDCHelp,
        LORLEVEX.Framework.Interfaces.IPageTitle
    {
        /// <summary>
        /// Passed unchanged to the view model created on load.
        /// </summary>
        private Guid m_frameworkModalEventScope;
        private ModelRepository m_repository;

        private IAddressPageViewModel m_viewModel;

        public string PageTitle
        {
            get
            {
                return Properties.Resources.AddressPage_Title;
            }
        }

        public string HelpTopic
        {
            get
            {
                return "DeviceDetails_Address";
            }
        }

        public AddressPageView(ModelRepository repository, Guid frameworkModalEventScope)
        {
            this.m_repository = repository;
            this.m_frameworkModalEventScope = frameworkModalEventScope;
            // Cleared so no bindings resolve until the view model is set on load.
            this.DataContext = null;
            InitializeComponent();
            this.Loaded += AddressPageView_Loaded;
            // The subscription is made in the constructor and is not removed in the code shown.
            this.m_repository.EventAggregator.Subscribe(this);
        }

        #region ISubscriber<IWorkflow> members
        /// <summary>
        /// Event will be published from the UDC Framework if a Connect operation is selected.
        /// UDC framework cannot handle multiple views doing something different in the same process
        /// but we are assuming a connection only has the power to break things. It should be given
        /// exclusive rights over the application.
        /// </summary>
        /// <param name="e"></param>
        public void OnEvent(IWorkflow e)
        {
            // Only a connect operation makes this page ask for full blocking; other workflows pass
            // through with no effect.
            if((e as IWorkflow).IsNotNull() &&
                e.OperationName == OperationAttributes.Connect)
            {
                UdcPartialBlockingEventArgs udPartialUISubscriberBlockingEventArgs = new UdcPartialBlockingEventArgs((object)this);
                // Full blocking gives the connection exclusive use of the application while it runs.
                udPartialUISubscriberBlockingEventArgs.EnableFullBlocking();
                this.m_repository.EventAggregator.Publish(udPartialUISubscriberBlockingEventArgs);
            }
        }
        #endregion ISubscriber<IWorkflow> members

        /// <summary>
        /// The view model is made on the first load only and reused on later loads, so its state
        /// survives unloading and reloading.
        /// </summary>
        private void AddressPageView_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.m_viewModel.IsNull())
            {
                this.m_viewModel = new AddressPageViewModel(this.m_repository, this.m_frameworkModalEventScope);
            }
            this.DataContext = this.m_viewModel;
        }
    }
#pragma warning restore IDE1006 // Naming Styles
}
