/*
 * Holds the data that a bit-enumeration cell of a parameter binds to: the parameter data, the
 * owning cell, a bit count, names keyed by byte, and a mask. It performs no logic of its own.
 * Callers fill the properties after construction, and each property except ParameterData raises a
 * change notification when set.
 */
using System.Collections.Generic;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.ParameterComponents.ViewModel
{
    public class ParameterCellBitEnumField : NotifyPropertyChanged
    {
        #region Constructor

        public ParameterCellBitEnumField(IParameterData parameterData, ParameterCell parent)
        {
            this.ParameterData = parameterData;
            // The parent is written to the field, not the property, so construction raises no
            // change notification.
            this.m_parameterCellParent = parent;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Auto-property: reassigning it does not notify bound views.
        /// </summary>
        public IParameterData ParameterData { get; set; }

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
        #region BitCount
        private BitCount m_bitCount;

        public BitCount BitCount
        {
            get
            {
                return this.m_bitCount;
            }

            set
            {
                // Setters here notify on every assignment, even when the value is unchanged.
                this.m_bitCount = value;
                RaisePropertyChanged("BitCount");
            }
        }
        #endregion // BitCount
        #region BitNames
        private IReadOnlyDictionary<byte, string> m_bitNames;

        public IReadOnlyDictionary<byte, string> BitNames
        {
            get
            {
                return this.m_bitNames;
            }

            set
            {
                // Replacing the dictionary notifies; the read-only interface offers no way to
                // change entries through this property.
                this.m_bitNames = value;
                RaisePropertyChanged("BitNames");
            }
        }
        #endregion // BitNames
        #region Mask
        private ulong m_mask;

        public ulong Mask
        {
            get
            {
                return this.m_mask;
            }

            set
            {
                this.m_mask = value;
                RaisePropertyChanged("Mask");
            }
        }
        #endregion // Mask

        #endregion
    }
}
