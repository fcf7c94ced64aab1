using System.Collections.Generic;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    ///
    /// This is an interface that  allows for injecting a set of logged on users for 
    /// shared packages.
    /// 
    public interface IUserList
    {
        ///
        /// Use this to list all logged on users and exclude one
        /// 
        /// user to skip
        /// set of users (and skips the provided user)
        List<string> AllExcept(string skipUser);

        ///
        /// Gets all users logged on
        /// 
        /// set of users
        List<string> All();
    }
}
