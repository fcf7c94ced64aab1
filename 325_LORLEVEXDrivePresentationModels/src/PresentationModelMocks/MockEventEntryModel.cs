/*
 * Holds one fake status event entry. Its values are set from outside through the Set methods and
 * read back through getter-only interface properties, and IsTripped is derived from Number.
 */
using System;
using LORLEVEX.DrivePresentationModels.PresentationModels;

namespace LORLEVEX.DrivePresentationModels.PresentationModelMocks
{
    public class MockEventEntryModel : IEventEntryModel
    {
        #region Properties

        public int Code { get; private set; }

        public string Description { get; private set; }

        /// <summary>
        /// The help link values have public setters, so unlike the other fields they can be
        /// assigned directly.
        /// </summary>
        public string HelpFilePath { get; set; }

        public int? HelpTopicID { get; set; }

        public int Number { get; private set; }

        public string StatusEventType { get; private set; }

        public string Time { get; private set; }

        public string TimeColumnHeaderText { get; private set; }

        public bool IsTripped
        {
            get
            {
                // Only numbers 0 and 5 count as tripped; for example, SetNumber(5) makes this true
                // and SetNumber(3) makes it false.
                if (Number == 0 ||
                     Number == 5)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        #endregion Properties

        #region Integration Methods

        public void SetCode(int value)
        {
            Code = value;
        }

        public void SetDescription(string value)
        {
            Description = value;
        }

        public void SetNumber(int value)
        {
            Number = value;
        }

        public void SetStatusEventType(string value)
        {
            StatusEventType = value;
        }

        public void SetTime(string value)
        {
            Time = value;
        }

        public void SetTimeColumnHeaderText(string text)
        {
            TimeColumnHeaderText = text;
        }

        #endregion Integration Methods

        #region IUsesTimeZone

        /// <summary>
        /// Does nothing, so Time keeps whatever string SetTime stored, whatever zone is passed.
        /// </summary>
        public void SetTimeToDriveTimeZone(TimeZoneInfo timeZone) { }

        #endregion IUsesTimeZone
    }
}
