namespace LORLEVEX.Model.DSI.DeviceLanguage
{
    /// <summary>
    /// Provides read-sources to DSI Device Language components.
    /// </summary>
    public interface IReadSourceFactory
    {
        /// <summary>
        /// Returns a record of the users current product language from the
        /// device for later caching and language translations.
        /// </summary>
        /// <param name="owner">The owning class that the 
        /// reader has been requested for.</param>
        /// <returns>A record containing the user's current product language.
        /// </returns>
        Core.IReadable GetLanguageReader(
            IDsiLanguageValue owner);
    }
}
