using System.ComponentModel;
using JALROTIX.CommonLibrary.Runtime.LocaleManager;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

namespace JALROTIX.PVcSettingsPackage.Languages.VM
{
    /// <summary>
    /// The regional preferences of one terminal language as the setup dialog's property grid edits
    /// them: each change is kept in a copy and announced, and GetLocalePreference hands the copy
    /// back to be stored.
    /// </summary>
    public class VMLocalePreference : INotifyPropertyChanged
    {
        private readonly LocalePreference m_Preference;

        public VMLocalePreference(LocalePreference preference)
        {
            m_Preference = new LocalePreference
            {
                LCID = preference.LCID,
                TimeFormat = preference.TimeFormat,
                TimeSeparator = preference.TimeSeparator,
                LongDateFormat = preference.LongDateFormat,
                ShortDateFormat = preference.ShortDateFormat,
                DateSeparator = preference.DateSeparator,
                NumDecimalSeparator = preference.NumDecimalSeparator,
                NumThousandSeparator = preference.NumThousandSeparator,
                NumNegativeOrder = preference.NumNegativeOrder,
                NumGrouping = preference.NumGrouping,
                NumSample = preference.NumSample
            };
        }

        public event PropertyChangedEventHandler PropertyChanged;

        [ReadOnly(true)]
        public EnumLanguage LCID
        {
            get { return m_Preference.LCID; }
        }

        public EnumTimeFormat TimeFormat
        {
            get { return m_Preference.TimeFormat; }
            set { m_Preference.TimeFormat = value; Changed("TimeFormat"); }
        }

        public EnumTimeSeparator TimeSeparator
        {
            get { return m_Preference.TimeSeparator; }
            set { m_Preference.TimeSeparator = value; Changed("TimeSeparator"); }
        }

        public EnumLongDateFormat LongDateFormat
        {
            get { return m_Preference.LongDateFormat; }
            set { m_Preference.LongDateFormat = value; Changed("LongDateFormat"); }
        }

        public EnumShortDateFormat ShortDateFormat
        {
            get { return m_Preference.ShortDateFormat; }
            set { m_Preference.ShortDateFormat = value; Changed("ShortDateFormat"); }
        }

        public EnumDateSeparator DateSeparator
        {
            get { return m_Preference.DateSeparator; }
            set { m_Preference.DateSeparator = value; Changed("DateSeparator"); }
        }

        public EnumDecimalSeparator NumDecimalSeparator
        {
            get { return m_Preference.NumDecimalSeparator; }
            set { m_Preference.NumDecimalSeparator = value; Changed("NumDecimalSeparator"); }
        }

        public EnumThousandsSeparator NumThousandSeparator
        {
            get { return m_Preference.NumThousandSeparator; }
            set { m_Preference.NumThousandSeparator = value; Changed("NumThousandSeparator"); }
        }

        public EnumNegOrder NumNegativeOrder
        {
            get { return m_Preference.NumNegativeOrder; }
            set { m_Preference.NumNegativeOrder = value; Changed("NumNegativeOrder"); }
        }

        public EnumThousandsGrouping NumGrouping
        {
            get { return m_Preference.NumGrouping; }
            set { m_Preference.NumGrouping = value; Changed("NumGrouping"); }
        }

        public LocalePreference GetLocalePreference()
        {
            return m_Preference;
        }

        private void Changed(string name)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
