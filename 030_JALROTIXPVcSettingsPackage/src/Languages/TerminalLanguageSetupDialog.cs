/*
 * Shows the terminal languages reported by the locale service in a list and lets the user edit the
 * selected language's locale preference in a property grid. Each preference is loaded from the
 * service on first selection and cached per language. A second dictionary, keyed the same way,
 * records which languages have unsaved edits. Change events from the cached view models set that
 * flag and enable Apply. Apply writes every dirty preference back, clears its flag on success and
 * reloads it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using PVcBridgePackage.Interfaces;

using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;

using JALROTIX.CommonLibrary.Runtime;
using LocaleManager = JALROTIX.CommonLibrary.Runtime.LocaleManager;

namespace JALROTIX.PVcSettingsPackage.Languages
{
    public partial class TerminalLanguageSetupDialog : Form
    {
        private readonly IPVcLocaleManager m_LocaleSvc;

        /// <summary>
        /// Both dictionaries receive the same keys in the constructor, and the later lookups by
        /// language depend on that.
        /// </summary>
        private readonly Dictionary<EnumLanguage, bool> m_LocalePreferenceDirty;
        /// <summary>
        /// A null value means the preference has not been loaded yet, and UpdatePropGrid loads it
        /// on demand.
        /// </summary>
        private readonly Dictionary<EnumLanguage, VM.VMLocalePreference> m_LocalePreference;
        public TerminalLanguageSetupDialog(IPVcLocaleManager svc)
        {
            InitializeComponent();


            m_LocaleSvc = svc;

            m_LocalePreference = new Dictionary<EnumLanguage, VM.VMLocalePreference>();
            m_LocalePreferenceDirty = new Dictionary<EnumLanguage, bool>();

            List<EnumLanguage> supportedLang;
            // If the service is null or the call fails, the list stays empty, nothing is selected
            // and the grid stays blank.
            if (m_LocaleSvc != null && m_LocaleSvc.GetLocalePreferences(out supportedLang))
            {
                foreach (EnumLanguage lang in supportedLang)
                {
                    VM.VMLanguage vmLang = new VM.VMLanguage(lang);
                    m_TerminalLanguageList.Items.Add(vmLang);
                    // Each language may appear only once in supportedLang, because Dictionary.Add
                    // throws on a repeated key.
                    m_LocalePreference.Add(vmLang.LangId, null);
                    m_LocalePreferenceDirty.Add(vmLang.LangId, false);
                }
            }

            m_TerminalLanguageList.Sorted = true;
            m_TerminalLanguageList.DisplayMember = "DisplayName";
            m_TerminalLanguageList.ValueMember = "LangId";

            if (m_TerminalLanguageList.Items.Count > 0)
            {
                // Setting the index raises SelectedIndexChanged, which loads the first item's
                // preference into the grid.
                m_TerminalLanguageList.SelectedIndex = 0;
            }
        }

        private void m_CloseButton_Click(object sender, EventArgs e)
        {
            // Detaches the handler from every preference loaded so far, skipping languages that
            // were never selected.
            foreach (VM.VMLocalePreference locale in m_LocalePreference.Values)
            {
                if (locale != null)
                {
                    locale.PropertyChanged -= LocalePreference_PropertyChanged;
                }
            }

            Close();
        }

        /**<summary>
         * Event handler for language selection.
         */
        private void m_TerminalLanguageList_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdatePropGrid();
        }

        /**<summary>
 * Get locale preference details.
 */
        private void GetLocalePreferenceDetails(EnumLanguage lang)
        {
            if (m_LocalePreference[lang] != null)
            {
                // Unhooking the old view model before replacing it stops a discarded object from
                // marking the language dirty.
                m_LocalePreference[lang].PropertyChanged -= LocalePreference_PropertyChanged;
            }

            LocaleManager.LocalePreference localePref = new LocaleManager.LocalePreference();
            // If loading fails, the entry keeps its previous object, now unhooked, or stays null.
            if (m_LocaleSvc != null && m_LocaleSvc.GetLocalePreference(lang, ref localePref))
            {
                VM.VMLocalePreference vmLocalePref = new VM.VMLocalePreference(localePref);
                m_LocalePreference[lang] = vmLocalePref;
                vmLocalePref.PropertyChanged += LocalePreference_PropertyChanged; ;
            }
        }

        /**<summary>
         * Event handler for locale preference value change.
         */
        private void LocalePreference_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            VM.VMLocalePreference localePref = sender as VM.VMLocalePreference;
            if (localePref != null)
            {
                // The flag is stored under the view model's LCID, so it marks the listed language
                // only when that value equals the EnumLanguage key.
                m_LocalePreferenceDirty[localePref.LCID] = true;
            }

            UpdateApplyButtonUI();
        }

 

        /**<summary>
         * Update property grid based on selected language.
         */
        private void UpdatePropGrid()
        {
            VM.VMLanguage lang = m_TerminalLanguageList.SelectedItem as VM.VMLanguage;
            if (lang == null)
            {
                return;
            }

            // Only the first selection of a language loads its preference. Later selections reuse
            // the cached object together with its unsaved edits.
            if (m_LocalePreference[lang.LangId] == null)
            {
                GetLocalePreferenceDetails(lang.LangId);
            }

            m_PropGrid.SelectedObject = m_LocalePreference[lang.LangId];
        }

        /**<summary>
         * Update Apply button UI based on any dirty item in the list.
         */
        private void UpdateApplyButtonUI()
        {
            //find any dirty items
            bool isAnyLanguageDirty = false;
            foreach (var dirty in m_LocalePreferenceDirty.Values)
            {
                if (dirty)
                {
                    isAnyLanguageDirty = true;
                    break;
                }
            }

            m_ApplyButton.Enabled = isAnyLanguageDirty;
        }

        /**<summary>
         * React to Apply button click.
         */
        private void m_ApplyButton_Click(object sender, EventArgs e)
        {
            // Copying the keys lets the loop write flags into the dictionary without changing the
            // collection being enumerated.
            List<EnumLanguage> supportedLang = m_LocalePreferenceDirty.Keys.ToList<EnumLanguage>();

            foreach (EnumLanguage lang in supportedLang)
            {
                if (m_LocalePreferenceDirty[lang])
                {
                    // A dirty flag is set only by an event from a loaded object, so this entry is
                    // not null here.
                    LocaleManager.LocalePreference locale = m_LocalePreference[lang].GetLocalePreference();
                    if (m_LocaleSvc != null && m_LocaleSvc.SetLocalePreference(lang, locale))
                    {
                        m_LocalePreferenceDirty[lang] = false;

                        // Reloading replaces the cached object with the stored values. A failed
                        // set leaves the flag true, so Apply stays enabled.
                        GetLocalePreferenceDetails(lang);
                    }
                }
            }


            // The selected language's object may have been replaced, so the grid is pointed at the
            // current one.
            UpdatePropGrid();
            UpdateApplyButtonUI();
        }

    }
}
