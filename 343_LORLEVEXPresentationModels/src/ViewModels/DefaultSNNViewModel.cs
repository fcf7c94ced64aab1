/*
 * Read-only view of a safety network number model. Dirtiness comes from comparing the current
 * number with the value captured at construction, not from a flag. Model changes are forwarded
 * only for the SafetyNetworkNumber property.
 */
using System.ComponentModel;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.ViewModels
{
    public class DefaultSNNViewModel : NotifyPropertyChanged, ISNNViewModel
    {
        private ISafetyNetworkNumber m_model;
        private string m_originalSafetyNetworkNumber;

        #region UI visible properties

        public DefaultSNNViewModel(ISafetyNetworkNumber model)
        {
            m_model                           = model;
            // The snapshot is taken once. Changing the number from "A" to "B" and back to "A"
            // makes IsDirty report false again.
            m_originalSafetyNetworkNumber     = m_model.SafetyNetworkNumber;

            m_model.PropertyChanged          += ModelChangedHandler;
        }

        public string SafetyNetworkNumber
        {
            get { return m_model.SafetyNetworkNumber; }
        }

        private void ModelChangedHandler(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                // Any other model property name is ignored and raises nothing.
                case "SafetyNetworkNumber":
                    RaisePropertyChanged(e.PropertyName);
                    break;
            }
        }
        #endregion

        public static IComponentViewModel BuildSNNViewModel(ModelRepository repository)
        {
            return repository.CreateNewComponentViewModel<ISafetyNetworkNumber>(model => new DefaultSNNViewModel(model));
        }

        public bool IsDirty()
        {
            return SafetyNetworkNumber != m_originalSafetyNetworkNumber;
        }
    }
}
