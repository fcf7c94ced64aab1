/*
 * Builds a new WriteCipMessageDpiAdapter for each GetMessageAdapter call, bound to the given
 * module and its init token.
 */
#region Using directives

using LORLEVEX.Utilities;

#endregion

namespace LORLEVEX.Model.DPI.CipAccess
{
    /// <summary>
    /// Creates CIP message sends over DPI.
    /// </summary>
    internal class CipAccessLiveAdapterDpiFactory : ICipAccessLiveAdapterFactory
    {
        public IWriteCipMessageAdapter GetMessageAdapter(IDpiModuleData owner, TaskToken initToken)
        {
            return new WriteCipMessageDpiAdapter(owner, initToken);
        }
    }
}
