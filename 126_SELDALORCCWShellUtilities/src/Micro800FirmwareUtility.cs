using System.Diagnostics.Contracts;

namespace SELDALOR.CCWShellUtilities
{
    public static class Micro800FirmwareUtility
    {
        /// <summary>
        /// TargetName: Micro830/Micro830-Revision1
        /// ProjectRevisionNumber: Minor Revision number of the firmware. 1 - Default Value when the target name is empty
        /// </summary>
        /// <param name="targetName"></param>
        /// <returns></returns>
        public static int GetProjectRevisionFromTargetName(string targetName)
        {
            // Empty, null or whitespace-only target names give revision 1. Otherwise the result
            // comes from the last character of the name and is always in the range 0 to 31.
            if (string.IsNullOrWhiteSpace(targetName))
            {
                return 1;
            }

            int revisionSuffix = targetName[targetName.Length - 1];
            return revisionSuffix % 32;
        }
    }
}
