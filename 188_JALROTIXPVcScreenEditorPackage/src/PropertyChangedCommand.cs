/*
 * Holds one property name with its new and old values for a set of devices. Redo sends the new
 * value and Undo the old one to the screen device's panel property routine.
 */
using System.Collections.Generic;
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.PanelDeviceLibrary;
using JALROTIX.PVcScreenEditorPackage;

namespace JALROTIX.PVcScreenEditorPackage
{
  class PropertyChangedCommand : IUndoRedoCommands
  {
    List<int> m_ChangeDeviceIdList;
    string m_PropertyName;
    object m_PropertyValue;
    object m_OldPropertyValue;
    private ScreenDevice m_ScreenDevice;

    public PropertyChangedCommand(List<int> deviceIdList, string propName, object propValue, object oldPropValue, ScreenDevice screenDevice)
    {
      // Copied, so later changes to the caller's list do not alter which devices undo and redo act
      // on.
      m_ChangeDeviceIdList = new List<int>(deviceIdList);
      m_PropertyName = propName;
      m_PropertyValue = propValue;
      m_OldPropertyValue = oldPropValue;
      m_ScreenDevice = screenDevice;
    }

    public void Undo()
    {
      m_ScreenDevice.ChangePanelDevicePropertyForUndoRedo(m_ChangeDeviceIdList, m_PropertyName, m_OldPropertyValue);
    }

    public void Redo()
    {
      m_ScreenDevice.ChangePanelDevicePropertyForUndoRedo(m_ChangeDeviceIdList, m_PropertyName, m_PropertyValue);
    }
  }
} 
