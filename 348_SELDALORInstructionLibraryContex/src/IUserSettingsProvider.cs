namespace SELDALOR.InstructionLibrary.Context
{
    /// <summary>
    /// IUserSettings provider by key
    /// </summary>
    public interface IUserSettingsProvider
    {
        /// <summary>
        /// Gets the user settings by key.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <returns>User settings object.</returns>
        IUserSettings GetUserSettings(string key);

        /// <summary>
        /// Gets the user settings store.
        /// </summary>
        /// <value>The user settings store.</value>
        IUserSettingsStore UserSettingsStore { get; }

        /// <summary>
        /// Adds the user settings.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="provider">The provider.</param>
        void AddUserSettings(string key, IUserSettings provider);

        /// <summary>
        /// Clears collection and also removes all backing store as well.
        /// </summary>
        void Clear();
    }
}
