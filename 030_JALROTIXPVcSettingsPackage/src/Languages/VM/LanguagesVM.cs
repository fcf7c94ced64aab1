/*
 * View model for a language settings page. It keeps the terminal's language preferences, the
 * startup language and two compared text languages (Text1 and Text2), plus a bound list of text
 * records that shows each text in both languages. It gets its locale manager from the shell's
 * global services. Every text lookup goes through that manager's single language filter, so each
 * method sets the filter before calling GetTextRecords. Most paths then put it back on the Text2
 * language. Dialogs change the preferences and the Excel import and export, and the view model's
 * lists and selections are then made consistent with them.
 */
using PVcBridgePackage.Interfaces;
using JALROTIX.CommonLibrary;
using JALROTIX.CommonLibrary.Runtime.LocaleManager;
using JALROTIX.CommonLibrary.Utility;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PVcCommonLibrary.Designtime.TypeConverters;
using JALROTIX.PVcFileTransferLibrary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using JALROTIX.PVcBridgePackage.Interfaces;
using System.ComponentModel;

using SPVcBridgeServices = JALROTIX.PVcBridgePackage.Interfaces.SPVcBridgeServices;

namespace JALROTIX.PVcSettingsPackage.Languages.VM
{
    /// <summary>
    /// Parent view model. It creates VMTextRecord children that share its locale manager, and it
    /// raises PropertyChanged only for Text1Lang and Text2Lang.
    /// </summary>
    public class LanguagesVM : INotifyPropertyChanged
    {
        #region private members

        /// <summary>
        /// Cap on terminal languages during import. DoImportLanguage subtracts the current count
        /// from it, so with 7 terminal languages at most 3 new ones can be added from a file.
        /// </summary>
        private const int LanguagelistMaxCount = 10;
        /// <summary>
        /// Imported texts longer than this are cut to their first 255 characters before being
        /// written.
        /// </summary>
        private const int TextMaxLength = 255;

        /// <summary>
        /// Null when the shell's service is not an IPVcLocaleManager. ManageLanguage,
        /// SetupTerminalLanguage, RefreshTextList, UpdateTextRecordText2 and the StartupAppLang
        /// setter then return without doing anything.
        /// </summary>
        private readonly IPVcLocaleManager m_LocaleSvc;

        /// <summary>
        /// Set in the constructor to the manager's startup language if it is in the terminal list,
        /// else to the first terminal language, else left null.
        /// </summary>
        private VMLanguage m_StartupAppLang;

        private IVisualStudioShell m_curVSShellInstance = null;

        #endregion

        #region property and member variable - LanguageList

        private List<VMLanguage> m_LanguageList;

        public VMLanguage StartupAppLang
        {
            get
            {
                return m_StartupAppLang;
            }
            set
            {
                var startupAppLang = value;
                // The new value is compared by reference, and it is stored only when the locale
                // manager accepts it. A rejected or null value leaves the old selection, and no
                // PropertyChanged is raised either way.
                if (value == null || startupAppLang == m_StartupAppLang || m_LocaleSvc == null || !m_LocaleSvc.SetStartupLanguage(startupAppLang.LangId))
                {
                    return;
                }
                m_StartupAppLang = startupAppLang;
            }
        }

        /// <summary>
        /// Built lazily on the first read with one entry per EnumLanguage value, then cached for
        /// later reads.
        /// </summary>
        public List<VMLanguage> LanguageList
        {
            get
            {
                if (m_LanguageList != null)
                {
                    return m_LanguageList;
                }
                m_LanguageList = new List<VMLanguage>();
                foreach (EnumLanguage enumValue in Enum.GetValues(typeof(EnumLanguage)))
                {
                    m_LanguageList.Add(new VMLanguage(enumValue));
                }
                return m_LanguageList;
            }
        }

        #endregion

        #region property and member variable - TerminalLanguageList

        /// <summary>
        /// Filled from GetLocalePreferences in the constructor and changed afterwards only by
        /// ManageLanguage and AddLanguageToTerminal. Its order is the column order of the export.
        /// </summary>
        private readonly List<VMLanguage> m_TerminalLanguageList;

        public List<VMLanguage> TerminalLanguageList
        {
            get
            {
                return m_TerminalLanguageList;
            }
        }

        #endregion

        #region property and member variable - Text1Lang, Text2Lang

