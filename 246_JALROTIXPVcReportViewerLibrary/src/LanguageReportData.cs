/*
 * Two serializable text holders for a report's language section. LanguageReportHeader keeps three
 * language names: application, startup and DT. LanguageReportData holds one language's time, date
 * and number formatting strings. Neither class parses or checks its values, and every field starts
 * as an empty string.
 */
using System;

namespace JALROTIX.PVcReportViewerLibrary
{
    #region "LanguageReportHeader Class"
    [Serializable]
    public class LanguageReportHeader
    {
        private string m_AppLanguage = string.Empty;
        private string m_StartupLanguage = string.Empty;
        private string m_DTLanguage = string.Empty;
        /// <summary>
        /// AppLanguage, StartupLanguage and DTLanguage are independent. Nothing here keeps them in
        /// step or checks that they name a known language.
        /// </summary>
        public string AppLanguage
        {
            get { return m_AppLanguage; }
            set { m_AppLanguage = value; }
        }
        public string StartupLanguage
        {
            get { return m_StartupLanguage; }
            set { m_StartupLanguage = value; }
        }
        public string DTLanguage
        {
            get { return m_DTLanguage; }
            set { m_DTLanguage = value; }
        }
    }
    #endregion

    #region "LanguageReportData Class"
    /// <summary>
    /// Holds one language's regional formats. Every value, including separators, is stored as text,
    /// so the report shows it exactly as given.
    /// </summary>
    [Serializable]
    public class LanguageReportData
    {
        private string m_Language = string.Empty;
        private string m_TimeFormat = string.Empty;
        private string m_TimeSeparator = string.Empty;
        private string m_LongDateFormat = string.Empty;
        private string m_ShortDateFormat = string.Empty;
        private string m_DateSeparator = string.Empty;
        /// <summary>
        /// The number settings are strings as well. NumGrouping and NumNegativeOrder are not
        /// parsed, so whatever digits or patterns they hold are passed through verbatim.
        /// </summary>
        private string m_NumDecimalSeparator = string.Empty;
        private string m_NumThousandSeparator = string.Empty;
        private string m_NumNegativeOrder = string.Empty;
        private string m_NumGrouping = string.Empty;
        /// <summary>
        /// NumSample is its own field and is not computed from the separators and grouping above.
        /// It shows whatever the caller stored and does not change when those settings change.
        /// </summary>
        private string m_NumSample = string.Empty;

        public string Language
        {
            get { return m_Language; }
            set { m_Language = value; }
        }
        public string TimeFormat
        {
            get { return m_TimeFormat; }
            set { m_TimeFormat = value; }
        }
        public string TimeSeparator
        {
            get { return m_TimeSeparator; }
            set { m_TimeSeparator = value; }
        }
        public string LongDateFormat
        {
            get { return m_LongDateFormat; }
            set { m_LongDateFormat = value; }
        }
        public string ShortDateFormat
        {
            get { return m_ShortDateFormat; }
            set { m_ShortDateFormat = value; }
        }
        public string DateSeparator
        {
            get { return m_DateSeparator; }
            set { m_DateSeparator = value; }
        }
        public string NumDecimalSeparator
        {
            get { return m_NumDecimalSeparator; }
            set { m_NumDecimalSeparator = value; }
        }
        public string NumThousandSeparator
        {
            get { return m_NumThousandSeparator; }
            set { m_NumThousandSeparator = value; }
        }
        public string NumNegativeOrder
        {
            get { return m_NumNegativeOrder; }
            set { m_NumNegativeOrder = value; }
        }
        public string NumGrouping
        {
            get { return m_NumGrouping; }
            set { m_NumGrouping = value; }
        }
        public string NumSample
        {
            get { return m_NumSample; }
            set { m_NumSample = value; }
        }
    }
    #endregion
}
