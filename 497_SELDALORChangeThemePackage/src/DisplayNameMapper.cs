using System.ComponentModel.Composition;
using ZalveLia.Workbench.DisplayNameMapper.Internal;
using ZalveLia.Workbench.DisplayNameMappingSetProvider.Internal;

namespace SELDALOR.ChangeThemePackage
{
    /// <summary>
    /// The display names of the current theme, exported to the shell's component model for the
    /// workbench (a POU's or a block's name) and the cross references: a name maps to the one the
    /// theme shows for it (InstructionBlockMapping), and the "1 gain" operator, which the theme
    /// leaves unnamed, to MOV, as the ladder editor shows it.
    /// </summary>
    [Export(typeof(IWbDisplayNameMapper))]
    [Export(typeof(IWbDisplayNameMappingSetProvider))]
    public class DisplayNameMapper : IWbDisplayNameMapper, IWbDisplayNameMappingSetProvider
    {
        private const string GainOperator = "1 gain";

        public IWbDisplayNameMapping GetDisplayNameMapping(string name)
        {
            string displayName;
            if (name == null || !new DisplayThemeManager().InstructionBlockMapping.TryGetValue(name, out displayName))
            {
                displayName = name == GainOperator ? "MOV" : null;
            }
            return displayName == null ? null : new Mapping(displayName);
        }

        private sealed class Mapping : IWbDisplayNameMapping
        {
            public Mapping(string displayName)
            {
                DisplayName = displayName;
            }

            public string DisplayName { get; private set; }
        }
    }
}
