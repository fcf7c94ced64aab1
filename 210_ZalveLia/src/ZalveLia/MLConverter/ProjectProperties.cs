/*
 * Builds the property dictionary for a conversion run, mapping fixed key strings to input file
 * paths. The source project path is always stored. Each of the four optional files (address
 * descriptions, instruction comments, rung descriptions, symbol groups) is added only when
 * File.Exists finds it, so an absent key means that file was not found. The key strings are
 * private, so other code sees them only through the returned dictionary.
 */
using System.Collections.Generic;
using System.IO;

namespace ZalveLia.MLConverter
{
    /// <summary>
    /// All the Keys in Msbuild's property.
    /// </summary>
    public static class ProjectProperties
    {
        /// <summary>
        /// Each key's text is the same as its constant's name.
        /// </summary>
        private const string SlcSourceProjectFilePath = @"SlcSourceProjectFilePath";
        private const string EasSourceProjectAddressDescriptionsFilePath = @"EasSourceProjectAddressDescriptionsFilePath";
        private const string EicSourceProjectInstructionCommentsFilePath = @"EicSourceProjectInstructionCommentsFilePath";
        private const string ErpSourceProjectRungDescriptionFilePath = @"ErpSourceProjectRungDescriptionFilePath";
        private const string EsgSourceProjectSymbolGroupsFilePath = @"EsgSourceProjectSymbolGroupsFilePath";

        public static IDictionary<string, string> ConstructProperties(
            string slcSourceProjectFilePath,
            string easSourceProjectAddressDescriptionsFilePath,
            string eicSourceProjectInstructionCommentsFilePath,
            string erpSourceProjectRungDescriptionFilePath,
            string esgSourceProjectSymbolGroupsFilePath)
        {
            // The source project entry is added with no existence check, so a null or missing path
            // still ends up in the result.
            Dictionary<string, string> result = new Dictionary<string, string>
            {
                { ProjectProperties.SlcSourceProjectFilePath,               slcSourceProjectFilePath }
            };

            // File.Exists returns false rather than throwing for null, empty or malformed paths,
            // so such an argument just leaves its key out.
            if (File.Exists(easSourceProjectAddressDescriptionsFilePath))
            {
                result.Add(ProjectProperties.EasSourceProjectAddressDescriptionsFilePath,  easSourceProjectAddressDescriptionsFilePath);
            }

            if (File.Exists(eicSourceProjectInstructionCommentsFilePath))
            {
                result.Add(ProjectProperties.EicSourceProjectInstructionCommentsFilePath,  eicSourceProjectInstructionCommentsFilePath);
            }

            if (File.Exists(erpSourceProjectRungDescriptionFilePath))
            {
                result.Add(ProjectProperties.ErpSourceProjectRungDescriptionFilePath,      erpSourceProjectRungDescriptionFilePath);
            }

            if (File.Exists(esgSourceProjectSymbolGroupsFilePath))
            {
                result.Add(ProjectProperties.EsgSourceProjectSymbolGroupsFilePath,         esgSourceProjectSymbolGroupsFilePath);
            }

            // The result holds one to five entries. For example, if only the rung-description file
            // exists, it holds two: the source project path and that file. The keys are distinct
            // constants, so Add cannot hit a duplicate.
            return result;
        }
    }
}
