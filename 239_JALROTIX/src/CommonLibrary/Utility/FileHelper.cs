using System;

using JALROTIX.CommonLibrary;

using Microsoft.Win32;
using JALROTIX.PVcGlobalDataService.Interfaces;

namespace JALROTIX.CommonLibrary.Utility
{
    /// <summary>
    /// Abstracts the global service lookup behind an interface, so callers depend on this interface
    /// instead of calling the shell directly.
    /// </summary>
    public interface IVisualStudioShell
    {
        object GetGlobalService(Type t);
    }

    /// <summary>
    /// Idle is 0 and is the default value. The two completed states are kept separate from Error,
    /// which is 1.
    /// </summary>
    public enum ActionStatus : int
    {
        /// <summary>
        /// The idle
        /// </summary>
        Idle = 0,


        /// <summary>
        /// The error
        /// </summary>
        Error = 1,


        /// <summary>
        /// The ready
        /// </summary>
        Ready = 2,


        /// <summary>
        /// The completed error
        /// </summary>
        CompletedError = 3,


        /// <summary>
        /// The completed ok
        /// </summary>
        CompletedOK = 4
    }
}
