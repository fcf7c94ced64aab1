using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.Core.UseComm
{
    /// <summary>
    /// A creator that needs a live connection; it is initialized before CreateSampleId is called on
    /// it.
    /// </summary>
    public abstract class CommIdCreator : InitialIdCreator
    {
        /// <summary>
        /// Called to initialize this creator with the comm object it will use.
        /// </summary>
        /// <param name="comm">The connection to use.</param>
        public abstract void Initialize(IConnection comm);
    }
}
