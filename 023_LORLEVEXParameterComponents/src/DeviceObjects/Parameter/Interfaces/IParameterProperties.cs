/*
 * Sets out the view-facing, editable form of a parameter: text forms of the value and internal
 * value that a view can set, attribute lists, limits and units, and the ControlType used to choose
 * a control. It also groups validation calls returning Result, editing flags for each value,
 * EnableUpdates and DisableUpdates, and WriteToParameterList, with change notification through
 * INotifyPropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using LORLEVEX.ParameterComponents.ViewModel;
using LORLEVEX.Utilities;
using LORLEVEX.ParameterComponents.View;

namespace LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces
{
    public interface IParameterProperties : INotifyPropertyChanged
    {
        #region Attributes 
        /// <summary>
        /// Each entry pairs an attribute string with a bool flag.
        /// </summary>
        List<Tuple<string, bool>> Attributes { get; }
        List<Tuple<string, bool>> ExtendedAttributes { get; }
        bool HasExtendedAttributes { get; }
        string DataType { get; }
        string AccessLevel { get; }
        int SignificantFigures { get; }
        int DecimalPlacesMax { get; }
        #endregion Attributes

        #region Value
        /// <summary>
        /// Edited values are exchanged as text here, while IParameterData exposes them as
        /// ParameterCell.
        /// </summary>
        string ValueText { get; set; }

        bool ValueControlEnabled { get; }

        string Units { get; }

        string Default { get; }

        string Min { get; }

        string Max { get; }
        #endregion Value

        #region InternalValue
        string InternalValueText { get; set; }
        bool InternalValueControlEnabled { get; }
        #endregion InternalValue

        #region Info
        ParameterCellType ControlType { get; }
        string Name { get; }
        /// <summary>
        /// Link is an int here, while IParameterData exposes Link as a ParameterCell.
        /// </summary>
        int Link { get; set; }
        bool LinkValuesEnabled { get; }
        string ReadOnlyDescription { get; }
        ResultLink ReadOnlyDescriptionHelpResultlink { get; }
        bool CanWrite { get; }
        #endregion Info

        #region
        /// <summary>
        /// The region heading has no name.
        /// </summary>
        string[] ComboItems { get; }
        object LinkControlContent { get; }
        ObservableCollection<BitItem> BitList { get; }
        #endregion

        void WriteToParameterList();

        #region Validation
        Result ValidateInternalValue();
        Result ValidateValue();

        bool InternalValueIsEditing { get; set; }
        bool ValueIsEditing { get; set; }
        #endregion Validation

        /// <summary>
        /// The DataSize enum holds both signed and unsigned integer sizes.
        /// </summary>
        DataSize DataTypeSize { get; }
        
        void SetToDefaults();

        void EnableUpdates();

        void DisableUpdates();

        bool CanParameterTypeBeSigned { get; }

        /// <summary>
        /// DIBContent provides the associated content (e.g. DIB Documents) if the ControlType is DIB
        /// </summary>
        IParameterDIB DibContent { get; }
    }
}
