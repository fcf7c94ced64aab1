/*
 * Holds what a text cell of a parameter binds to: the parameter data, the owning cell and whether
 * the cell is being edited. The setters for the cell and the edit flag notify on every assignment.
 */
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.ParameterComponents.ViewModel
{
    public class ParameterCellTextField : NotifyPropertyChanged
    {
        #region Constructor

        public ParameterCellTextField(IParameterData parameterData, ParameterCell parent)
        {
            this.ParameterData = parameterData;
            // The parent goes into the field, so no notification fires during construction.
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

        public IParameterData ParameterData { get; set; }

        #region IsEditing
        /// <summary>
        /// Starts false, so a new text field is not in edit mode until something sets IsEditing.
        /// </summary>
        private bool m_isEditing;

        public bool IsEditing
        {
            get
            {
                return this.m_isEditing;
            }

            set
            {
                this.m_isEditing = value;
                RaisePropertyChanged("IsEditing");
            }
        }
        #endregion // IsEditing

        #endregion
    }
}
