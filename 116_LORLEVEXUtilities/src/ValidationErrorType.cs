using System;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Flags may be combined. All sets every bit, so All &amp; mask returns the mask for any mask.
    /// </summary>
    [Flags]
    public enum ValidationErrorType : uint
    {
        /// <summary>
        /// Used to indicate that there is no error.
        /// </summary>
        None = 0x00000000,

        /// <summary>
        /// Used to indicate that the state of something is not on disk.
        /// </summary>
        Saved = 0x00000001,

        /// <summary>
        /// Used to indicate that something that doesn't pass marshalling 
        /// requirements (i.e. a string is too long for int16) or that 
        /// write permission is not granted.
        /// </summary>
        Write = 0x00000002,

        /// <summary>
        /// Stuff that happens all the time, like a string is the wrong 
        /// format mid-entry, but shouldn't be used too much. No white 
        /// screens of death.
        /// </summary>
        MidEdit = 0x00000004,

        /// <summary>
        /// Literally an "All" value for use with masks.
        /// </summary>
        All = 0xFFFFFFFF,

        // The masks that the model layer passes to pick the errors that concern it, from the
        // errors that block a write up to every error while a value is still being edited.
        NoConcern = None,
        BlockingValidation = Write,
        Preferred = Write,
        ModableValidation = Write | Saved,
        Possible = MidEdit,
        ReModableValidationOrConversion = Write | Saved | MidEdit,
    }
}
