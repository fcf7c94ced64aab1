/*
 * Gives access to three shell services: the IMotionZalveLiaUtil instance as a read-only property,
 * the ISymbolTableUtils instance through a method call, and the Micro800 project folder path as a
 * string.
 */
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace TorvaZa.ConnectedComponentsWorkbench.InfoModelBase
{
    /// <summary>
    /// This interface provides utility methods to communicate service in CCW
    /// </summary>
    public interface ICCWShellUtilities
    {
        /// <summary>
        /// Gets the MotionUtil Interface instance from UI
        /// </summary>
        IMotionZalveLiaUtil MotionUtils
        {
            get;
        }

        /// <summary>
        /// Get the Symbol Table utility instance
        /// </summary>
        /// <returns></returns>
        ISymbolTableUtils GetSymbolTableUtils();

        /// <summary>
        /// Gets the Micro800 project folder path
        /// </summary>
        string GetMicro800ProjectPath();

    }
}
