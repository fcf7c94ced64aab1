namespace ZalveLia.Acf.Core.Shell
{
    using System;
    using System.Runtime.InteropServices;

    [Guid("75BFBA72-9E16-4f1b-83A5-E51BF0AB9249")]
    public interface IAcfUIShell
    {
        /// <summary>
        ///    Reports an error to the user, and displays an error message to the user in a message box.</summary>
        /// <param name="unhandledException">
        ///    [in] The unhandled application Exception that occurred.</param>
        /// <param name="sourceObject">
        ///     [in] The Object that was the source of the exception.</param>
        void ReportError(string name, Exception unhandledException, Type sourceObject = null, string helpKeyword = null);
        /// <summary>
        /// This overload reports an error from text alone, with a comment and a description, when
        /// there is no Exception.
        /// </summary>
        void ReportError(string name, string comment, string description, Type sourceObject, string helpKeyword);

        /// <summary>Reports an error to the user, and displays an error message to the user in a message box.</summary>
        /// <param name="unhandledException">[in] The unhandled application Exception that occurred.</param>
        /// <param name="sourceObject">[in] The Object that was the source of the exception.</param>
        void ReportFatalError(string name, Exception unhandledException, Type sourceObject, string helpKeyword);
        /// <summary>
        /// Both ReportFatalError overloads take the same parameters as the ReportError overloads.
        /// </summary>
        void ReportFatalError(string name, string comment, string description, Type sourceObject, string helpKeyword);
    }
}
