#region Using directives...

using System.Windows.Forms;
using SELDALOR.Micro800.Globalization;
using SELDALOR.UI.Framework;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;

#endregion Using directives...

namespace SELDALOR.Micro800Controller
{
  /// <summary>
  /// Check the connection is lost
  /// </summary>
  sealed public class IsConnectedTransaction : ScanItemTransaction
  {
    /// <summary>
    /// Asks the device if it's connected to anything
    /// </summary>
    public override void Execute(object obj)
    {
      // The scan item must be an IMicro800ConnectedController. Any other object makes device null,
      // and the next line would then throw.
      IMicro800ConnectedController device = obj as IMicro800ConnectedController;

      // A lost connection counts only when the device still believes it is online, so a device
      // that is already offline is not taken offline a second time.
      if (!device.IsConnected() && device.IsOnline)
      {
        // device.IsConnected should always be checked prior to invoking any workflow as actions taken
        // when the this value is false could result in damage to the controller, such as an interrupted
        // firmware update.
        device.IsConnectionLost = true;
        // Scanning stops before going offline, so this check does not fire again while the state
        // is changing.
        device.ScanManager.Stop();
        device.GoOffline();

        // According to REQ. do not show this message if the command is executed from command line
        if (!DteCommandLineFlags.IsCommandExecutedFromCommandLine)
        {
          CCWMessageBox.Show(ControllerStatusRes.ConnectionLostMessage, 
                             ControllerStatusRes.ConnectionLostCaption, 
                             MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
      }
    }

    /// <summary>
    /// Gets the Name string of this transaction
    /// </summary>
    public override string Name { get { return this.GetType().Name; } }
  }
}
