/*
 * Records one device id with its new and previous z-order references, both nullable. Undo hands
 * the previous one to the screen's z-order routine, and Redo hands over the new one.
 */
using JALROTIX.CommonLibrary.Designtime;
using JALROTIX.PVcScreenEditorPackage;

namespace JALROTIX.PVcScreenEditorPackage
{
  class ZOrderChangedCommand : IUndoRedoCommands
  {
    int m_ChangeDeviceId;
    /// <summary>
    /// Null values are passed on unchanged.
    /// </summary>
    int? m_CurrentReference;
    int? m_OldReference;
    private ScreenDevice m_ScreenDevice;

    public ZOrderChangedCommand(int deviceId, int? currentReference, int? oldReference, ScreenDevice screenDevice)
    {
      m_ChangeDeviceId = deviceId;
      m_CurrentReference = currentReference;
      m_OldReference = oldReference;
      m_ScreenDevice = screenDevice;
    }

    public void Undo()
    {
      m_ScreenDevice.ChangeZOrderForUndoRedo(m_ChangeDeviceId, m_OldReference);
    }

    public void Redo()
    {
      m_ScreenDevice.ChangeZOrderForUndoRedo(m_ChangeDeviceId, m_CurrentReference);
    }
  }
} 
