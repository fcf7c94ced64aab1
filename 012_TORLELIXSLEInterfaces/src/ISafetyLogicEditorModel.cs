using System;
using System.Collections.Generic;
using System.Linq;
using TORLELIX.Utility;

namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Adds the I/O and application configuration sections and extra data to the base load, save
    /// and clear operations.
    /// </summary>
    public interface ISafetyLogicEditorModel : ISafetyLogicEditorModelBase
    {
        IIOConfiguration IOConfig { get; }
        IApplicationConfigPart1 AppConfigPart1 { get; }
        IApplicationConfigPart2 AppConfigPart2 { get; }

        ISafetyConfigExtraData ExtraData { get; }
    }

    /// <summary>
    /// Operations here apply to every entry in SafetyConfigFiles together.
    /// </summary>
    public interface ISafetyLogicEditorModelBase
    {
        /// <summary>
        /// Clean up the safety configuration object
        /// </summary>
        void CleanUp();
        /// <summary>
        /// Load all the CIP config files from the model
        /// </summary>
        void LoadSafetyConfigFiles();
        /// <summary>
        /// Save all the CIP config files to the model
        /// </summary>
        void SaveSafetyConfigFiles();
        /// <summary>
        /// Clear all the CIP config files in the model
        /// </summary>
        void ClearSafetyConfigFiles();

        /// <summary>
        /// Event of the safety config data changed
        /// </summary>
        event EventHandler<EventArgs> SafetyConfigDataChanged;

        /// <summary>
        /// Raised when IsSLEDirty changes; the argument carries the new dirty state.
        /// </summary>
        event EventHandler<BoolEventArgs> SLEDirtyChanged;
        /// <summary>
        /// Settable so a save or load can reset the unsaved-changes flag.
        /// </summary>
        bool IsSLEDirty { get; set; }

        /// <summary>
        /// All the safety config files
        /// </summary>
        List<ISafetyLogicEditorFileConfig> SafetyConfigFiles { get; }
    }

    // Safety Configuration file resource
    public interface ISafetyLogicEditorFileConfig
    {
        /// <summary>
        /// Key naming the CIP file this entry reads from and writes to.
        /// </summary>
        string CipFileKey { get; }
        byte[] ConfigData { get; set; }
        /// <summary>
        /// Save the config data to the CIP file in the model
        /// </summary>
        void SaveToCipFile();
        /// <summary>
        /// Replaces ConfigData with the contents of the CIP file.
        /// </summary>
        void LoadFromCipFile();
        void ClearConfigData();

        /// <summary>
        /// Returns false when the data is invalid, with the reason in msg.
        /// </summary>
        bool Verify(out string msg);
    }
}
