using System;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

namespace SELDALOR.Micro800Controller
{
    /// <summary>
    /// Transaction to get the Micro800 controller's system
    /// status on connection and firing and event when the
    /// system status changes.
    /// </summary>
    public sealed class UploadSystemStatusTransaction : ScanItemTransaction
    {
        public override void Execute(Object obj)
        {
            var controller = obj as IMicro800ConnectedController;
            // A failed status upload takes the controller offline; a successful one leaves the
            // connection as it is.
            if (!controller.UploadSystemStatus())
            {
                controller.GoOffline();
            }
        }

        public override String Name
        {
            get
            {
                // The name is the class name, UploadSystemStatusTransaction.
                return this.GetType().Name;
            }
        }
    }
}
