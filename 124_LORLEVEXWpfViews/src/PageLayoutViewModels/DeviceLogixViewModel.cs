/*
 * Exposes the repository's IDeviceLogix model to the view and drives its properties dialog. Most
 * properties read straight through to the model, and the model's PropertyChanged is raised again
 * here under the same names. Changes to CanWriteHlpData or IsDlxEditorOpen also refresh the
 * ChangeProperties command, which in turn raises a ChangeProperties property change. The command
 * opens a modal dialog through the event aggregator. Submitted values start the device download
 * workflow when the device is online; when offline, the dialog is closed and the values are
 * applied to the model.
 */
using LORLEVEX.Framework;
using LORLEVEX.Framework.API.Objects;
using LORLEVEX.Framework.UI;
using LORLEVEX.OperationComponents;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Utilities.EventAggregator;
using LORLEVEX.Utilities.WPF;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows.Input;

namespace LORLEVEX.WpfViews.PageLayoutViewModels
{
    public class DeviceLogixViewModel : NotifyPropertyChanged, IDeviceLogixViewModel
    {
        ModelRepository            m_repository;
        IDeviceLogix               m_model;
        UDCFramework               m_framework;
        Guid                       m_frameworkModalEventScope;

        public DeviceLogixViewModel(ModelRepository repository, UDCFramework framework, Guid frameworkModalEventScope)
        {
            m_repository               = repository;
            m_framework                = framework;
            m_frameworkModalEventScope = frameworkModalEventScope;
            // Fetched once; the handlers subscribed below tie this view model to this model
            // instance.
            m_model                    = repository.Get<IDeviceLogix>();

            ChangeProperties = new RelayCommand(OpenChangeProperties, CanChangeProperties);
            // Every CanExecuteChanged is turned into a ChangeProperties property change, so
            // bindings read the command again.
            ChangeProperties.CanExecuteChanged += ChangeProperties_CanExecuteChanged;

            m_model.PropertyChanged += ModelChangedHandler;
        }

        #region Properties
        public string Author
        {
            get
            {                
                // Falls back to the DeviceLogix_Unknown resource text when the model's author
                // fails IsNotNull; Revision and Description below do the same.
                return m_model.Author.IsNotNull() ? m_model.Author : Properties.Resources.DeviceLogix_Unknown;
            }
        }

        public string Revision
        {
            get
            {
                return m_model.Revision.IsNotNull() ? m_model.Revision : Properties.Resources.DeviceLogix_Unknown;
            }
        }

        public string Description
        {
            get
            {
                return m_model.Description.IsNotNull() ? m_model.Description : Properties.Resources.DeviceLogix_Unknown;
            }
        }

        public IEnumerable<Datum<LogicEnabledStatus>> LogicOptions
        {
            get { return m_model.LogicOptions; }
        }

        public string Status
        {
            get { return m_model.Status; }
        }

        public bool IsOnline
        {
            get { return m_model.IsOnline; }
        }

        public Datum<LogicEnabledStatus> SelectedLogicOption
        {
            get { return m_model.SelectedLogicOption; }
            set
            {
                // The value is not stored here: the model applies the option, and bindings see the
                // result only if the model raises SelectedLogicOption, which ModelChangedHandler
                // forwards.
                m_model.ApplySelectedLogicOption(value);
            }
        }

        public bool IsDlxEditorOpen
        {
            get { return m_model.IsDlxEditorOpen; }
        }

        public bool CanWriteLogicStatus
        {
            // Wraps the model's CanWriteLogicEnable under a different name.
            get { return m_model.CanWriteLogicEnable; }
        }

        public bool CanWriteHlpData
        {
            get { return m_model.CanWriteHlpData; }
        }

        public ICommand ChangeProperties { get; private set; }

        public async void SubmitChangedProperties(string author, string description, string revision)
        {
            // Online submissions start the download workflow and do not close the dialog here;
            // offline submissions close the dialog before writing the values into the model.
            if (IsOnline)
            {
                await DownloadToDevice(author, description, revision);
            }
            else
            {
                CloseChangeProperties();
                m_model.ApplyConfigProperties(author, description, revision);
            }
        }
        #endregion Properties

