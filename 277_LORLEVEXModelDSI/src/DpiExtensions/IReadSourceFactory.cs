namespace LORLEVEX.Model.DSI.DpiExtensions
{
    using Core;

    /// <summary>
    /// Provides intances of <see cref="Core.IReadSource"/>.
    /// </summary>
    public interface IReadSourceFactory
    {
        /// <summary>
        /// Gets a reader for
        /// <see cref="IDsiDpiExtensionsClass.UserText"/>.
        /// </summary>
        /// <param name="owner">The object containing the
        /// value record that this reads into.</param>
        /// <returns>A new instance of the reader.</returns>
        IWritable<string> GetUserTextReaderWriter(
            IDsiUserText owner);
    }
}
