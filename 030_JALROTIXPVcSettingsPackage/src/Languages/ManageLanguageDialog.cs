/*
 * Lets the user choose the terminal's languages from the available ones. The constructor copies
 * the given view model's terminal languages into a local binding list and binds both list boxes.
 * Add and remove, run from the buttons or by double-clicking, change only that local list.
 * UpdateUI runs after every change and every selection change to set which buttons are enabled.
 * The caller reads the result back through TerminalLangList. The list holds at most MAX_LANG
 * entries, always keeps at least one, and English (United States) cannot be removed.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using JALROTIX.PVcCommonLibrary.Designtime.Enumerations;
using JALROTIX.PVcSettingsPackage.Languages.VM;

namespace JALROTIX.PVcSettingsPackage.Languages
{
    public partial class ManageLanguageDialog : Form
    {
        /// <summary>
        /// Upper bound on terminal languages: AddLanguages stops adding at this count, and UpdateUI
        /// disables Add once it is reached.
        /// </summary>
        private const int MAX_LANG = 10;
        private readonly BindingList<VMLanguage> m_TerminalLangListVM;

        /// <summary>
        /// Built fresh on each read from the local binding list, in insertion order (initial
        /// languages first, then added ones), not in the sorted display order.
        /// </summary>
        public List<EnumLanguage> TerminalLangList
        {
            get
            {
                var langList = new List<EnumLanguage>();
                foreach (var item in m_TerminalLangListVM)
                {
                    langList.Add(item.LangId);
                }
                return langList;
            }
        }

        public ManageLanguageDialog(LanguagesVM langVM)
        {
            InitializeComponent();

            var vm = langVM;

            // Holds new VMLanguage copies, so adding and removing here never changes
            // vm.TerminalLanguageList.
            m_TerminalLangListVM = new BindingList<VMLanguage>();
            foreach (var lang in vm.TerminalLanguageList)
            {
                m_TerminalLangListVM.Add(new VMLanguage(lang.LangId));
            }

            m_AvailableLangList.Sorted = true;
            m_AvailableLangList.SelectionMode = SelectionMode.MultiExtended;
            m_AvailableLangList.DisplayMember = "DisplayName";
            m_AvailableLangList.ValueMember = "LangId";
            m_AvailableLangList.DataSource = vm.LanguageList;

            m_TerminalLangList.Sorted = true;
            m_TerminalLangList.SelectionMode = SelectionMode.MultiExtended;
            m_TerminalLangList.DisplayMember = "DisplayName";
            m_TerminalLangList.ValueMember = "LangId";
            m_TerminalLangList.DataSource = m_TerminalLangListVM;

            // Sets the starting button states before any selection event has fired.
            UpdateUI();
        }

        private void m_AvailableLangList_DoubleClick(object sender, EventArgs e)
        {
            AddLanguages();
        }

        private void m_TerminalLangList_DoubleClick(object sender, EventArgs e)
        {
            RemoveLanguages();
        }

        private void m_AvailableLangList_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void m_TerminalLangList_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateUI();
        }

        private void m_AddButton_Click(object sender, EventArgs e)
        {
            AddLanguages();
        }

        private void m_DeleteButton_Click(object sender, EventArgs e)
        {
            RemoveLanguages();
        }

        private void AddLanguages()
        {
            foreach (var item in m_AvailableLangList.SelectedItems)
            {
                // Checked before each item, so with 8 languages present and 4 new ones selected,
                // only the first 2 in selection order are added.
                if (m_TerminalLangListVM.Count >= MAX_LANG)
                {
                    break;
                }
                var localLang = (VMLanguage)item;
                // Already-present languages are skipped, so selecting duplicates adds nothing.
                var found = m_TerminalLangListVM.Where(lang => lang.LangId == localLang.LangId);
                if (found.Count() == 0)
                {
                    m_TerminalLangListVM.Add(new VMLanguage(((VMLanguage)item).LangId));
                }
            }
            UpdateUI();
        }

        private void RemoveLanguages()
        {
            // Returns with nothing removed when every item is selected, so the list can never be
            // emptied; for example, 3 languages with all 3 selected.
            if (m_TerminalLangListVM.Count - m_TerminalLangList.SelectedItems.Count <= 0)
            {
                return;
            }

            // Removals are collected first because removing from the bound list while enumerating
            // SelectedItems would change that collection mid-loop.
            var removeLangList = new List<VMLanguage>();
            foreach (var item in m_TerminalLangList.SelectedItems)
            {
                // English (United States) is skipped even when it is selected together with
                // others, so it always stays.
                if (m_TerminalLangListVM.Contains((VMLanguage)item) && ((VMLanguage)item).LangId != EnumLanguage.ENGLISH_UNITED_STATES)//1033
                {
                    removeLangList.Add((VMLanguage)item);
                }
            }

            foreach (var lang in removeLangList)
            {
                m_TerminalLangListVM.Remove(lang);
            }

            UpdateUI();
        }

        private void UpdateUI()
        {
            m_AddButton.Enabled = (m_AvailableLangList.SelectedItems.Count > 0) && (m_TerminalLangListVM.Count < MAX_LANG);
            // Delete needs a selection that leaves at least one item behind.
            m_DeleteButton.Enabled = (m_TerminalLangList.SelectedItems.Count > 0) && (m_TerminalLangList.SelectedItems.Count < m_TerminalLangList.Items.Count);

            //Control delete state of mandatory language (English)
            if (m_TerminalLangList.SelectedItems.Count == 1)
            {
                // Only a lone English selection disables Delete; if others are also selected,
                // Delete stays enabled and RemoveLanguages skips English.
                var langVM = (VMLanguage)m_TerminalLangList.SelectedItem;
                if (langVM.LangId == EnumLanguage.ENGLISH_UNITED_STATES)
                {
                    m_DeleteButton.Enabled = false;
                }
            }
        }
    }
}
