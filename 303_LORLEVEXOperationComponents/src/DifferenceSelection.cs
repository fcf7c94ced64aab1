/*
 * Base for one difference that the user resolves by choosing either the device's value or the
 * project's value. The constructor first disables the sides that are not available, then applies a
 * default selection, limited to sides still enabled. DeviceSelected and ProjectSelected are kept
 * mutually exclusive: setting either to true clears the other, while both may be false. Subclasses
 * apply the chosen side in ApplySelection and can override the display, power-cycle and address
 * flags.
 */
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.WPF;
using System;
using LORLEVEX.OperationComponents.Properties;

namespace LORLEVEX.OperationComponents
{
    public abstract class DifferenceSelection : CompareResult, IDifferenceSelection
    {
        private bool m_deviceSelected;
        private bool m_projectSelected;

        public abstract void ApplySelection(TaskToken token);

        /// <summary>
        /// The order matters because SetDefaultSelections reads the enabled flags that
        /// DisableInvalidSelections sets. Example: available Device with selected Project disables
        /// the project side, so nothing ends up selected.
        /// </summary>
        public DifferenceSelection(DeviceSources availableSources, DeviceSources selectedSource = DeviceSources.NotSelected)
        {
            DisableInvalidSelections(availableSources);
            SetDefaultSelections(selectedSource);
        }

        private bool m_deviceEnabled = true;
        private bool m_projectEnabled = true;

        /// <summary>
        /// Goes through the property setters, so each disabled side raises a change notification;
        /// ProjectAndDevice and unknown values leave both sides enabled.
        /// </summary>
        private void DisableInvalidSelections(DeviceSources availableSources)
        {
            switch (availableSources)
            {
                case DeviceSources.Project:
                    {
                        DeviceEnabled = false;
                        break;
                    }
                case DeviceSources.Device:
                    {
                        ProjectEnabled = false;
                        break;
                    }
                case DeviceSources.NotSelected:
                    {
                        DeviceEnabled = false;
                        ProjectEnabled = false;
                        break;
                    }
                case DeviceSources.ProjectAndDevice:
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Writes the fields directly, so no notifications are raised and the setters' mutual
        /// clearing is skipped; asking for both sides at once throws.
        /// </summary>
        private void SetDefaultSelections(DeviceSources selectedSource)
        {
            switch (selectedSource)
            {
                case DeviceSources.Project:
                    {
                        m_projectSelected = m_projectEnabled;
                        break;
                    }
                case DeviceSources.Device:
                    {
                        m_deviceSelected = m_deviceEnabled;
                        break;
                    }
                case DeviceSources.ProjectAndDevice:
                    {
                        throw new ArgumentException("Cannot have both project and device selected");
                    }
                case DeviceSources.NotSelected:
                default:
                    {
                        break;
                    }
            }
        }

        public virtual bool DeviceEnabled 
        {
            get { return m_deviceEnabled; }
            set
            {
                m_deviceEnabled = value;
                RaisePropertyChanged(nameof(DeviceEnabled));
            }
        }

        public virtual bool DeviceSelected
        {
            get { return m_deviceSelected; }
            set
            {
                // Only true clears the other side, and clearing assigns false, so the two setters
                // never call each other back in a loop.
                if (value)
                {
                    ProjectSelected = false;
                }
                m_deviceSelected = value;
                RaisePropertyChanged(nameof(DeviceSelected));
            }
        }

        public virtual bool ProjectEnabled
        {
            get { return m_projectEnabled; }
            set
            {
                m_projectEnabled = value;
                RaisePropertyChanged(nameof(ProjectEnabled));
            }
        }

        public virtual bool ProjectSelected
        {
            get { return m_projectSelected; }
            set 
            {
                if (value)
                {
                    DeviceSelected = false;
                }
                m_projectSelected = value;
                RaisePropertyChanged(nameof(ProjectSelected));
            }
        }

        public string CompareTargetHeaderText { get; private set; }
        /// <summary>
        /// Returns null when the GUI does not show equality, otherwise the localized equal or
        /// not-equal text.
        /// </summary>
        public static string GetDifferenceText(bool isEqual, bool guiDisplaysAsEqual)
        {
            if (!guiDisplaysAsEqual)
            {
                return null;
            }

            if (isEqual)
            {
                return Resources.Diff_Equal;
            }
            else
            {
                return Resources.Diff_NotEqual;
            }
        }

        public void SetCompareTargetHeaderText(string compareOptionsText)
        {
            CompareTargetHeaderText = compareOptionsText;
        }

        public virtual bool GuiDisplayShowsEqual { get; }
        public virtual bool DifferenceRequiresPowerCycle { get; }
        public virtual bool? ConfigIpAddressEmpty { get; set; }

    }
}
