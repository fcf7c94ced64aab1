using System;
using System.Runtime.InteropServices;

namespace ZalveLia.Acf.Core.Diagnostics
{
    /// <summary>
    /// <see cref="IAcfUIShell"/> represents the port (in PORT&amp;ADAPTER
    /// terms) for (UI) error reporting.
    /// </summary>
    [Guid("75BFBA72-9E16-4f1b-83A5-E51BF0AB9249")]
    [CLSCompliant(false)]
    public interface IAcfUIShell
    {
        /// <summary>
        /// Sets the error info.
        /// </summary>
        /// <returns>The error info.</returns>
        /// <param name="hr">Hr.</param>
        /// <param name="pszDescription">Ps zdescription.</param>
        /// <param name="dwReserved">Dw reserved.</param>
        /// <param name="pszHelpKeyword">Ps help keyword.</param>
        /// <param name="pszSource">Ps source.</param>
        int SetErrorInfo(int hr, string pszDescription, uint dwReserved, string pszHelpKeyword, string pszSource);
        /// <summary>
        /// Reports the error info.
        /// </summary>
        /// <returns>The error info.</returns>
        /// <param name="hr">Hr.</param>
        int ReportErrorInfo(int hr);
    }
}
