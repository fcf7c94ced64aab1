/*
 * Records one shared x, y, width and height delta for a list of devices. Redo passes the deltas to
 * the screen device's bounds routine, and Undo passes their negations.
 */
using System.Collections.Generic;
using JALROTIX.PanelDeviceLibrary;
using JALROTIX.CommonLibrary.Designtime;

namespace JALROTIX.PVcScreenEditorPackage
{
  class BoundsChangedCommand : IUndoRedoCommands
  {
    List<int> m_ChangeDeviceIdList;
    int m_wOffset, m_hOffset, m_xOffset, m_yOffset;
    private ScreenDevice m_ScreenDevice;

    /// <summary>
    /// The parameters take x and y first, then width and height, in the same order as
    /// ChangeBoundsForUndoRedo.
    /// </summary>
    public BoundsChangedCommand(List<int> changeDeviceIdList, int xOffset, int yOffset, int wOffset, int hOffset, ScreenDevice screenDevice)
    {
      m_ChangeDeviceIdList = changeDeviceIdList;
      m_wOffset = wOffset;
      m_hOffset = hOffset;
      m_xOffset = xOffset;
      m_yOffset = yOffset;
      m_ScreenDevice = screenDevice;
    }

    public void Undo()
    {
      // For example, a move of x +10 with width +4 is undone with x -10, y 0, width -4, height 0.
      m_ScreenDevice.ChangeBoundsForUndoRedo(m_ChangeDeviceIdList, -m_xOffset, -m_yOffset, -m_wOffset, -m_hOffset);
    }

    public void Redo()
    {
      m_ScreenDevice.ChangeBoundsForUndoRedo(m_ChangeDeviceIdList, m_xOffset, m_yOffset, m_wOffset, m_hOffset);
    }
  }
} 
