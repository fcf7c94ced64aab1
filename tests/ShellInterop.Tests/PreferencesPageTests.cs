using System;
using System.ComponentModel;
using JALROTIX.PVcShellInterop;
using SELDALOR.ShellInterop;
using Xunit;

// The options pages themselves (DialogPage) need the IDE shell, which does not run under Mono:
// these tests go through the page classes' own static and descriptor logic.
public class PreferencesPageTests
{
    [Fact]
    public void PreferencesPropertyGridShowsNamesFromTheResourceTable()
    {
        var folder = new SELDALOR.ShellInterop.LocalizedPropertyDescriptor(TypeDescriptor.GetProperties(typeof(CCWPreferencesDialog))["DefaultProjectFolder"]);
        Assert.Equal("Default project folder", folder.DisplayName);
        Assert.Equal("The folder where new projects are created.", folder.Description);
        Assert.Equal("Folders", folder.Category);
        Assert.Equal(string.Empty, CCWPreferencesDialog.LocalizedString("NoSuchKey"));
    }

    [Fact]
    public void FolderSettingExpandsOnlyAMyDocumentsHeader()
    {
        var documents = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
        Assert.Equal(documents + @"\CCW", CCWPreferencesDialogUtility.ReplaceSpecialFolder(@"%MyDocuments%\CCW"));
        Assert.Equal(@"%Temp%\CCW", CCWPreferencesDialogUtility.ReplaceSpecialFolder(@"%Temp%\CCW"));
        Assert.Equal(@"C:\My Projects", CCWPreferencesDialogUtility.ReplaceSpecialFolder(@"C:\My Projects"));
    }

    [Fact]
    public void PVcPreferencesCategoryComesFromItsResourceTable()
    {
        Assert.Equal("Synchronize tag names", PVcPreferencesDialog.LocalizedString("SyncTagName"));
        Assert.Equal("Datalog", PVcPreferencesDialog.LocalizedString("PreferencesDatalog"));
    }
}
