using System;

namespace LORLEVEX.Utilities.ComMfc
{
    /// <summary>
    /// Marked as flags, so members may be combined. Default is zero and cannot be tested with
    /// HasFlag.
    /// </summary>
    [Flags]
    public enum CommitFlags:uint
    {
        /// <summary>
        /// Commit the changes naively. If another commit happened since this 
        /// stream was created, then all those changes are overwritten.
        /// </summary>
        Default = 0,

        /// <summary>
        /// Overwrite all changes in the storage.
        /// </summary>
        Overwrite = 1,
        /// <summary>
        /// Only commit changes if the committing stream is current. This 
        /// should be used only for changes to elements which nobody else
        /// should ever have touched.
        /// </summary>
        OnlyIfCurrent = 2,

        // T be used when the client doesn't wish to wait 
        // for the docfile to be fully committed to disk,
        // but does not want to conduct a full, 
        // two-phase commit either.  
        // Currently, this only effects transacted 
        // DocFiles, which can then form their own 
        // dependencies on their changes being 
        // committed to their parents.  If not use
        // the default behavior will be used, which
        // is backward compatible.
        DangerouslyCommitMerelyToDiskCache = 4,

        /// <summary>
        /// Values 1, 2, 4 and 8 are single bits and can be combined.
        /// </summary>
        Consolidate = 8,
    }
}
