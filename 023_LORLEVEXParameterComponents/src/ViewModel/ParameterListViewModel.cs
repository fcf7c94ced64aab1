/*
 * Drives a page that lists the parameters or diagnostic items held in a ParameterListModel. The
 * constructor puts the show-non-defaults command on the model's parameter collection and sets up
 * the custom group edit command and the reset-to-defaults tool view. It subscribes to workflow
 * events when an event aggregator exists. Toggling non-defaults flips the collection's ShowDefault
 * flag, swaps the button text and refreshes the selected group. Workflow events update the
 * parameters' enable value and can publish a blocking request, and the page title and help topic
 * depend on whether the collection holds diagnostic items.
 */
using System.Windows.Controls;
using System.Windows.Input;
using LORLEVEX.Framework.Interfaces;
using LORLEVEX.OperationComponents;
using LORLEVEX.ParameterComponents.DeviceObjects.DiagnosticItems;
using LORLEVEX.ParameterComponents.DeviceObjects.ResetToDefaults;
using LORLEVEX.ParameterComponents.Model;
using LORLEVEX.ParameterComponents.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.ParameterComponents.ViewModel
{
    public class ParameterListViewModel : NotifyPropertyChanged, ISubscriber<IWorkflow>, IPageTitle, IUDCHelp
    {
        #region ParameterListModel Property
        private ParameterListModel m_parameterListModel;

        public ParameterListModel ParameterListModel
        {
            get
            {
                return this.m_parameterListModel;
            }

            set
            {
                this.m_parameterListModel = value;
                RaisePropertyChanged("ParameterListModel");
            }
        }
        #endregion

        #region Commands

        public ICommand CustomGroupEdit { get; set; }

        #endregion

        /// <summary>
        /// Starts with the text offering non-defaults, the same text NonDefaultButtonCommand sets
        /// whenever ShowDefault is true.
        /// </summary>
        private string m_nonDefaultButtonText = Resources.ParameterList_ShowNonDefaults;

        public ParameterListViewModel(ParameterListModel parameterListModel)
        {
            this.ParameterListModel = parameterListModel;

            // The command lives on the model's parameter collection, but its handler runs here so
            // it can also change this view model's button text.
            this.ParameterListModel.Parameters.ShowNonDefaultParameters = new RelayCommand(this.NonDefaultButtonCommand);
            CustomGroupEdit = new RelayCommand(LaunchCustomEditGroup);

            this.InitializeResetDefaults();

            // Without an event aggregator no subscription is made, so this instance receives no
            // workflow events through it.
            if (this.ParameterListModel.MainUDCFramework.EventAggregator != null)
                this.ParameterListModel.MainUDCFramework.EventAggregator.Subscribe(this);
        }
        internal void TurnVisibleParametersToNone()
        {
            // A range whose end, -1, lies below its start, 0, is how this method marks that no
            // parameters are visible.
            this.ParameterListModel.Parameters.VisibleParameters = new Range<int>(0, -1);
        }

        private void InitializeResetDefaults()
        {
            IMultiTool tool = new ResetDefaultsMultiTool(this.m_parameterListModel);
            this.ResetDefaults = new MultiToolView(tool);
        }

        public UserControl ResetDefaults { get; set; }

        #region HorizontalOffset Property
        private double m_horizontalOffset;

        public double HorizontalOffset
        {
            get
            {
                return this.m_horizontalOffset;
            }

            set
            {
                this.m_horizontalOffset = value;
                RaisePropertyChanged("HorizontalOffset");
            }
        }
        #endregion // HorizontalOffset

        #region VerticalOffset Property
        private double m_verticalOffset;

        public double VerticalOffset
        {
            get
            {
                return this.m_verticalOffset;
            }

            set
            {
                this.m_verticalOffset = value;
                RaisePropertyChanged("VerticalOffset");
            }
        }
        #endregion // VerticalOffset

        #region NonDefaultButtonText Property

        public string NonDefaultButtonText
        {
            get
            {
                return this.m_nonDefaultButtonText;
            }

            set
            {
                this.m_nonDefaultButtonText = value;
                RaisePropertyChanged("NonDefaultButtonText");
            }
        }

        #endregion

        #region IPageTitle Members

        public string PageTitle
        {
            get
            {
                // Either diagnostic collection type, DSI or DPI, selects the diagnostics title;
                // any other collection gives the parameters title.
                if ((this.ParameterListModel.Parameters is DsiDiagnosticItems) || (this.ParameterListModel.Parameters is DpiDiagnosticItems))
                    return Resources.Diagnostics;
                else
                    return Resources.ParametersPageTitle;
            }
        }

        #endregion

        public string HelpTopic
        {
            get
            {
                if ((this.ParameterListModel.Parameters is DsiDiagnosticItems) || (this.ParameterListModel.Parameters is DpiDiagnosticItems))
                    return "DeviceDetails_DiagnosticItems";
                else
                    return "DeviceDetails_Parameters";
            }
        }

        private void NonDefaultButtonCommand(object obj)
        {
            // Each call flips the flag; afterwards the button text names the other choice: show
            // non-defaults while defaults are shown, show all while they are hidden.
            this.m_parameterListModel.Parameters.ShowDefault = !this.m_parameterListModel.Parameters.ShowDefault;

            #region Button Text switching
            if (this.m_parameterListModel.Parameters.ShowDefault == true)
            {
                this.NonDefaultButtonText = Resources.ParameterList_ShowNonDefaults;
            }
            else
            {
                this.NonDefaultButtonText = Resources.ParameterList_ShowAll;
            }
            #endregion // Button Text switching

            // Refreshing the selected group applies the new filter to the listed parameters.
            this.m_parameterListModel.Parameters.UpdateSelectedGroupParameters();
        }

        private void LaunchCustomEditGroup(object sender)
        {
            ParameterListModel.CustomEditGroupDialog();
        }

        #region Events Operation and history

        public void OnEvent(IWorkflow e)
        {
            // Passes true for a non-null workflow and false for a null one to the collection's
            // enable update.
            bool value = e != null;
            // The lock on the collection object keeps this update from overlapping with other code
            // that locks the same collection.
            lock (ParameterListModel.Parameters)
            {
                this.ParameterListModel.Parameters.UpdateParameterEnableValue(value);
            }

            // BlockingOperation returns true for every event, so a full blocking request is
            // published whenever this view model is the current workspace.
            if (BlockingOperation(e) && ParameterListModel.MainUDCFramework.CurrentWorkspace == this)
            {
                UdcPartialBlockingEventArgs argsBlocking = new UdcPartialBlockingEventArgs(this);
                argsBlocking.EnableFullBlocking();
                ParameterListModel.MainUDCFramework.EventAggregator.Publish(argsBlocking);
            }

        }

        private bool BlockingOperation(IWorkflow e)
        {
            return true;
        }
        #endregion

    }
}
