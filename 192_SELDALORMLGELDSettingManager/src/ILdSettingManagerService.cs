using System.ComponentModel;
using System.Runtime.InteropServices;

namespace SELDALOR.ILdSettingManager
{
    /// <summary>
    /// The ladder-diagram editor settings that the setting manager package serves (its options page)
    /// and that the LD editor containers read, set and persist. No file gives its GUID, so a fresh
    /// one is chosen.
    /// </summary>
    [Guid("8AF13775-D5BA-49CF-9672-E3B1E07A273A")]
    public interface ILdSettingManagerService : INotifyPropertyChanged
    {
        float SplitterBarPositionSync { get; set; }

        float SplitterBarPositionLastExpansion { get; set; }

        bool TextEditorViewVisable { get; set; }

        bool TextEditorViewDefault { get; set; }

        bool InstructionToolbarVisable { get; set; }

        bool InstructionToolbarVisableBeforeConnected { get; set; }

        void SaveSettingsToStorage();
    }
}
