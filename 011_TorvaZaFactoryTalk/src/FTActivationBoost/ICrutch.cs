using System.Linq;


namespace TorvaZa.FactoryTalk.FTActivationBoost
{
    ///
    /// This interface is net to provide the interface to a general FLEX API 
    /// responsible for talking to FlexNET 
    /// 
    public interface ICrutch
    {
        ///
        /// commit the borrow.  into the brain and elsewhere
        /// 
        /// feature to borrow
        /// version to borrow
        /// Serial number of the license
        /// userid
        /// date string expected by FlexNet for a borrow conponent of feature end time
        /// days (offset from today)
        /// hours (offset from today)
        /// flexnet path to put the license in
        void Borrow(string feature, string version, string serialNumber, string userName, string dateString, int days, int hours, string flexPath);

        ///
        /// Return a checked out floating license (borrowed) back to the pool
        /// 
        /// feature name
        /// flexNet Path to put the license back to
        /// version
        /// serial number
        /// userid
        void Return(string feature, string flexPath, string version, string serialNumber, string userName);

        /// <summary>
        /// The result is returned as text, and its format is decided by the implementer.
        /// </summary>
        string DiskVSN ();
    }
}
