using System;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// A simple object that specifies a text and an action that is run when it is clicked.
    /// </summary>
    /// <remarks>
    /// This class is meant to be so simple that it doesn't need to be "patternized" into it's own
    /// test harness.
    /// </remarks>
    public class ResultLink
    {
        private string m_text;
        private Action m_resultAction;

        /// <summary>
        /// A user-friendly string version of the message to display.
        /// </summary>
        public string Text
        {
            get
            {
                return this.m_text;
            }
            set
            {
                this.m_text = value;
            }
        }

        /// <summary>
        /// An action that is run when the user clicks this object, inside the GUI
        /// </summary>
        /// <remarks>
        /// A value of null resets this object to a function that does nothing.
        /// </remarks>
        public Action ResultAction
        {
            get
            {
                return this.m_resultAction;
            }
            set
            {
                // Null is replaced with a no-op delegate, so after construction ResultAction is
                // never null and can be invoked without a check.
                if (!ReferenceEquals(value, null))
                {
                    this.m_resultAction = value;
                }
                else
                {
                    //it wasn't set we should initialize it
                    this.m_resultAction = delegate { return; };
                }
            }
        }

        /// <summary>
        /// A link formed based on the data it is constructed as.
        /// </summary>
        public ResultLink(string text, Action action)
        {
            this.Text = text;
            this.ResultAction = action;
        }
    }
}
