using System.Collections.Generic;
using System.Linq;
using SELDALOR.CrossReferenceBrowserPackage;
using Xunit;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Workbench.Controls;

namespace ObviFen.Tests
{
    /// <summary>
    /// A POU's name as its parameter info and block info show it (096's WbPouAdditionalInfo): the
    /// display-name mapper that the shell's component model exports names it after the display
    /// theme, and the "1 gain" operator MOV.
    /// </summary>
    public class DisplayNameTests
    {
        private static IAcfPouDefinition Pou(string name)
        {
            // A POU of the open project: its services are the shell's.
            return InterfaceFake<IAcfPouDefinition>.With(new Dictionary<string, object> { { "Name", name }, { "GetService", AcfShell.ComponentModel } });
        }

        [Fact]
        public void TheGainOperatorIsShownAsMovAndOtherPousByTheirNames()
        {
            string[] names = Ide.Run(project => new[] { "1 gain", "Neg" }.Select(name => new WbPouAdditionalInfo(Pou(name)).DisplayName).ToArray(), Ide.AcfPackage);

            Assert.Equal(new[] { "MOV", "Neg" }, names);
        }

        [Fact]
        public void TheCrossReferencesShowTheGainOperatorAsMovAndNoDisplayNameForAnUnmappedOne()
        {
            // The cross-reference browser's package, started after 205, takes the mapper from its component model.
            string[] names = Ide.Run(project => new[] { "1 gain", "Neg" }.Select(new CcwCrossReferenceDisplayNameService().GetDisplayName).ToArray(),
                Ide.AcfPackage, "SELDALOR.CrossReferenceBrowserPackage.dll");

            Assert.Equal(new[] { "MOV", "" }, names);
        }
    }
}
