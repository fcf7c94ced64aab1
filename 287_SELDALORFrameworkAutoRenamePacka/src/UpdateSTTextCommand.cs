/*
 * Undoable command that replaces the old name in a text-language container's source at offsets
 * recorded with InsertChange, and swaps it back on Reverse.
 */
using ZalveLia.Acf.Control;
using ZalveLia.Workbench.Internal.Command;
using System.Collections.Generic;
using System.Text;

namespace SELDALOR.Framework.AutoRenamePackage
{
    class UpdateSTTextCommand : IWbCommand
    {
        private string _oldName;
        private string _newName;
        private IAcfTextLanguageContainer _languageContainer;

        /// <summary>
        /// Start offsets of the occurrences to replace, ascending and unique. After each run they
        /// are replaced by the offsets in the rewritten text.
        /// </summary>
        private SortedList<int, int> _indexes;

        public UpdateSTTextCommand(IAcfTextLanguageContainer languageContainer, string oldName, string newName)
        {
            _languageContainer = languageContainer;
            _oldName = oldName;
            _newName = newName;

            _indexes = new SortedList<int, int>();
        }

        public void InsertChange(int index)
        {
            if (!_indexes.ContainsKey(index))
            {
                _indexes.Add(index, index);
            }
        }

        #region IWbCommand Members

        public void Execute()
        {
            UpdateLanguageContainerText(_oldName, _newName);
        }

        public void Reverse()
        {
            UpdateLanguageContainerText(_newName, _oldName);
        }

        #endregion

        /// <summary>
        /// Replaces fromName.Length characters at each offset with toName, so the occurrences must
        /// not overlap. Example: "a+x*x" with offsets 2 and 4, renaming "x" to "yy", gives
        /// "a+yy*yy" with new offsets 2 and 5, which Reverse turns back into "a+x*x".
        /// </summary>
        private void UpdateLanguageContainerText(string fromName, string toName)
        {
            var resultIndeces = new SortedList<int, int>();
            IList<int> indexes = _indexes.Values;

            StringBuilder result = new StringBuilder();
            int index = 0;
            for (int i = 0; i < indexes.Count; i++)
            {
                result.Append(_languageContainer.Text.Substring(index, indexes[i] - index));
                resultIndeces.Add(result.Length, result.Length);
                result.Append(toName);
                index = indexes[i] + fromName.Length;
            }

            if (index < _languageContainer.Text.Length)
            {
                result.Append(_languageContainer.Text.Substring(index));
            }

            _languageContainer.Text = result.ToString();
            _indexes = resultIndeces;
        }
    }
}