        private EnumLanguage m_Text1Lang;
        private EnumLanguage m_Text2Lang;
        /// <summary>
        /// Rows for both text columns, created empty in the constructor before RefreshTextList
        /// fills them.
        /// </summary>
        private BindingList<VMTextRecord> m_TextList;

        public EnumLanguage Text1Lang
        {
            get
            {
                return m_Text1Lang;
            }
            set
            {
                // A change reloads the Text1 column before notifying, so listeners see texts that
                // already match the new language.
                if (m_Text1Lang != value)
                {
                    m_Text1Lang = value;
                    UpdateTextRecordText1();
                    NotifyPropertyChanged("Text1Lang");
                }
            }
        }

        public EnumLanguage Text2Lang
        {
            get
            {
                return m_Text2Lang;
            }
            set
            {
                if (m_Text2Lang != value)
                {
                    m_Text2Lang = value;
                    UpdateTextRecordText2();
                    NotifyPropertyChanged("Text2Lang");
                }
            }
        }

        /// <summary>
        /// Ids are returned in TextList order. Callers rely on this to match GetTextRecords results
        /// to rows by index.
        /// </summary>
        public void GetTextRecordIds(out List<int> ids)
        {
            ids = new List<int>();
            foreach (var record in m_TextList)
            {
                ids.Add(record.Id);
            }
        }

        /// <summary>
        /// When both languages are equal, Text1 is copied from Text2 and no lookup is made.
        /// Otherwise the filter is switched to Text1's language, the texts are fetched for the row
        /// ids and written by position. The filter is then returned to Text2's language, the state
        /// the rest of the class expects.
        /// </summary>
        private void UpdateTextRecordText1()
        {
            if (m_Text1Lang == m_Text2Lang)
            {
                foreach (var record in m_TextList)
                {
                    record.Text1 = record.Text2;
                }
            }
            else if (m_LocaleSvc != null)
            {
                m_LocaleSvc.SetLanguageFilter(m_Text1Lang);
                List<int> ids;
                GetTextRecordIds(out ids);
                List<TextRecord> text1List;
                if (m_LocaleSvc.GetTextRecords(ids, out text1List))
                {
                    for (var i = 0; i < m_TextList.Count; i++)
                    {
                        // Writes by position and assumes the manager returns at least one record
                        // per requested id, in request order.
                        m_TextList[i].Text1 = text1List[i].Text;
                    }
                }
                m_LocaleSvc.SetLanguageFilter(m_Text2Lang);
            }
        }

        /// <summary>
        /// Sets the filter to Text2's language first and leaves it there, so the filter already has
        /// its resting value. Values go through SetText2 rather than a property.
        /// </summary>
        private void UpdateTextRecordText2()
        {
            if (m_LocaleSvc == null)
            {
                return;
            }
            m_LocaleSvc.SetLanguageFilter(m_Text2Lang);
            // Equal languages copy Text1 into Text2 without a lookup.
            if (m_Text2Lang == m_Text1Lang)
            {
                foreach (var record in m_TextList)
                {
                    record.SetText2(record.Text1);
                }
            }
            else
            {
                List<int> ids;
                GetTextRecordIds(out ids);
                List<TextRecord> text2List;
                if (m_LocaleSvc.GetTextRecords(ids, out text2List))
                {
                    for (var i = 0; i < m_TextList.Count; i++)
                    {
                        m_TextList[i].SetText2(text2List[i].Text);
                    }
                }
            }
        }

        public BindingList<VMTextRecord> TextList
        {
            get
            {
                return m_TextList;
            }
            set
            {
                m_TextList = value;
            }
        }
        #endregion

        #region constructor LanguagesVM

