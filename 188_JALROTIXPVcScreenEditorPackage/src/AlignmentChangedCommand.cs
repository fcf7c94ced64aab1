/*
 * Keeps lists of alignment offsets keyed by device id. Redo applies them as given, and Undo
 * applies a copy with every offset negated.
 */
using System.Collections.Generic;
using System.Linq;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.PanelDeviceLibrary;

namespace JALROTIX.PVcScreenEditorPackage
{
  class AlignmentChangedCommand : IUndoRedoCommands
  {
    Dictionary<int, List<int>> m_DeviceOffsetList;
    private ScreenDevice m_ScreenDevice;

    public AlignmentChangedCommand(Dictionary<int, List<int>> deviceOffsetList, ScreenDevice screenDevice)
    {
      m_DeviceOffsetList = deviceOffsetList;
      m_ScreenDevice = screenDevice;
    }

    public void Undo()
    {
      // For example {5: [3, -2]} becomes {5: [-3, 2]}; the stored dictionary itself is not
      // changed.
      m_ScreenDevice.ChangeAlignmentPropertyForUndoRedo(m_DeviceOffsetList.ToDictionary(x => x.Key, x => x.Value.Select(y=>-y).ToList()));
    }

    public void Redo()
    {
      m_ScreenDevice.ChangeAlignmentPropertyForUndoRedo(m_DeviceOffsetList);
    }
  }
} 
