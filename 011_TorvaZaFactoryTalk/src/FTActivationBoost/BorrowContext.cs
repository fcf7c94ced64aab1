using System.Linq;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    ///
    /// This class is used to explain the requester's intent when they make a borrow request 
    /// from code.  It basically tells us what originated the request.  
    /// 
    public enum BorrowContext
    {
        ///
        /// If we don't know who is originating the request, this will be the tag used.
        /// 
        Unknown = 0,
        ///
        /// Set to "User" when this was an "as user" transaction.
        /// 
        User = 1,
        ///
        /// Set to "System" when this was an "as system" transaction.
        /// 
        System = 2,
        ///
        /// Set to "Shared" when this was an "as shared" transaction.
        /// 
        Shared = 3
    }
}
