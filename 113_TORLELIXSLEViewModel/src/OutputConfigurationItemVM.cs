/*
 * One selectable output configuration entry, with no parent VM. It holds the stored
 * EmbededTerminalType value, the text shown to the user and a group caption. The two-argument
 * constructor uses the standard output-configuration group caption. ToString returns DisplayText,
 * so any control that renders items through ToString shows that text.
 */
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    public class OutputConfigurationItemVM : VMBase
    {
        public OutputConfigurationItemVM(EmbededTerminalType realValue, string displayText, string group)
            : base(null)
        {
            Type = realValue;
            DisplayText = displayText;
            Group = group;
        }

        public OutputConfigurationItemVM(EmbededTerminalType realValue, string displayText)
            : this(realValue, displayText, SafetyLogicEditorVMRes.TerminalOutputConfigurationGroupCaption)
        {
        }

        public EmbededTerminalType Type { get; set; }

        public string DisplayText { get; set; }

        public string Group { get; set; }

        public override string ToString()
        {
            return DisplayText;
        }
    }
}
