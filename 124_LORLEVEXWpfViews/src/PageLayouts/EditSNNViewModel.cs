/*
 * View model over an ISafetyNetworkNumber model that exposes its number, format flags, status and
 * validation rules. Every model PropertyChanged is re-raised under the same name, so the bindings
 * follow model changes. Generate, copy and paste run as commands; submit, revert and the clipboard
 * check are public methods for the hosting code.
 */
using System.Collections.Generic;
using System.ComponentModel;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.Utilities.WPF;
using LORLEVEX.Model.StdDrive;

namespace LORLEVEX.WpfViews.PageLayouts
{
    public class EditSNNViewModel : LORLEVEX.Utilities.WPF.NotifyPropertyChanged
    {
        private ISafetyNetworkNumber m_model;

        public string SafetyNetworkNumber
        {
            get { return m_model.SafetyNetworkNumber; }
            // Raises no change itself; the update reaches bindings only if the model raises
            // SafetyNetworkNumber through ModelChangedHandler.
            set { m_model.SafetyNetworkNumber = value; }
        }

        public string StatusString
        {
            get { return m_model.StatusString; }
        }

        public bool IsTimeBasedFormat
        {
            get { return m_model.IsTimeBasedFormat; }
            set
            {
                m_model.IsTimeBasedFormat = value; 
                // Raised here as well as through the forwarded model event, so listeners may get
                // this name twice for one set.
                RaisePropertyChanged("IsTimeBasedFormat");
            }
        }

        public bool IsManualFormat
        {
            get { return m_model.IsManualFormat; }
            set
            {
                m_model.IsManualFormat = value;
                RaisePropertyChanged("IsManualFormat");
            }
        }

        public string ManualNumber
        {
            get { return m_model.ManualNumber; }
            set
            {
                m_model.ManualNumber = value;
                RaisePropertyChanged("ManualNumber");
            }
        }
        /// <summary>
        /// Unlike the copy and paste commands, this one has a public setter, so a host can replace
        /// the generate action.
        /// </summary>
        public System.Windows.Input.ICommand GenerateSNNCommand { get; set; }

        public System.Windows.Input.ICommand CopyCommand { get; private set; }
        public System.Windows.Input.ICommand PasteCommand { get; private set; }

        public bool IsSNNUnrecognized
        {
            get
            {
                return m_model.IsSNNUnrecognized;
            }
        }

        public IEnumerable<IValidationRule> Rules
        {
            get { return m_model.Rules; }
        }

        public EditSNNViewModel(ISafetyNetworkNumber model)
        {
            m_model = model;
            GenerateSNNCommand = new RelayCommand(GenerateSNN);
            CopyCommand = new RelayCommand(Copy);
            PasteCommand = new RelayCommand(Paste);
            // The subscription is never removed, so the model keeps a reference to this view model
            // while the model lives.
            m_model.PropertyChanged += ModelChangedHandler;
        }

        private void ModelChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            // Names are forwarded unchanged, so the model's property names must match this class's
            // property names for the bindings to update.
            RaisePropertyChanged(e.PropertyName);
        }

        public void SubmitData()
        {
            m_model.SubmitData();
        }

        private void GenerateSNN(object obj)
        {
            m_model.GenerateSafetyNetworkNumber();
        }

        public void Revert()
        {
            m_model.Revert();
        }

        private void Paste(object obj)
        {
            m_model.Paste();
        }

        private void Copy(object obj)
        {
            m_model.Copy();
        }

        public bool IsClipboardDataValid()
        {
            return m_model.IsClipboardDataValid();
        }

    }
}
