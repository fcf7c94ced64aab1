using LORLEVEX.Utilities;

namespace LORLEVEX.Model.DPI.CipAccess
{
    /// <summary>
    /// A factory that creates a cip message interface that is specific to a job thread.
    /// </summary>
    public interface ICipAccessLiveAdapterFactory
    {
        /// <summary>
        /// creates a cip write message adapter used on a job thread
        /// </summary>
        /// <param name="owner">the module that owns the adapter</param>
        /// <param name="initToken">the token of the job thread</param>
        IWriteCipMessageAdapter GetMessageAdapter(IDpiModuleData owner, TaskToken initToken);
    }
}
