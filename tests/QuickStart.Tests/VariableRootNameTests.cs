using System;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using Xunit;

namespace QuickStart.Tests
{
    /// <summary>
    /// 020's VariableUtility.GetVariableRootName: the run-mode-download marking counts references
    /// per root variable (187's RmdVariableMarker), so members and elements of one variable in one
    /// POU share one root name.
    /// </summary>
    public class VariableRootNameTests
    {
        [Theory]
        [InlineData("Motor", "Motor")]
        [InlineData("Arr[3].Speed", "Arr")]
        [InlineData("S.X[2]@Main", "S@Main")]
        public void CutsMembersAndElementsAndKeepsThePou(string name, string root)
        {
            Assert.Equal(root, VariableUtility.GetVariableRootName(name));
        }

        [Fact]
        public void RejectsAnEmptyName()
        {
            Assert.Throws<ArgumentException>(() => VariableUtility.GetVariableRootName(" "));
        }
    }
}
