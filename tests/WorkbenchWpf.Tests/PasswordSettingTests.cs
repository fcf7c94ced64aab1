using System.Collections.Generic;
using Xunit;
using ZalveLia.Workbench.Wpf;
using ZalveLia.Workbench.Wpf.Controls;

namespace WorkbenchWpf.Tests
{
    // WPF does not run under Mono: the password dialog is followed through its view state
    // (PasswordSetting), which PasswordControl binds and 068's Isa5PasswordDialog drives.
    public class PasswordSettingTests
    {
        // The mode lays the dialog out with the texts of 297; the OK result reaches a dialog
        // listening for the "Result" property, as 068's dialog closes on it.
        [Fact]
        public void ModeLaysTheDialogOutAndTheResultIsRaisedForTheDialog()
        {
            var settings = new PasswordSetting();
            Assert.Equal("Set Password", settings.Title);
            Assert.Equal("New password:", settings.PasswordLabel);
            Assert.True(settings.IsShowingConfirmPassword);
            Assert.False(settings.IsShowingOldPassword);

            settings.Mode = PasswordModes.Change;
            Assert.Equal("Change Password", settings.Title);
            Assert.True(settings.IsShowingOldPassword);
            Assert.True(settings.IsLocked);

            var raised = new List<string>();
            settings.PropertyChanged += (s, e) => raised.Add(e.PropertyName);
            settings.Result = PasswordResult.OK;
            Assert.Contains(settings.GetPropertyName(p => p.Result), raised);
            Assert.Equal(PasswordResult.Ok, settings.Result);
        }

        // Entering a password hides the confirmation, so a mismatch is flagged only in the modes
        // that show it.
        [Fact]
        public void MismatchIsFlaggedOnlyWhileTheConfirmationIsShown()
        {
            var settings = new PasswordSetting { Password = "abc", ConfirmPassword = "abd" };
            Assert.True(settings.IsPasswordDifferent);

            settings.Mode = PasswordModes.Validate;
            Assert.Equal("Password Required", settings.Title);
            Assert.True(settings.IsShowingMessage);
            Assert.False(settings.IsPasswordDifferent);
        }
    }
}
