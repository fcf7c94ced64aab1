using System;

namespace LORLEVEX.Model.Core
{
    /// <summary>
    /// The options for SetLiveData.
    /// </summary>
    [Flags]
    public enum SetLiveDataOptions : uint
    {
        /// <summary>
        /// No options.
        /// </summary>
        None = 0,
        /// <summary>
        /// If slot is offline and there is no database data, skip.
        /// </summary>
        SkipMissingData = 1 << 0,
        /// <summary>
        /// Module iuxml only: Require value be already default or database.
        /// Note: this is used for historical information only and so may not be saved in the
        /// saved module data. A call to this method that loads the modified default data
        /// will indeed not exercise this option. It instead marks as explicit all default data
        /// that is loaded.
        /// </summary>
        SkipMissingIfSelfDefault = 1 << 1,
    }
}
