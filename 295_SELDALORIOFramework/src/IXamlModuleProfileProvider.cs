namespace SELDALOR.IOFramework
{
    /// <summary>
    /// IXamlModuleProfileProvider
    /// defines the XAML profile meta information.
    /// </summary>
    public interface IXamlModuleProfileProvider : IModuleProfileProvider
    {
        /// <summary>
        /// The full name of the profile.
        /// </summary>
        string ProfileFullName { get; }
    }
}
