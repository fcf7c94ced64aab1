/*
 * Defines a Tools Options dialog page with one boolean setting, PromptForAssociation. The setting
 * defaults to true, and listeners are notified through PropertyChanged each time it is set.
 */
using System;
using System.Runtime.InteropServices;
using System.ComponentModel;

using Microsoft.VisualStudio.Shell;

namespace ZalveLia.Workbench.Vsx.ToolsOptions
{
  [ComVisible (true)]
  [ClassInterface (ClassInterfaceType.AutoDual)]
  [Guid("374a505d-0cde-388a-80c3-1ca809115cb9")]
  [CLSCompliant(false)]
  public class InterruptsSettingsPage : DialogPage, INotifyPropertyChanged
  {
    #region Public
    public InterruptsSettingsPage ()
      : base ()
    {
      // Assigns the default through the property setter, so PropertyChanged is raised. No handler
      // can be attached during construction, so nobody receives this notification.
      SetDefaultValues ();
    }
    #endregion

    #region INotifyPropertyChanged memebers
    public event PropertyChangedEventHandler PropertyChanged;
    #endregion

    #region Public properties
    [OptionGlobalization.Category ("OptionInterruptsPromptAssociationCategory")]
    [OptionGlobalization.DisplayName ("OptionInterruptsPromptAssociationDisplayName")]
    [OptionGlobalization.Description ("OptionInterruptsPromptAssociationDescription")]
    public bool PromptForAssociation
    {
      get
      {
        return _fPromptForAssociation;
      }
      set
      {
        _fPromptForAssociation = value;
        // Notifies on every assignment, even when the value is unchanged.
        NotifyPropertyChanged ("PromptForAssociation");
      }
    }
    #endregion

    #region Private
    void NotifyPropertyChanged (string info)
    {
      // The null check skips raising the event when no handler is attached.
      if (PropertyChanged != null)
      {
        PropertyChanged (this, new PropertyChangedEventArgs (info));
      }
    }
    bool _fPromptForAssociation;
    void SetDefaultValues ()
    {
      PromptForAssociation = true;
    }
    #endregion
  }
}
