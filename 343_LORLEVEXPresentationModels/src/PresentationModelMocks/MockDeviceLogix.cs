/*
 * Implements IDeviceLogix entirely in memory. Author, description and revision start as fixed
 * strings and change only through ApplyConfigProperties. The online, editor-open and write
 * capability flags are hard-coded to true. The selected logic option is created lazily as Enabled,
 * and every change to it raises notifications for both SelectedLogicOption and the derived Status.
 * No device is contacted: launching the editor shows a message box, the update toggles do nothing,
 * and subscribing to EditorOperationEvent throws.
 */
using System;
using System.Collections.Generic;
using LORLEVEX.PresentationModels.Models;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.DeviceLogix;
using LORLEVEX.Utilities.WPF;
using System.Threading.Tasks;
using System.Windows;
using PM_Properties = LORLEVEX.PresentationModels.Properties;

namespace LORLEVEX.PresentationModels.PresentationModelMocks
{
    public class MockDeviceLogix : NotifyPropertyChanged, IDeviceLogix
    {
        #region private data
        private string m_author;
        private string m_description;
        private string m_revision;
        private Datum<LogicEnabledStatus> m_selectedLogicOption;
        #endregion

        #region constructor
        /// <summary>
        /// m_selectedLogicOption is left null here so the SelectedLogicOption getter can create its
        /// Enabled default on first read.
        /// </summary>
        public MockDeviceLogix()
        {
            m_author        = "Someone";
            m_description   = "A cool device logix program";
            m_revision      = "Revision 999";
        }
        #endregion

        #region IDateLogix methods
        public string Author
        {
            get
            {
                return m_author;
            }
        }

        public string Description
        {
            get
            {
                return m_description;
            }
        }


        public bool IsDlxEditorOpen
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Builds a new list on every read, so each call returns new Datum objects with new UTC
        /// timestamps, and two reads never share instances.
        /// </summary>
        public IEnumerable<Datum<LogicEnabledStatus>> LogicOptions
        {
            get 
            {
                return MakeLogicOptionsList();
            }
        }

        public string Revision
        {
            get
            {
                return m_revision;
            }
        }


        public Datum<LogicEnabledStatus> SelectedLogicOption
        {
            get
            {
                // The first read with nothing selected yields the Enabled entry, stamped with the
                // time of that read.
                if (m_selectedLogicOption == null)
                {
                    m_selectedLogicOption =
                        new Datum<LogicEnabledStatus>(
                            LogicEnabledStatus.LogicEnabled_Status,
                            PM_Properties.Resources.DeviceLogix_Enabled,
                            DateTime.UtcNow);
                }

                return m_selectedLogicOption;
            }
            set
            {
                m_selectedLogicOption = value;
                // Status is derived from the selected option, so it is notified too; without this
                // second call, a bound status text would keep showing the old option.
                RaisePropertyChanged("SelectedLogicOption");
                RaisePropertyChanged("Status");
            }
        }

        public string Status
        {
            get
            {
                // IsOnline is hard-coded to true, so this branch is not taken and Status always
                // shows the selected option's text.
                if (IsOnline == false)
                {
                    return "Offline";
                }
                else
                {
                    return SelectedLogicOption.String;
                }
            }
        }
        #endregion

        #region other IDeviceLogix methods

        public bool IsOnline
        {
            get
            {
                return true;
            }
        }

        public bool CanWriteLogicEnable
        {
            get
            {
                return true;
            }
        }

        public bool CanWriteHlpData
        {
            get { return true; }
        }

        /// <summary>
        /// All three fields are assigned before any notification, so a listener reacting to Author
        /// already sees the new Description and Revision.
        /// </summary>
        public void ApplyConfigProperties(string author, string description, string revision)
        {
            m_author        = author;
            m_description   = description;
            m_revision      = revision;
            RaisePropertyChanged("Author");
            RaisePropertyChanged("Description");
            RaisePropertyChanged("Revision");

        }

        public Task ApplySelectedLogicOption(Datum<LogicEnabledStatus> value)
        {
            // The property setter, including its two notifications, runs synchronously before the
            // task is created.
            SelectedLogicOption = value;
            // The returned task is started here, so awaiting it completes.
            return Task.Factory.StartNew(() => { return; });
        }

        public void LaunchDlxEditor(Object obj)
        {
            MessageBox.Show("This is the DeviceLogix editor!");
        }


        public event EventHandler<EventArgs> EditorOperationEvent
        {
            // Any attempt to subscribe throws NotSupportedException, while unsubscribing is
            // silently ignored.
            add { throw new NotSupportedException(); }
            remove { return; }
        }
        #endregion

        #region helper methods

        private List<Datum<LogicEnabledStatus>> MakeLogicOptionsList()
        {
            return new List<Datum<LogicEnabledStatus>>
            {
                new Datum<LogicEnabledStatus>(LogicEnabledStatus.LogicEnabled_Status, PM_Properties.Resources.DeviceLogix_Enabled, DateTime.UtcNow),
                new Datum<LogicEnabledStatus>(LogicEnabledStatus.LogicDisabled_Status, PM_Properties.Resources.DeviceLogix_Disabled, DateTime.UtcNow),
            };
        }

        /// <summary>
        /// Does nothing, and neither does DisableUpdates.
        /// </summary>
        public void EnableUpdates()
        {
        }

        public void DisableUpdates()
        {
        }

        #endregion
    }
}
