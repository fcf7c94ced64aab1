using SELDALOR.CCWShellUtilities;
using SELDALOR.Framework.Types;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using Xunit;

namespace ObviFen.Tests
{
    /// <summary>
    /// Picking a variable of the open project (020's variable utilities, as the controller editor's
    /// pages call them): the workbench package's variable selector opens on the project's resource.
    /// </summary>
    public class VariableSelectorTests
    {
        [Fact]
        public void TheSelectorOpensOnTheProjectsResourceAndCancelChoosesNothing()
        {
            string name = "unset", type = "unset";
            ZalveLia_RESULT result = Ide.Run(project => VariableUtility.SelectVariableFromDictionary(Micro800Utility.GetMicro800Resource(), out name, out type),
                Ide.AcfPackage, "ZalveLiaWorkbenchVsx.dll");

            Assert.Contains("window opened: Form \"Variable Selector\"", Ide.Shell); // closed by the shell, as Cancel
            Assert.Equal(ZalveLia_RESULT.ERROR, result);
            Assert.Null(name);
        }
    }
}
