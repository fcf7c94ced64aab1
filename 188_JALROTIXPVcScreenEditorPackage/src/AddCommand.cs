/*
 * Records the ids of devices just added to a screen: Undo hands them to the screen device's delete
 * routine and Redo to its recreate routine.
 */
using System.Collections.Generic;
using JALROTIX.CommonLibrary.Designtime;

namespace JALROTIX.PVcScreenEditorPackage
{
  class AddCommand : IUndoRedoCommands
  {
    private List<int> m_AddDeviceIds;
    private ScreenDevice m_ScreenDevice;

    public AddCommand(List<int> deviceIds, ScreenDevice screenDevice)
    {
      m_ScreenDevice = screenDevice;
      // The list is kept as passed, not copied.
      m_AddDeviceIds = deviceIds;
    }

    public void Undo()
    {
      m_ScreenDevice.DeletePanelDevicesForUndoRedo(m_AddDeviceIds);
    }

    public void Redo()
    {
      m_ScreenDevice.RecreatePanelDevicesForUndoRedo(m_AddDeviceIds);
    }
  }
}