        #region Events        
        /// <summary>Receives notifications about download/upload operation status</summary>
        public event EventHandler<EventArgs> EditorOperationEvent
        {
            // Handlers attach to the model's event directly, so removing one needs the same
            // delegate that was added.
            add { m_model.EditorOperationEvent += value; }
            remove { m_model.EditorOperationEvent -= value; }
        }
        #endregion

        #region Methods
        public void EnableUpdates()
        {
            m_model.EnableUpdates();
        }

        public void DisableUpdates()
        {
            m_model.DisableUpdates();
        }
        #endregion Methods

        #region Commands
        bool CanChangeProperties(object obj)
        {
            // Properties can be changed only while HLP data is writable and the DeviceLogix editor
            // is closed.
            return CanWriteHlpData && !IsDlxEditorOpen;
        }

        async Task DownloadToDevice(string author, string description, string revision)
        {
            // Starting the download workflow
            var iDeviceLogixOper                     = m_repository.Get<IDeviceLogixOperation>();
            // The framework and the download workflow are set on the operation before
            // StartWorkflow is called.
            iDeviceLogixOper.SetPresentationFramework(m_framework);
            iDeviceLogixOper.CurrentOperation        = iDeviceLogixOper.DownloadWorkflow;
            // ConfigProperties takes revision before description, unlike the parameters of this
            // method.
            var props                                = new ConfigProperties(author, revision, description);
            // Hands the values to the workflow under the ConfigProperties key.
            iDeviceLogixOper.WorkflowManager.Configuration.WorkflowInfo.ValueSet.Add("ConfigProperties", props);
            var initializeWorkflowResult             = await iDeviceLogixOper.StartWorkflow().AsResult(true);

            // Only an error result from starting the workflow is reported, and it is shown as a
            // message box.
            if(initializeWorkflowResult.IsError())
            {
                BasicMessageHelper.ShowMessageBox(new ErrorMessage(initializeWorkflowResult));
            }
        }

        void ModelChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            // Raised again under the model's name, so only properties named the same in this class
            // get refreshed; CanWriteLogicStatus, for example, wraps CanWriteLogicEnable.
            RaisePropertyChanged(e.PropertyName);

            switch(e.PropertyName)
            {
                // Both values feed CanChangeProperties, so the command's enabled state is checked
                // again when either one changes.
                case "CanWriteHlpData":
                case "IsDlxEditorOpen":
                    ((RelayCommand)ChangeProperties).RaiseCanExecuteChanged();
                    break;
                default:
                    break;
            }
        }

        private void ChangeProperties_CanExecuteChanged(object sender, EventArgs e)
        {
            RaisePropertyChanged("ChangeProperties");
        }


        /// <summary>
        /// Opens change properties dialog
        /// </summary>
        void OpenChangeProperties(object obj)
        {
            // construct the dialog and show it
            var args                                     = new UdcFullBlockingEventArgs(m_frameworkModalEventScope);
            // The dialog view gets this view model, and the modal is tied to the same event scope
            // that CloseChangeProperties later uses to close it.
            var view                                     = new PageLayoutViews.DeviceLogixPropertiesView(this, m_frameworkModalEventScope);        
            args.BlockingContent                         = new UDCModalDialog(view, m_frameworkModalEventScope);
            args.Width                                   = 450;
            args.Mode                                    = (int)Framework.API.Contracts.BlockingMode.Fitted;
            // Publishing through the shared event aggregator is what shows the dialog; this class
            // keeps no reference to it.
            EventAggregatorSingleton.Instance.EventAggregator.Publish(args);
        }

        void CloseChangeProperties()
        {
            var args     = new UdcFullBlockingEventArgs(m_frameworkModalEventScope);
            // A new args object in the same scope, with CloseModal set, asks for the open modal to
            // be closed.
            args.CloseModal   = true;
            EventAggregatorSingleton.Instance.EventAggregator.Publish(args);
        }
        #endregion Commands
    }
}
