/*
 * Returns the current user's Personal (Documents) folder, the starting value for Config's two path
 * fields.
 */
namespace ZalveLia.Opc.ConfigurationInfo
{
    using System;

    internal static class EnvironmentExtension
    {
        public static string GetDefaultProjectPath()
        {
            string retValue = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            return retValue;
        }
    }
}
