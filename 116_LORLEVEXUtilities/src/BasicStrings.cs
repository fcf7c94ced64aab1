using System;
using System.Diagnostics;
using LORLEVEX.Utilities.Properties;

namespace LORLEVEX.Utilities
{
    /// <summary>
    /// Captions come from the localized resources on every access. Properties without the Button_
    /// prefix remove every underscore, so a caption stored as "_Save" comes back as "Save" for
    /// plain text. Button_ properties return the text as stored, keeping any underscore, which WPF
    /// treats as an access-key marker. OK, Cancel and Empty are always returned unchanged. The
    /// attribute makes the debugger step over these getters.
    /// </summary>
    [DebuggerStepThrough]
    public static class BasicStrings
    {
        /// <summary>
        /// Ok button text
        /// </summary>
        public static string OK { get { return Resources.Button_OK; } }

        /// <summary>
        /// Empty string
        /// </summary>
        public static string Empty { get { return Resources._Empty_; } }

        /// <summary>
        /// Naked add button text
        /// </summary>
        public static string Add { get { return Resources.Button_Add.Replace("_", String.Empty); } }

        /// <summary>
        /// Naked apply button text
        /// </summary>
        public static string Apply { get { return Resources.Button_Apply.Replace("_", String.Empty); } }

        /// <summary>
        /// Cancel button text
        /// </summary>
        public static string Cancel { get { return Resources.Button_Cancel; } }

        /// <summary>
        /// Naked delete button text
        /// </summary>
        public static string Delete { get { return Resources.Button_Delete.Replace("_", String.Empty); } }

        /// <summary>
        /// Naked don't save button text
        /// </summary>
        public static string DontSave { get { return Resources.Button_DontSave.Replace("_", String.Empty); } }

        /// <summary>
        /// Naked ignore button text
        /// </summary>
        public static string Ignore { get { return Resources.Button_Ignore.Replace("_", String.Empty); } }

        /// <summary>
        /// Naked move button text
        /// </summary>
        public static string Move { get { return Resources.Button_Move.Replace("_", String.Empty); } }

        /// <summary>
        /// Naked no button text
        /// </summary>
        public static string No { get { return Resources.Button_No.Replace("_", String.Empty); } }

        /// <summary>
        /// Naked retry button text
        /// </summary>
        public static string Retry { get { return Resources.Button_Retry.Replace("_", String.Empty); } }

        /// <summary>
        /// Naked save button text
        /// </summary>
        public static string Save { get { return Resources.Button_Save.Replace("_", String.Empty); } }

        /// <summary>
        /// Naked yes button text
        /// </summary>
        public static string Yes { get { return Resources.Button_Yes.Replace("_", String.Empty); } }

        /// <summary>
        /// Add button text
        /// </summary>
        public static string Button_Add { get { return Resources.Button_Add; } }

        /// <summary>
        /// Apply button text
        /// </summary>
        public static string Button_Apply { get { return Resources.Button_Apply; } }

        /// <summary>
        /// Delete button text
        /// </summary>
        public static string Button_Delete { get { return Resources.Button_Delete; } }

        /// <summary>
        /// Don't save button text
        /// </summary>
        public static string Button_DontSave { get { return Resources.Button_DontSave; } }

        /// <summary>
        /// Ignore button text
        /// </summary>
        public static string Button_Ignore { get { return Resources.Button_Ignore; } }

        /// <summary>
        /// Move button text
        /// </summary>
        public static string Button_Move { get { return Resources.Button_Move; } }

        /// <summary>
        /// No button text
        /// </summary>
        public static string Button_No { get { return Resources.Button_No; } }

        /// <summary>
        /// Retry button text
        /// </summary>
        public static string Button_Retry { get { return Resources.Button_Retry; } }

        /// <summary>
        /// Save button text
        /// </summary>
        public static string Button_Save { get { return Resources.Button_Save; } }

        /// <summary>
        /// Yes button text
        /// </summary>
        public static string Button_Yes { get { return Resources.Button_Yes; } }

        /// <summary>
        /// Abort button text
        /// </summary>
        public static string Button_Abort { get { return Resources.Button_Abort; } }

        /// <summary>
        /// Close button text
        /// </summary>
        public static string Button_Close { get { return Resources.Button_Close; } }
    }
}
