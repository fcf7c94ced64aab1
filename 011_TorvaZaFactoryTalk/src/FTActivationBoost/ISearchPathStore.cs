using System.Linq;
using TorvaZa.FactoryTalk.FTACommon;

namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    ///
    /// PathCacheStore defines the interface for database changes made during the FLEXImplementation
    /// call of the FLEXControl interface.
    /// 
    internal interface ISearchPathStore
    {
        ///
        /// Reads the current path cache into memory and returns
        /// it as a FTAS2.Data loaded PathList.  
        /// Note:  The PathInfo read from STR storage is stored as "*" containing
        /// other files, so it needs to be unpacked into the component paths. 
        /// 
        /// 
        PathList Read();

        ///
        /// Writes to STR from the PathList
        /// 
        /// the PathList
        void Write(PathList list);

        /// <summary>
        /// Its contract is not stated here; it should be taken as separate from Read and Write.
        /// </summary>
        void Refresh();
    }
}
