/*
 * Holds what a combo-box cell of a parameter binds to: the parameter data, the owning parameter
 * cell and the values to choose from, with change notification on the cell and the value list.
 */
using LORLEVEX.Model.StdDrive.Parameters;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.ParameterComponents.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.ParameterComponents.ViewModel
{
    public class ParameterCellComboField : NotifyPropertyChanged
    {
        #region Constructor

        public ParameterCellComboField(IParameterData parameterData, ParameterCell parent)
        {
            this.ParameterData = parameterData;
            // Assigning the field directly keeps construction free of change notifications.
            this.m_parameterCellParent = parent;
        }

        #endregion

        #region Properties

        #region ParameterCellParent
        private ParameterCell m_parameterCellParent;

        public ParameterCell ParameterCellParent
        {
            get
            {
                return this.m_parameterCellParent;
            }

            set
            {
                this.m_parameterCellParent = value;
                RaisePropertyChanged("ParameterCellParent");
            }
        }
        #endregion // ParameterCellParent

        /// <summary>
        /// Plain auto-property without notification, unlike the other two properties.
        /// </summary>
        public IParameterData ParameterData { get; set; }

        #region ComboValues
        private object[] m_comboValues;

        public object[] ComboValues
        {
            get
            {
                return this.m_comboValues;
            }

            set
            {
                // Only replacing the whole array notifies; writing into one of its elements does
                // not reach the binding.
                this.m_comboValues = value;
                RaisePropertyChanged("ComboValues");
            }
        }
        #endregion // ComboValues
        #endregion // Properties
    }
}
