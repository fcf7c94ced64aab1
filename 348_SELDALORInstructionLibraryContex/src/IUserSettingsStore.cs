namespace SELDALOR.InstructionLibrary.Context
{
    using System.Collections.Generic;
    using SELDALOR.InstructionLibrary.Context.SettingsStore;

    /// <summary>
    /// Interface for storing user settings
    /// </summary>
    public interface IUserSettingsStore
    {
        /// <summary>
        /// Load user settings from source
        /// </summary>
        void LoadSettings();

        /// <summary>
        /// Save user settings to source
        /// </summary>
        void SaveSettings();

        /// <summary>
        /// Get favorite instructions
        /// </summary>
        /// <returns>list of instructions</returns>
        List<string> GetFavoriteInstructions(string moniker);

        /// <summary>
        /// Set favorite instructions
        /// </summary>
        /// <param name="favorites">list of favorite instructions to save</param>
        void SetFavoriteInstructions(string moniker, List<string> favorites);

        /// <summary>
        /// Get instruction catetories
        /// </summary>
        /// <returns>list of categories</returns>
        List<InstructionCategory> GetInstructionCatetories(string moniker);

        /// <summary>
        /// Set instruction categoreis
        /// </summary>
        /// <param name="categories">list of instruction categories</param>
        void SetInstructionCatetories(string moniker, List<InstructionCategory> categories);
    }
}
