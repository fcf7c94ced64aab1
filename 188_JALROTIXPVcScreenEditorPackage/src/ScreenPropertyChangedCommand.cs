/*
 * The screen-level counterpart of the panel property command. It keeps one property name with its
 * new and old values and sends the old one on Undo and the new one on Redo to the screen property
 * routine, with no device ids involved.
 */
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.PanelDeviceLibrary;
using JALROTIX.PVcScreenEditorPackage;

namespace JALROTIX.PVcScreenEditorPackage
{
  class ScreenPropertyChangedCommand : IUndoRedoCommands
  {
    string m_PropertyName;
    object m_PropertyValue;
    object m_OldPropertyValue;
    private ScreenDevice m_ScreenDevice;

    public ScreenPropertyChangedCommand(string propName, object propValue, object oldPropValue, ScreenDevice screenDevice)
    {
      m_PropertyName = propName;
      m_PropertyValue = propValue;
      m_OldPropertyValue = oldPropValue;
      m_ScreenDevice = screenDevice;
    }

    public void Undo()
    {
      m_ScreenDevice.ChangeScreenPropertyForUndoRedo(m_PropertyName, m_OldPropertyValue);
    }

    public void Redo()
    {
      m_ScreenDevice.ChangeScreenPropertyForUndoRedo(m_PropertyName, m_PropertyValue);
    }
  }
} 
