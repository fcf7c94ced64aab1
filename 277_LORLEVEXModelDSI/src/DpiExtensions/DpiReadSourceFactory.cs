/*
 * Supplies the read/write source for a module's user text: a UserTextDpiAdapter bound to the owner
 * and to the connection of the owner's manager.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI;
using LORLEVEX.Model.DPI.Config;
using LORLEVEX.Model.DSI.DeviceInfo;
using LORLEVEX.Model.DSI.DpiExtensions;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DSI.DpiExtensions
{
    internal class DpiReadSourceFactory : IReadSourceFactory
    {
        #region IReadSourceFactory Members
        public IWritable<string> GetUserTextReaderWriter(IDsiUserText owner)
        {
            return new UserTextDpiAdapter(owner, owner.Manager.Connection);
        }
        #endregion
    } // class
} // namespace
