/*
 * Wraps a communication browser so that setting a connection path ends the dialog: a non-empty
 * path finishes it and an empty string cancels it.
 */
using LORLEVEX.Comm;
using LORLEVEX.Utilities;
using System;

namespace LORLEVEX.OperationComponents
{
    public class CommBrowserViewModel : ProcessDialogUserInput
    {
        private string m_connectionPath = string.Empty;

        public CommBrowser CommBrowser { get; set; }

        public string ConnectionPath
        {
            get { return m_connectionPath; }

            set
            {
                // A null assignment is ignored entirely, so the stored path keeps its old value,
                // no user input is signalled and the dialog keeps waiting.
                if (value.IsNotNull())
                {
                    m_connectionPath = value;
                    if (value != String.Empty)
                    {
                        ProcessUserInput(UserInput.Finish);
                    }
                    else
                    {
                        ProcessUserInput(UserInput.Cancel);
                    }
                }
            }
        }

        public CommBrowserViewModel(CommBrowser commBrowser)
        {
            CommBrowser = commBrowser;
        }
    }
}
