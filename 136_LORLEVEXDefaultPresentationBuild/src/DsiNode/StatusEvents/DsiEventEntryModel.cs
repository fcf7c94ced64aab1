using System;
using LORLEVEX.DrivePresentationModels.PresentationModels;
using LORLEVEX.Model.DSI.Faults;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.DefaultPresentationBuilders.DsiNode.StatusEvents
{
    /// <summary>
    /// Data model for an EventEntry.
    /// </summary>
    public class DsiEventEntryModel : NotifyPropertyChanged, IEventEntryModel
    {
        private IDsiFault m_fault;

        /// <summary>
        /// The constructor for the EventEntryModel object.
        /// </summary>
        /// <param name="fault">The fault getting hooked up to this model.</param>
        /// <param name="statusEventType">The string identifying which StatusEventModel this EventEntry belongs to.</param>
        /// <param name="helpFilePath">The filepath to the help file to display for this event.</param>
        public DsiEventEntryModel(IDsiFault fault, string statusEventType, string helpFilePath)
        {
            m_fault = fault;
            this.StatusEventType = statusEventType;
            this.HelpFilePath = helpFilePath;
        }

        /// <summary>
        /// The fault code.
        /// </summary>
        public int Code
        {
            get
            {
                return (int)m_fault.Data.Value.Code;
            }
        }

        /// <summary>
        /// The fault's description.
        /// </summary>
        public string Description
        {
            get
            {
                return m_fault.Data.Value.FaultText;
            }
        }

        /// <summary>
        /// The path to the event help file.
        /// </summary>
        public string HelpFilePath { get; private set; }

        /// <summary>
        /// The help topic ID.
        /// The help topic ID is formed by combining the code with the base event help topic ID.
        /// </summary>
        public int? HelpTopicID
        {
            get
            {
                // Help topic IDs are this base plus the fault code. For example, code 5 gives
                // 0x00010005 (65541).
                int base_eventHelpFileModel_HelpTopicID = 0x00010000; // The bit: 0x00010000 (65536), which is the only bit set in E000 LS help file, is an offset for bits possibly set in the fault help topic ID (sum of first parameter and the fault code).
                int result = base_eventHelpFileModel_HelpTopicID + Code;

                return result;
            }
        }

        /// <summary>
        /// Determines whether the event is tripped or not.
        /// </summary>
        public bool IsTripped { get; }

        /// <summary>
        /// The event number.
        /// </summary>
        public int Number
        {
            get
            {
                return m_fault.FaultNumber;
            }
        }

        /// <summary>
        /// The event's status type.
        /// </summary>
        public string StatusEventType { get; private set; }

        /// <summary>
        /// Empty string, not used in this case.
        /// </summary>
        public string Time
        {
            get
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Empty string, not used in this case.
        /// </summary>
        public string TimeColumnHeaderText
        {
            get
            {
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Nothing, not used in this case.
        /// </summary>
        /// <param name="timeZone">The time zone.</param>
        public void SetTimeToDriveTimeZone(TimeZoneInfo timeZone)
        {
        }

        /// <summary>
        /// Function called to update the EventEntry's information.
        /// </summary>
        /// <param name="entryValue">The fault to displayed by this Event Entry Model.</param>
        public void UpdateInfo(IDsiFault entryValue)
        {
            // Only the fault is replaced. StatusEventType and the help path stay from the
            // constructor, and HelpFilePath is still raised.
            m_fault = entryValue;

            RaisePropertyChanged("Code");
            RaisePropertyChanged("Description");
            RaisePropertyChanged("HelpFilePath");
            // HelpTopicID is derived from Code, so it must be raised together with Code.
            RaisePropertyChanged("HelpTopicID");
            RaisePropertyChanged("Number");
        }
    }
}
