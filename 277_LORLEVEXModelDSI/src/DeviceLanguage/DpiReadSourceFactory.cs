using System.Linq;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DSI.DeviceLanguage
{
    /// <summary>
    /// the factory for DPI Read sources
    /// </summary>
    public class DpiReadSourceFactory: IReadSourceFactory
    {
        #region IReadSourceFactory Members

        /// <summary>
        /// creates the read source for the language value from DPI
        /// </summary>
        /// <param name="owner">the language value</param>
        /// <returns>the read source</returns>
        public IReadable GetLanguageReader(IDsiLanguageValue owner)
        {
            // Assumes the owner's manager is an IDataManager; any other manager makes this cast
            // throw.
            return new DeviceLanguageLanguageDpiAdapter(owner, ((IDataManager)owner.Manager).Connection);
        }

        #endregion
    }

}
