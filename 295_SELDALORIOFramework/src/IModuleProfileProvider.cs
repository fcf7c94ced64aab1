namespace SELDALOR.IOFramework
{
    /// <summary>
    /// IModuleProfileProvider
    /// defines the profile meta information.
    /// </summary>
    public interface IModuleProfileProvider
    {
        /// <summary>
        /// The root path of profile.
        /// </summary>
        string ProfileDirectory { get; }
    }
}
