using System;
using System.Linq;
using SELDALOR.AutomationInterface.Types;

namespace SELDALOR.AutomationInterface.GraphicTerminal.Types
{
    /// <summary>
    /// Finds the single graphic terminal project of a solution.
    /// </summary>
    public static class CcwSolutionGraphicTerminalExtension
    {
        /// <summary>
        /// The first graphic terminal project, or null when the solution has none.
        /// </summary>
        public static ICcwGraphicTerminalProject GetGraphicTerminalProject(this ICcwSolution solution)
        {
            if (solution == null)
            {
                throw new ArgumentNullException("solution", "Solution cannot be null.");
            }

            return solution.Projects?.OfType<ICcwGraphicTerminalProject>().FirstOrDefault();
        }
    }
}
