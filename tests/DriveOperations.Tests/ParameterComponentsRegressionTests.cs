using System.Linq;
using LORLEVEX.Model.DSI;
using LORLEVEX.Model.DSI.FileGroups;
using LORLEVEX.Model.Core;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.CustomGroup;
using LORLEVEX.ParameterComponents.DeviceObjects.Parameter.Interfaces;
using Xunit;

namespace DriveOperations.Tests
{
    /// <summary>
    /// The custom group editor of the parameter components (part 023) on a DSI drive file.
    /// </summary>
    [Collection("Drive files with groups")]
    public class ParameterComponentsRegressionTests
    {
        private readonly DriveFilesWithGroups m_files;

        public ParameterComponentsRegressionTests(DriveFilesWithGroups files)
        {
            m_files = files;
        }

        [Fact]
        public void AFilterThatRefusesOneOfSeveralSelectedParametersRefusesTheAdd()
        {
            using (INode node = m_files.Load(m_files.DsiFile))
            {
                IDsiGroupItem custom = ((IDsiModule)node.PrimaryModule).Data.GetValue<IDsiFileGroupsClass>().Files.Values.Single().Groups.Values.Last();
                var editor = new CustomGroupViewModel();
                editor.Initialize(custom, (IParametersHelper)null);
                editor.AddCommand.CanExecuteTargets += number => number != 1;

                // Parameter 1 is refused, parameter 3 after it is accepted.
                var selection = editor.AllFilteredItems.Where(i => i.Number == 1 || i.Number == 3).Cast<object>().ToList();
                Assert.Equal(2, selection.Count);
                Assert.False(editor.AddCommand.CanExecute(selection));
            }
        }
    }
}
