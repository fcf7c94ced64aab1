/*
 * Tree node pairing a parameter's display text with the child items shown beneath it.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LORLEVEX.WpfDriveViews
{
    public class ParameterWithBitsViewModel
    {
        public string Text { get; }
        /// <summary>
        /// Holds the caller's collection itself, not a copy, so its later changes appear here.
        /// </summary>
        public IEnumerable Children { get; }

        public ParameterWithBitsViewModel(string text, ObservableCollection<object> children)
        {
            Text = text;
            Children = children;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