        /// <summary>
        /// The shell is optional; without one, a new VisualStudioShellInstance is created to look
        /// up the locale manager.
        /// </summary>
        public LanguagesVM(IVisualStudioShell vsShellInstance = null)
        {
            m_curVSShellInstance = vsShellInstance ?? new VisualStudioShellInstance();
            // get locale manager from SPVcBridgeServices
            m_LocaleSvc = m_curVSShellInstance.GetGlobalService(typeof(SPVcBridgeServices)) as IPVcLocaleManager;
            // Tracks whether the preferences include US English, which decides the default Text1
            // language below.
            var isEnglishIncluded = false;
            m_TerminalLanguageList = new List<VMLanguage>();
            if (m_LocaleSvc != null)
            {
                List<EnumLanguage> termLangList;
                if (m_LocaleSvc.GetLocalePreferences(out termLangList))
                {
                    foreach (var langId in termLangList)
                    {
                        m_TerminalLanguageList.Add(new VMLanguage(langId));
                        if (langId == EnumLanguage.ENGLISH_UNITED_STATES)
                        {
                            isEnglishIncluded = true;
                        }
                    }
                }
                EnumLanguage startupLang = EnumLanguage.ENGLISH_UNITED_STATES;
                // The return value is ignored, so whatever the out parameter holds is used as the
                // startup language.
                m_LocaleSvc.GetStartupLanguage(out startupLang);
                var items = m_TerminalLanguageList.Where(item => item.LangId == startupLang);
                // Where always returns a sequence, so only the count check decides. A startup
                // language that is not among the terminal languages falls back to the first
                // terminal language.
                if (items != null && items.Count() > 0)
                {
                    m_StartupAppLang = items.First();
                }
                else if (m_TerminalLanguageList.Count > 0)
                {
                    m_StartupAppLang = m_TerminalLanguageList[0];
                }
            }
            // Text1 defaults to US English when it is a terminal language or when there are none;
            // otherwise the first terminal language is used.
            if (isEnglishIncluded || m_TerminalLanguageList.Count == 0)
            {
                m_Text1Lang = EnumLanguage.ENGLISH_UNITED_STATES;
            }
            else
            {
                m_Text1Lang = m_TerminalLanguageList[0].LangId;
            }
            // set text2 language to initial value
            m_Text2Lang = m_Text1Lang;
            // The list must exist before RefreshTextList, which clears it first.
            m_TextList = new BindingList<VMTextRecord>();
            // refresh and fill TextList
            RefreshTextList();
            // set filter for all childViewModels
            if (m_LocaleSvc != null)
            {
                // RefreshTextList already ends on this filter. This call keeps the same end state
                // stated here as well.
                m_LocaleSvc.SetLanguageFilter(m_Text2Lang);
            } 
        }
        #endregion

        #region ManageLanguageDialog

