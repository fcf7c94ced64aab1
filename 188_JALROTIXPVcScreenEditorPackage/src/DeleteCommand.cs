/*
 * The mirror of the add command: Redo deletes the recorded device ids through the screen device,
 * and Undo recreates them from the same list.
 */
using System.Collections.Generic;
using JALROTIX.CommonLibrary.Designtime;

namespace JALROTIX.PVcScreenEditorPackage
{
  class DeleteCommand : IUndoRedoCommands
  {
    List<int> m_DeleteDeviceIds;
    private ScreenDevice m_ScreenDevice;

    public DeleteCommand(List<int> deviceIds, ScreenDevice screenDevice)
    {
      // Stored by reference, like the add command.
      m_DeleteDeviceIds = deviceIds;
      m_ScreenDevice = screenDevice;
    }

    public void Undo()
    {
      m_ScreenDevice.RecreatePanelDevicesForUndoRedo(m_DeleteDeviceIds);
    }

    public void Redo()
    {
      m_ScreenDevice.DeletePanelDevicesForUndoRedo(m_DeleteDeviceIds);
    }
  }
}
