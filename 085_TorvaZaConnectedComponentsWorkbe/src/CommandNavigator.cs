/*
 * Runs a shell menu command given its name and ID. It does this only when the name is non-empty
 * and a shell utilities provider is registered. The provider is only checked, never used directly.
 */
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace TorvaZa.ConnectedComponentsWorkbench.BuildTask
{
    /// <summary>
    /// A navigation utility
    /// </summary>
    public static class CommandNavigator
    {
        public static void NavigateTo(string command, int commandID)
        {
            if(!string.IsNullOrEmpty(command) && CCWSingleton.Instance.GetServiceProvider(CCWSingleton.Provider_CCWShellUtilities) is ICCWShellUtilities)
            {
                object arg1 = null;
                object arg2 = null;

                // Both arguments are passed in as null, and anything the command writes back into
                // them is ignored.
                DTECommandsUtility.ExecuteShellMenuCommand(command, commandID, ref arg1, ref arg2);
            }
        }
    }

}
