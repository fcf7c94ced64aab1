/*
 * Defines warning data for imports: an element name and a message, plus Action and DoNotAskAgain
 * fields that a handler can set.
 */
using System;

namespace ZalveLia.Acf.Internal.Viewpoints
{
    public enum ImportEventAction
    {
        Skip = 1,
        Cancel,
        Replace,
    }

    public class ImportEventArgs : EventArgs
    {
        public ImportEventArgs(string elementName, string message)
        {
            ElementName = elementName;
            Message = message;
        }

        public string ElementName { get; set; }
        public string Message { get; set; }
        /// <summary>
        /// Has no initializer, so it starts at 0, which names no ImportEventAction member because
        /// Skip is 1.
        /// </summary>
        public ImportEventAction Action;
        public bool DoNotAskAgain = false;
    }
}
