/*
 * Presents a list of port differences in which each entry can be taken from the device side, the
 * project side, or neither. The view model derives two tri-state header checkboxes and the
 * Continue state from those entries. Every change to an entry, reported through its
 * PropertyChanged event, recomputes ContinueEnabled and re-raises both header properties.
 * Assigning the operation rebuilds the header texts and applies rules specific to that operation.
 * Continue runs the supplied validation and finishes the input only on success; Cancel always ends
 * it as cancelled.
 */
namespace LORLEVEX.OperationComponents
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Windows.Input;
    using Properties;
    using LORLEVEX.Utilities;
    using LORLEVEX.Utilities.WPF;

    public class MergeDifferencesViewModel : ProcessDialogUserInput, IWorkflowSpecificUserInput
    {
        bool m_continueEnabled;
        OperationAttributes m_operation;
        string m_resolve;
        /// <summary>
        /// Runs when Continue is pressed; its Result decides whether the input finishes or an error
        /// message box is shown.
        /// </summary>
        Func<Result> m_validation;
        bool m_isProjectAvailable;

        public OperationAttributes OperationName
        {
            get
            {
                return m_operation;
            }

            // Display elements come first because, for direct-to-device operations, building the
            // header selects every device entry; the header and Continue state are then recomputed
            // from those selections.
            set
            {
                m_operation = value;
                SetupDisplayElements();
                DetermineHeaderCheckboxes();
            }
        }

        public ICommand CancelCommand { get; private set; }

        public ICommand ContinueCommand { get; private set; }

        public bool ContinueEnabled
        {
            get
            {
                return m_continueEnabled;
            }

            set
            {
                m_continueEnabled = value;
                RaisePropertyChanged(nameof(ContinueEnabled));
            }
        }

        public string MergeHeader { get; private set; }

        public IList<IPortDifference> PortDifferences { get; private set; }

        public bool ProjectAvailable
        {
            get
            {
                return m_isProjectAvailable;
            }
            set
            {
                m_isProjectAvailable = value;
                RaisePropertyChanged(nameof(ProjectAvailable));
            }
        }

        public string OperationDescription { get; set; }
        /// <summary>
        /// Starts as true and is cleared only when the operation is Connect.
        /// </summary>
        public bool FooterShown { get; private set; } = true;

        /// <summary>
        /// A null value means the device column is mixed. Assigning true selects every enabled,
        /// unequal device entry, and false or null clears the column.
        /// </summary>
        public bool? AllPhysicalChecked
        {
            get
            {
                return IsAllPhysicalChecked();
            }
            set
            {
                AllPhysicalSelectionMade(value == true);
                RaisePropertyChanged(nameof(AllPhysicalChecked));
            }
        }

        public bool? AllProjectChecked
        {
            get
            {
                return IsAllProjectChecked();
            }
            set
            {
                AllProjectSelectionMade(value == true);
                RaisePropertyChanged(nameof(AllProjectChecked));
            }
        }

        void AllProjectSelectionMade(bool selected)
        {
            SelectAllProject(selected);
            DetermineHeaderCheckboxes();
        }

        void DetermineHeaderCheckboxes()
        {
            ContinueEnabled = IsContinueValid();

            RaisePropertyChanged(nameof(AllProjectChecked));
            RaisePropertyChanged(nameof(AllPhysicalChecked));
        }

        /// <summary>
        /// Yields the shared ProjectSelected value of all entries that are not equal, or null
        /// otherwise. For example, unequal entries with true and true give true, true and false
        /// give null, and a list whose entries are all equal gives null. Equal entries never affect
        /// the result.
        /// </summary>
        bool? IsAllProjectChecked()
        {
            bool? returnValue = null;
            var isDifferent = false;
            foreach (var difference in DifferenceSelections)
            {
                if (!returnValue.HasValue && !difference.IsEqual)
                {
                    returnValue = difference.ProjectSelected;
                }

                if (returnValue != difference.ProjectSelected && !difference.IsEqual)
                {
                    isDifferent = true;
                    if (difference.ProjectEnabled)
                    {
                        returnValue = null;
                        break;
                    }
                }
            }

            if (isDifferent)
            {
                return null;
            }

            return returnValue;
        }

        /// <summary>
        /// A null value changes nothing. True selects only entries that are enabled and unequal,
        /// while false clears every entry, including disabled ones.
        /// </summary>
        void SelectAllProject(bool? value)
        {
            if (value != null)
            {
                foreach (var difference in DifferenceSelections)
                {
                    difference.ProjectSelected = value.Value && difference.ProjectEnabled && !difference.IsEqual;
                }
            }
        }

        void AllPhysicalSelectionMade(bool selected)
        {
            SelectAllPhysical(selected);
            DetermineHeaderCheckboxes();
        }

        /// <summary>
        /// Mirrors IsAllProjectChecked, using DeviceSelected in place of ProjectSelected.
        /// </summary>
        bool? IsAllPhysicalChecked()
        {
            bool? returnValue = null;
            var isDifferent = false;
            foreach (var difference in DifferenceSelections)
            {
                if (!returnValue.HasValue && !difference.IsEqual)
                {
                    returnValue = difference.DeviceSelected;
                }

                if (returnValue != difference.DeviceSelected && !difference.IsEqual)
                {
                    isDifferent = true;
                    if (difference.DeviceEnabled)
                    {
                        returnValue = null;
                        break;
                    }
                }
            }

            if (isDifferent)
            {
                return null;
            }

            return returnValue;
        }

        /// <summary>
        /// Mirrors SelectAllProject: true selects only enabled, unequal device entries, while false
        /// clears them all.
        /// </summary>
        void SelectAllPhysical(bool? value)
        {
            if (value != null)
            {
                foreach (var difference in DifferenceSelections)
                {
                    difference.DeviceSelected = value.Value && difference.DeviceEnabled && !difference.IsEqual;
                }
            }
        }

        /// <summary>
        /// Flattens the entries of every port in list order. The foreach casts each port to
        /// PortDifference, so any other IPortDifference implementation throws InvalidCastException
        /// when this is enumerated.
        /// </summary>
        public IEnumerable<IDifferenceSelection> DifferenceSelections
        {
            get
            {
                foreach (PortDifference portDifference in PortDifferences)
                {
                    foreach (var difference in portDifference.DifferenceSelections)
                    {
                        yield return difference;
                    }
                }
            }
        }

        /// <summary>
        /// Only re-raises the header properties; ContinueEnabled is not recomputed here.
        /// </summary>
        public void UpdateHeaderCheckboxes()
        {
            RaisePropertyChanged(nameof(AllPhysicalChecked));
            RaisePropertyChanged(nameof(AllProjectChecked));
        }

        /// <summary>
        /// The list is copied into a new ObservableCollection. Handlers are attached only to the
        /// entries that exist at this point, and the first header state is computed before any
        /// operation is assigned.
        /// </summary>
        public MergeDifferencesViewModel(IList<IPortDifference> portDifferences, Func<Result> validation)
        {
            PortDifferences = new ObservableCollection<IPortDifference>(portDifferences);
            ContinueCommand = new RelayCommand(Continue);
            CancelCommand = new RelayCommand(Cancel);
            m_validation = validation;

            SetupSelectionChanges();
            DetermineHeaderCheckboxes();
        }

        /// <summary>
        /// For Connect, the resolve text is loaded and the footer is hidden. The project column is
        /// available only when the operation lacks the DirectToDeviceOperation flag, and that flag
        /// also chooses the description and the header builder.
        /// </summary>
        void SetupDisplayElements()
        {
            if (OperationName == OperationAttributes.Connect)
            {
                m_resolve = Properties.Resources.Resolve;
                FooterShown = false;
            }

            OperationDescription = OperationName.HasAnyFlag(OperationAttributes.DirectToDeviceOperation) ?
                OperationName.ToLocalString() : Properties.Resources.Merge_UsePhysical;
            ProjectAvailable = !OperationName.HasAnyFlag(OperationAttributes.DirectToDeviceOperation);
            MergeHeader = OperationName.HasAnyFlag(OperationAttributes.DirectToDeviceOperation) ?
                GetDeviceDefinitionHeader() : GetDirectToDeviceHeader();
        }

        /// <summary>
        /// Has the side effect of setting AllPhysicalChecked to true, which selects every enabled,
        /// unequal device entry before the header text is returned. Upload gets the upload target
        /// text; every other operation gets the import target text.
        /// </summary>
        string GetDeviceDefinitionHeader()
        {
            AllPhysicalChecked = true;
            return string.Format(
                System.Globalization.CultureInfo.CurrentCulture,
                Properties.Resources.Target_Header,
                OperationName == OperationAttributes.Upload ? Properties.Resources.Target_Upload :
                    Properties.Resources.Target_Import,
                OperationName.ToLocalString().ToLower(System.Globalization.CultureInfo.CurrentCulture));
        }

        /// <summary>
        /// m_resolve is set only for Connect; for any other operation it stays null, which
        /// string.Format writes as empty text.
        /// </summary>
        string GetDirectToDeviceHeader()
        {
            return string.Format(
                System.Globalization.CultureInfo.CurrentCulture,
                Properties.Resources.Merge_Header,
                m_resolve,
                OperationName.ToLocalString().ToLower(System.Globalization.CultureInfo.CurrentCulture));
        }

        void SetupSelectionChanges()
        {
            foreach (var difference in DifferenceSelections)
            {
                difference.PropertyChanged += DifferenceSelection_PropertyChanged;
            }
        }

        void DifferenceSelection_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            DetermineHeaderCheckboxes();
        }

        bool ConnectContinueRules()
        {
            // Disable Continue if any of the Differences have atleast one check box unchecked
            // (neither Device nor Project was selected) and the difference is not IsEqual.

            foreach (var difference in DifferenceSelections)
            {
                if (!difference.ProjectSelected && !difference.DeviceSelected && !difference.IsEqual)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The dialog stays open on a failed validation, so the user can change selections and try
        /// again.
        /// </summary>
        void Continue(object obj)
        {
            var result = m_validation();
            if (result.IsSuccess())
            {
                ProcessUserInput(UserInput.Finish);
            }
            else
            {
                BasicMessageHelper.ShowMessageBox(
                    new ErrorMessage(result, MessageInputButtonData.GetOk()));
            }
        }

        /// <summary>
        /// Connect requires every unequal entry to have a side chosen; all other operations use the
        /// looser generic rule.
        /// </summary>
        bool IsContinueValid()
        {
            return OperationName == OperationAttributes.Connect ? ConnectContinueRules() :
                GenericContinueRules();
        }

        /// <summary>
        /// Enabled as soon as any entry, equal or not, has either side selected; with no entries at
        /// all it returns false.
        /// </summary>
        bool GenericContinueRules()
        {
            foreach (var difference in DifferenceSelections)
            {
                if (difference.ProjectSelected || difference.DeviceSelected)
                {
                    return true;
                }
            }

            return false;
        }

        void Cancel(object obj)
        {
            ProcessUserInput(UserInput.Cancel);
        }

        public string HelpTopic
        {
            get
            {
                const string BaseName = "Operations_MergeDialog_";
                switch (OperationName)
                {
                    case OperationAttributes.Connect:
                    {
                        return BaseName + "Connect";
                    }

                    case OperationAttributes.Upload:
                    {
                        return BaseName + "DD_Upload";
                    }

                    case OperationAttributes.Synchronize:
                    {
                        return BaseName + "Synchronize";
                    }

                    case OperationAttributes.Import:
                    {
                        return BaseName + "DD_Import";
                    }

                    // Any operation without its own topic falls back to the Connect help page.
                    default:
                    {
                        return BaseName + "Connect";
                    }
                }
            }
        }
    }
}
