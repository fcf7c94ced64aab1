/*
 * A Visual Studio error-list task that also records a slot index and an error message.
 */
using Microsoft.VisualStudio.Shell;
using TORLELIX.ModelInterface;

namespace TORLELIX.ModuleExtensionInterface
{
    public class PluginErrorTask : ErrorTask, IErrorTask
    {
        public int SlotIndex { get; set; }

        public string ErrorMsg { get; set; }
    }
}
