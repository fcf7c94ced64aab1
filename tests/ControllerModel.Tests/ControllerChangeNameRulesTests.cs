using System.Globalization;
using System.Windows.Controls;
using TorvaZa.ConnectedComponentsWorkbench.ControllerChange;
using Xunit;

namespace ControllerModel.Tests
{
    /// <summary>
    /// The controller-change dialog's rules for the new project and controller names (315), the
    /// cases that need no open solution.
    /// </summary>
    public class ControllerChangeNameRulesTests
    {
        static ValidationResult Check(ValidationRule rule, string name)
        {
            return rule.Validate(name, CultureInfo.InvariantCulture);
        }

        // The job: each bad name fails on its own rule, with that rule's message.
        [Fact]
        public void BadProjectAndControllerNamesAreRefused()
        {
            var project = new ProjectNameValidators { ProjectName = "Line1" };
            Assert.Equal("Project Name cannot be empty.", Check(project, "   ").ErrorContent);
            Assert.Equal("Project Name cannot contain special characters: \\/:*?\"<>|", Check(project, "Line:2").ErrorContent);
            Assert.Equal("Project Name should be different from existing projects.", Check(project, "Line1").ErrorContent);

            var controller = new ControllerNameValidators();
            Assert.Equal("Target Controller cannot be empty.", Check(controller, "").ErrorContent);
            Assert.False(Check(controller, "Micro 850").IsValid);
            Assert.False(Check(controller, "Micro850?").IsValid);
        }
    }
}