        /// <summary>
        /// Shows the manage dialog modally. On OK, the languages it lists are compared with the
        /// current terminal languages; current languages are not touched until the changes are
        /// confirmed.
        /// </summary>
        public void ManageLanguage()
        {
            if (m_LocaleSvc == null)
            {
                return;
            }
            var manager = new ManageLanguageDialog(this);
            if (manager.ShowDialog() == DialogResult.OK)
            {
                // Holds the startup selection from before any changes, so later code can check
                // whether it survived removal.
                var startupLang = m_StartupAppLang;
                // update terminal language list
                var addTerminalLangList = new List<EnumLanguage>();
                var removeTerminalLangList = new List<EnumLanguage>();
                // Languages chosen in the dialog but not yet on the terminal. With current {A, B}
                // and dialog {B, C}, this gives add {C} and remove {A}.
                foreach (var lang in manager.TerminalLangList)
                {
                    var items = m_TerminalLanguageList.Where(item => item.LangId == lang);
                    if (items != null && items.Count() > 0)
                    {
                        continue;
                    }
                    addTerminalLangList.Add(lang);
                }
                foreach (var terminallang in m_TerminalLanguageList)
                {
                    var items = manager.TerminalLangList.Where(item => item == terminallang.LangId);
                    if (items != null && items.Count() > 0)
                    {
                        continue;
                    }
                    removeTerminalLangList.Add(terminallang.LangId);
                }
                var isRemoveLang = true;
                // Removals need confirmation, with Cancel as the default button. Cancelling skips
                // the additions too, because both run inside the same branch.
                if (removeTerminalLangList.Count > 0)
                {
                    isRemoveLang = MessageBox.Show(PVcSettingsPkgStrRes.ConfirmRemoveLanguages, PVcSettingsPkgStrRes.Confirm,
                     MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.OK;
                }

                if (isRemoveLang)
                {
                    List<bool> result = null;
                    if (addTerminalLangList.Count > 0)
                    {
                        m_LocaleSvc.AddLocalePreferences(addTerminalLangList, out result);
                        // The per-language results are used only when there is one per request.
                        // Each true result adds that language to the list.
                        if (addTerminalLangList.Count == result.Count)
                        {
                            for (var i = 0; i < addTerminalLangList.Count; i++)
                            {
                                if (result[i])
                                {
                                    m_TerminalLanguageList.Add(new VMLanguage(addTerminalLangList[i]));
                                }
                            }
                        }
                    }
   
                    if (removeTerminalLangList.Count > 0)
                    {
                        result = null;
                        m_LocaleSvc.RemoveLocalePreferences(removeTerminalLangList, out result);
                        if (removeTerminalLangList.Count == result.Count)
                        {
                            for (var i = 0; i < removeTerminalLangList.Count; i++)
                            {
                                if (result[i])
                                {
                                    // Removes only the first entry with the matching id.
                                    for (var j = 0; j < m_TerminalLanguageList.Count; j++)
                                    {
                                        if (m_TerminalLanguageList[j].LangId == removeTerminalLangList[i])
                                        {
                                            m_TerminalLanguageList.RemoveAt(j);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // find first language to initialize startup, text1 and text2 languages of m_TerminalLanguageList
                var items1 = m_TerminalLanguageList.OrderBy(item => item.DisplayName);
                var items2 = m_TerminalLanguageList.Where(item => startupLang != null && item.LangId == startupLang.LangId);
                if (items2 == null || items2.Count() == 0)
                {
                    // Goes through the property setter, so the locale manager is told the new
                    // startup language.
                    StartupAppLang = items1.First();
                }
                var appLang = EnumLanguage.ENGLISH_UNITED_STATES;
                // The application language is changed only when it can be read and is no longer a
                // terminal language.
                if (m_LocaleSvc.GetApplicationLanguage(out appLang))
                {
                    var items3 = m_TerminalLanguageList.Where(item => item.LangId == appLang);
                    if (items3 == null || items3.Count() == 0)
                    {
                        m_LocaleSvc.SetApplicationLanguage(items1.First().LangId);
                    }
                }
                var items4 = m_TerminalLanguageList.Where(IsText1Language);
                if (items4 == null || items4.Count() == 0)
                {
                    // Setting through the properties reloads the matching text column and raises
                    // PropertyChanged.
                    Text1Lang = items1.First().LangId;
                }
                var items5 = m_TerminalLanguageList.Where(IsText2Language);
                if (items5 == null || items5.Count() == 0)
                {
                    Text2Lang = items1.First().LangId;
                }
            }
            // Reached after both OK and Cancel, so the dialog is always disposed.
            manager.Dispose();
        }
        #endregion

        #region methods SetupTerminalLanguage(), RefreshTextList()

        public void SetupTerminalLanguage()
        {
            if (m_LocaleSvc == null)
            {
                return;
            }
            // The dialog gets the locale manager directly. Nothing in this view model is refreshed
            // after it closes.
            var setup = new TerminalLanguageSetupDialog(m_LocaleSvc);
            setup.ShowDialog();
            setup.Dispose();
        }

        /// <summary>
        /// Rebuilds the rows. It loads the texts with no id list under Text1's language, then loads
        /// them again under Text2's language.
        /// </summary>
        public void RefreshTextList()
        {
            if (m_LocaleSvc == null)
            {
                return;
            }
            m_TextList.Clear();
            m_LocaleSvc.SetLanguageFilter(m_Text1Lang);
            List<TextRecord> text1List;
            m_LocaleSvc.GetTextRecords(null, out text1List);
            foreach (var text in text1List)
            {
                // create child viewmodel Text
                var newText = new VMTextRecord(m_LocaleSvc, this)
                {
                    Id = text.Id,
                    TextLocType = text.TextLocType,
                    Text1 = text.Text
                };
                // Text2 starts as the Text1 text, so rows still have a value if the second load
                // does not line up.
                newText.SetText2(text.Text);
                // add child viewmodel Text to parent viewmodel TextList
                m_TextList.Add(newText);
            }
            // This leaves the filter on Text2's language, the resting state used by the rest of
            // the class.
            m_LocaleSvc.SetLanguageFilter(m_Text2Lang);
            List<TextRecord> text2List;
            m_LocaleSvc.GetTextRecords(null, out text2List);
            // Text2 values are matched to rows by index only when both loads returned the same
            // number of records.
            if (text2List.Count == m_TextList.Count)
            {
                // update each Text records set Text2 using text from current language
                for (var i = 0; i < text2List.Count; i++)
                {
                    m_TextList[i].SetText2(text2List[i].Text);
                }
            }
        }
        #endregion

        #region Implement INotifyPropertyChanged interface of parent viewmodel

        /// <summary>
        /// Raises PropertyChanged with the given property name when there are subscribers.
        /// </summary>
        protected void NotifyPropertyChanged(string info)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region DoImportLanguage()
        /// <summary>
        /// Imports texts from an Excel file, one language at a time, writing progress lines to the
        /// output window. It returns false when no file is chosen, the file cannot be opened, a
        /// language has no texts, or no language got past the add step.
        /// </summary>
        internal bool DoImportLanguage(ExportImportDataToExcel excel, IDownloadWindow win)
        {
            string strFilePath = excel.GetOpenFilePath();
            if (strFilePath == null)
            {
                return false;
            }
            win.WriteOutput(string.Format(PVcSettingsPkgStrRes.OutputImportFilePath, strFilePath), MessageType.Information);
            win.WriteOutput("\n", MessageType.Information);
            var result = excel.OpenFile(strFilePath);
            if (!result)
            {
                return false;
            }
            var importsucceed = 0;
            // Number of free language slots. It is counted down each time a language missing from
            // the terminal is tried.
            var newLangCount = LanguagelistMaxCount - m_TerminalLanguageList.Count();
            var lstLang = excel.GetLanguages();
            foreach (var lang in lstLang)
            {
                // One language without texts stops the whole import, even after earlier languages
                // in the file were already written.
                if (lang.Texts.Count == 0)
                {
                    win.WriteOutput(PVcSettingsPkgStrRes.OutputTextIDNotExist, MessageType.Information);
                    return false;
                }

                EnumLanguage langEnumId;
                // The language is identified by the number in parentheses at the end of its name.
                // Names that cannot be parsed or converted are reported and skipped.
                result = GetLanguageId(lang.LanguageName, out langEnumId);
                if (!result)
                {
                    win.WriteOutput(string.Format(PVcSettingsPkgStrRes.OutputLanguageNotSupport, lang.LanguageName), MessageType.Information);
                    win.WriteOutput("\n", MessageType.Information);
                    continue;
                }

                //Import new language preference to terminal if it isn't exist
                var newLangAdded = false;
                var items = m_TerminalLanguageList.Where(item => item.LangId == langEnumId);
                if (!items.Any())
                {
                    if (newLangCount <= 0)
                    {
                        win.WriteOutput(string.Format(PVcSettingsPkgStrRes.OutputLanguageListCountMaxLimit, lang.LanguageName), MessageType.Information);
                        win.WriteOutput("\n", MessageType.Information);
                        continue;
                    }
                    else
                    {
                        // The slot is used up before the add is tried, so a failed add still
                        // counts against the limit.
                        newLangCount--;
                    }
                    result = AddLanguageToTerminal(langEnumId);
                    if (!result)
                    {
                        continue;
                    }
                    newLangAdded = true;
                }
                // Counts languages that reached this point, even if their texts are skipped later
                // because the filter or fetch fails.
                importsucceed++;
                List<int> ids;
                // Switches the filter to the imported language so that GetTextRecords and
                // SetTextString work on that language's texts. The filter is not put back to
                // Text2's language here.
                if (!m_LocaleSvc.SetLanguageFilter(langEnumId))
                {
                    continue;
                }
                GetTextRecordIds(out ids);
                if (!ids.Any())
                {
                    continue;
                }
                List<TextRecord> updateTextValue;
                if (m_LocaleSvc.GetTextRecords(ids, out updateTextValue))
                {
                    string langName = GetLanguageName(langEnumId);
                    foreach (var text in lang.Texts)
                    {
                        // File entries whose id is not a row in TextList are reported as invalid
                        // and ignored.
                        var items1 = TextList.Any(x => text.Key == x.Id);
                        if (items1 == false)
                        {
                            win.WriteOutput(string.Format(PVcSettingsPkgStrRes.OutputTextIDInvalid, text.Key, langName), MessageType.Information);
                            win.WriteOutput("\n", MessageType.Information);
                            continue;
                        }

                        string textValue = text.Value;
                        if (text.Value.Length > TextMaxLength)
                        {
                            win.WriteOutput(string.Format(PVcSettingsPkgStrRes.OutputLanguageTextTruncated, text.Key, langName), MessageType.Information);
                            win.WriteOutput("\n", MessageType.Information);
                            textValue = text.Value.Substring(0, TextMaxLength);
                        }
                        // A text is written only when it differs from the stored value after
                        // truncation.
                        var textvalue = updateTextValue.First(x => x.Id == text.Key).Text;
                        if (textvalue != textValue)
                        {
                            //Override
                            result = m_LocaleSvc.SetTextString(text.Key, textValue);
                        }
                        // "Created" is reported for a language added during this import and
                        // "Replaced" for an existing one. "Skipped" is reported when result is
                        // false.
                        var output = PVcSettingsPkgStrRes.OutputProcessReplaced;
                        if (newLangAdded)
                        {
                            output = PVcSettingsPkgStrRes.OutputProcessCreated;
                        }
                        win.WriteOutput(result ? string.Format(output, text.Key, langName) : string.Format(PVcSettingsPkgStrRes.OutputProcessSkipped, text.Key, langName), MessageType.Information);
                        win.WriteOutput("\n", MessageType.Information);
                    }
                }
            }

            if (importsucceed == 0)
            {
                win.WriteOutput(PVcSettingsPkgStrRes.OutputLanguageAddFailed, MessageType.Information);
                return false;
            }
            win.WriteOutput(PVcSettingsPkgStrRes.OutputImportFileSuccessfully, MessageType.Information);
            return true;
        }

        /// <summary>
        /// Takes the text between the last "(" and the last ")" and reads it as the enum number, so
        /// "Name (12)" gives "12" and then value 12. The converter's output is discarded. Any
        /// exception from the substring, the parse or the conversion returns false. A name without
        /// parentheses gives Substring(0, -1), which throws and so returns false.
        /// </summary>
        private bool GetLanguageId(string langName, out EnumLanguage langId)
        {
            langId = EnumLanguage.ENGLISH_UNITED_STATES;
            try
            {
                var strid = langName.Substring(langName.LastIndexOf("(", StringComparison.Ordinal) + 1,
                langName.LastIndexOf(")", StringComparison.Ordinal) - langName.LastIndexOf("(", StringComparison.Ordinal) - 1);
                langId = (EnumLanguage)Convert.ToInt32(strid);
                LanguageEnumConverter langConv = new LanguageEnumConverter();
                langConv.ConvertTo(langId, typeof(string));
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Builds the same "name (number)" form as VMLanguage.DisplayName, so messages match the
        /// names GetLanguageId parses.
        /// </summary>
        private string GetLanguageName(EnumLanguage langId)
        {
            LanguageEnumConverter langConv = new LanguageEnumConverter();
            var langName = (string)langConv.ConvertTo(langId, typeof(string));
            var strid = Convert.ToInt32(langId);
            return langName + " (" + strid.ToString() + ")";
        }

        /// <summary>
        /// Adds one language preference. Only an explicit false result counts as failure; an empty
        /// result list still adds the language to the terminal list.
        /// </summary>
        private bool AddLanguageToTerminal(EnumLanguage lang)
        {
            var languages = new List<EnumLanguage> { lang };
            List<bool> result;
            m_LocaleSvc.AddLocalePreferences(languages, out result);
            if (result.Count > 0 && result[0] == false)
            {
                return false;
            }
            m_TerminalLanguageList.Add(new VMLanguage(lang));
            return true;
        }
        #endregion

        #region DoExportLanguage()

        /// <summary>
        /// Returns false when the save dialog gives no path or there are no terminal languages.
        /// Otherwise it returns the Excel writer's result.
        /// </summary>
        internal bool DoExportLanguage(ExportImportDataToExcel excel, IDownloadWindow win)
        {
            string strFilePath = excel.GetSaveFilePath();
            if (strFilePath == null)
            {
                return false;
            }

            var dtable = GetLanguageListData();
            if (dtable == null)
            {
                return false;
            }
            return excel.ExportToExcel(dtable, strFilePath);
        }

        /// <summary>
        /// Falls back to the Screens string when the converter returns null, and returns an empty
        /// string if the converter throws.
        /// </summary>
        private string GetTextLocType(EnumTextLocationType textLocType)
        {
            var location = PVcCommonLibraryStrRes.Screens;
            try
            {
                TextLocationTypeEnumConverter locConverter = new TextLocationTypeEnumConverter();
                var strLocation = locConverter.ConvertTo(textLocType, typeof(string));
                if (strLocation != null)
                {
                    location = strLocation.ToString();
                }
            }
            catch
            {
                return string.Empty;
            }
            return location;
        }

        /// <summary>
        /// Builds a table with a text id column, a location column and one column per terminal
        /// language, named by its display name. The first data row repeats the headers, and each
        /// later row is one text record in TextList order.
        /// </summary>
        private DataTable GetLanguageListData()
        {
            if (TerminalLanguageList.Count == 0)
            {
                return null;
            }
            var dataTable = new DataTable();
            var column = new DataColumn(PVcSettingsPkgStrRes.TextID, typeof(string));
            dataTable.Columns.Add(column);
            column = new DataColumn(PVcSettingsPkgStrRes.Location, typeof(string));
            dataTable.Columns.Add(column);
            foreach (var item in TerminalLanguageList)    
            {
                column = new DataColumn(item.DisplayName, typeof(string));
                dataTable.Columns.Add(column);
            }
            var row = dataTable.NewRow();
            row[0] = PVcSettingsPkgStrRes.TextID;
            row[1] = PVcSettingsPkgStrRes.Location;
            int columnIndex = 2;
            foreach (var item in TerminalLanguageList)
            {
                row[columnIndex] = item.DisplayName;
                columnIndex++;
            }
            dataTable.Rows.Add(row);
            // ToArray runs the iterator now, switching the language filter once per terminal
            // language; the filter is then put back on Text2's language.
            var langTexts = GetLanguagesTexts().ToArray();
            m_LocaleSvc.SetLanguageFilter(m_Text2Lang);
            for (var i = 0; i < TextList.Count; i++)
            {
                row = dataTable.NewRow();
                row[0] = TextList[i].Id;
                row[1] = GetTextLocType(TextList[i].TextLocType);
                int index = 2;
                foreach (var langText in langTexts)
                {
                    // Values are placed from column 2 in the order of langTexts, one entry per
                    // language that yielded texts. Index i lines up with TextList row i.
                    row[index] = langText.ElementAt(i);
                    index++;
                }
                dataTable.Rows.Add(row);
            }

            return dataTable;
        }

        /// <summary>
        /// Lazy iterator: each step switches the filter to the next terminal language and yields
        /// its texts in TextList order. Languages whose filter or fetch fails, or any language when
        /// TextList is empty, yield nothing. The filter is left on the last language handled.
        /// </summary>
        private IEnumerable<IEnumerable<string>> GetLanguagesTexts()
        {
            foreach (var lang in TerminalLanguageList)
            {
                if (m_LocaleSvc.SetLanguageFilter(lang.LangId))
                {
                    List<int> ids;
                    GetTextRecordIds(out ids);
                    if (ids.Any())
                    {
                        List<TextRecord> text;
                        if (m_LocaleSvc.GetTextRecords(ids, out text))
                        {
                            List<string> commands = new List<string>();
                            for (int i = 0; i < TextList.Count; i++)
                            {
                                // Reads by row index and assumes one record came back per
                                // requested id.
                                commands.Add(text[i].Text);
                            }

                            yield return commands;
                        }
                    }
                }
            }
        }
        #endregion
        #region Util methods

        /// <summary>
        /// Predicates passed to Where in ManageLanguage to test whether the current Text1 or Text2
        /// language is still a terminal language.
        /// </summary>
        private bool IsText1Language(VMLanguage item)
        {
            return item.LangId == m_Text1Lang;
        }

        private bool IsText2Language(VMLanguage item)
        {
            return item.LangId == m_Text2Lang;
        }
        #endregion
    }

    /// <summary>
    /// Immutable wrapper around one language id. Equality is not overridden, so instances are
    /// compared by reference unless the comparison uses LangId.
    /// </summary>
    public class VMLanguage
    {
        public VMLanguage(EnumLanguage langId)
        {
            m_LangId = langId;
        }

        #region property - LangId

        private readonly EnumLanguage m_LangId;

        public EnumLanguage LangId
        {
            get
            {
                return m_LangId;
            }
        } 

        #endregion

        #region property - DisplayName
        /// <summary>
        /// Computed on every read with a new converter, in the form "name (number)". If the
        /// converter names value 7 "X", this gives "X (7)". This text is the export column header
        /// and the form GetLanguageId reads back.
        /// </summary>
        public string DisplayName
        {
            get
            {
                LanguageEnumConverter langConv = new LanguageEnumConverter();
                var langName = (string)langConv.ConvertTo(m_LangId, typeof(string));
                var strId = Convert.ToInt32(m_LangId);
                return langName + " (" + strId + ")";
            }
        } 
        #endregion
    }
}
