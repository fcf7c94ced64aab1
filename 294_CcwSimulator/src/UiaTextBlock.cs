using System.Windows.Controls;

namespace Ccw.Simulator
{
    /// <summary>
    /// ClassLibrary
    /// </summary>
    public class UiaTextBlock : TextBlock
    {
        /// <summary>
        /// OnCreateAutomationPeer method
        /// </summary>
        /// <returns> AutomationPeer</returns>
        protected override System.Windows.Automation.Peers.AutomationPeer OnCreateAutomationPeer()
        {
            // The peer exposes the Value pattern, so UI automation can read the text block's
            // background.
            return new UiaTextBoxAutomationPeer(this);
        }
    }

    /// <summary>
    /// UiaTextBoxAutomationPeer Class
    /// </summary>
    public class UiaTextBoxAutomationPeer : System.Windows.Automation.Peers.TextBlockAutomationPeer, System.Windows.Automation.Provider.IValueProvider
    {
        /// <summary>
        /// The owner is handed to the base peer; Value reads it back through Owner.
        /// </summary>
        public UiaTextBoxAutomationPeer(System.Windows.Controls.TextBlock owner)
            : base(owner)
        {
        }

        /// <summary>
        /// Get the interface from UI automation
        /// </summary>
        /// <param name="patternInterface">type of interface needed</param>
        /// <returns>Object of the needed interface</returns>
        public override object GetPattern(System.Windows.Automation.Peers.PatternInterface patternInterface)
        {
            // Only the Value pattern is offered; every other pattern request gets null.
            if (patternInterface == System.Windows.Automation.Peers.PatternInterface.Value)
            {
                return this;
            }

            return null;
        }

        /// <summary>
        /// Whether this object's value can be modified
        /// </summary>
        public bool IsReadOnly
        {
            get
            {
                // Always read-only, matching the SetValue that does nothing.
                return true;
            }
        }

        /// <summary>
        /// Get the Value associated with this automation peer
        /// </summary>
        public string Value
        {
            get
            {
                System.Windows.Controls.TextBlock textBlock = this.Owner as System.Windows.Controls.TextBlock;
                
                if (textBlock != null)
                {
                    // Reports the background brush text, not the text content.
                    return textBlock.Background.ToString();
                }

                return null;
            }
        }

        /// <summary>
        /// Set the UI automation Value
        /// </summary>
        /// <param name="value">UI automation value to set</param>
        public void SetValue(string value)
        {
        }
    }
}
