/*
 * Declares building and cleaning a solution, with success flags returned, and reports the build
 * state.
 */
using System;
using System.Runtime.InteropServices;

namespace ZalveLia.Acf.Internal.Core
{
    public enum BuildState
    {
        /// <summary>
        /// Numbering starts at 1, so default(BuildState) is 0 and names no member.
        /// </summary>
        NotStarted = 1,
        InProgress,
        Done
    }

    [Guid("6255F023-9938-4582-94A3-508D6392948A")]
    public interface IAcfSolutionBuilder
    {
        BuildState SolutionBuildState { get; }
        bool BuildSolution();
        bool CleanSolution();
    }
}
