/*
 * Declares a contract that reads a solution file and returns its projects keyed by string.
 */
using System.Collections.Generic;

namespace SELDALOR.AutomationInterface.CcwSolutionUtilities
{
    internal interface ISolutionFileParser
    {
        IDictionary<string, SolutionProjectData> ParseSolution(string  solutionFilePath);
    }
}
