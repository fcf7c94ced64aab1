/*
 * Event argument types that pass a dispatch object, a URL, or a command id with its enabled flag
 * to event handlers. NewWindow2EventArgs adds cancellation through CancelEventArgs.
 */
using System;
using System.ComponentModel;

namespace SELDALOR.PVC.vsx
{
  public class NewWindow2EventArgs : CancelEventArgs
  {
    private object ppDisp;

    public object PPDisp
    {
      get { return ppDisp; }
      set { ppDisp = value; }
    }

    /// <summary>
    /// The ref arguments are copied into fields here, so setting Cancel or PPDisp later changes
    /// only this object, not the caller's variables.
    /// </summary>
    public NewWindow2EventArgs(ref object ppDisp, ref bool cancel)
    {
      this.ppDisp = ppDisp;
      this.Cancel = cancel;
    } 
  
  }

  public class DocumentCompleteEventArgs : EventArgs
  {
    private object ppDisp;

    public object PPDisp
    {
      get { return ppDisp; }
      set { ppDisp = value; }
    }
    private object url;

    public object Url
    {
      get { return url; }
      set { url = value; }
    }
    public DocumentCompleteEventArgs(object ppDisp, object url)
    {
      this.ppDisp = ppDisp;
      this.url = url;
    }
  }

  public class CommandStateChangeEventArgs : EventArgs
  {
    private long command;
    private bool enable;

    /// <summary>
    /// Enable starts with the caller's value, but later writes to it stay in this object.
    /// </summary>
    public CommandStateChangeEventArgs(long command, ref bool enable)
    {
      this.command = command;
      this.enable = enable;
    }

    public long Command
    {
      get { return command; }
      set { command = value; }
    }

    public bool Enable
    {
      get { return enable; }
      set { enable = value; }
    }
  }
}
