using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZalveLia.Acf.VsxBase.Shell;
using log4net;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell;

namespace ZalveLia.Acf.Core.Shell
{
  /// <summary>my acf ToolWindowPane</summary>
  [System.Runtime.InteropServices.ComVisible(true)]
  public abstract class AcfVsxToolWindowPane<TUsrCtrl> :

      ToolWindowPane, IMouseWheelHelper where TUsrCtrl : AcfVsxUserControl, new()

  {
    /// <summary>Implementation of IMenuCommandService</summary>
    private System.ComponentModel.Design.IMenuCommandService                   nestedMenuCommandService;

    protected System.ComponentModel.Container                                  _container;

    /// <summary>UserControl to display in the tool window</summary>
    protected TUsrCtrl                                                         _control;

    /// <summary>UserControl used in the window</summary>
    public TUsrCtrl Control
    {
      get
      {
        return _control;
      }
      set
      {
        this._control = value;
      }
    }

    private WindowPaneHelper _helper;

    /// <summary>Initializes a new instance of the AcfVsxToolWindowPane class.</summary>
    public AcfVsxToolWindowPane()
      : base((System.IServiceProvider)AcfShell.Shell)
    {
      // The parameterless constructor takes the service provider from AcfShell.Shell, so that
      // shell has to exist before such a pane is built.
      _container = new System.ComponentModel.Container();
    }

    /// <summary>Initializes a new instance of the AcfVsxToolWindowPane class.</summary>
    public AcfVsxToolWindowPane(System.IServiceProvider provider)
        : base(provider)
    {
      _container = new System.ComponentModel.Container();
    }

    #region add ide menu commands (see tutorial in Developping Add-Ins Guide)
    /// <summary>
    /// Gets the instance of the IMenuCommandService.
    /// </summary>
    /// <value>The instance of the IMenuCommandService.</value>
    /// <remarks>
    /// This should be used to add new commands to Visual Studio's IMenuCommandService.
    /// </remarks>
    public object InstanceMenuCommandService
    {
      get
      {
        if (nestedMenuCommandService == null)
        {
          nestedMenuCommandService = new AcfMenuCommandService(this);
        }

        return nestedMenuCommandService;
      }
    }
    #endregion

    #region ToolWindowPane overridden methods
    /// <summary>
    /// Called when the Package is being disposed
    /// </summary>
    /// <param name="disposing">When false, the object is being finalized.</param>
    protected override void Dispose(bool disposing)
    {
      base.Dispose(disposing);

      // The base pane is disposed first; the control is then dropped and disposed through the
      // container, which owns it since OnCreate.
      _control = default(TUsrCtrl);
      _container.Dispose();
      // Set to null after disposal, so any later use of the container throws a null reference
      // error instead of reaching a disposed object.
      _container = null;
    }

    /// <summary>
    /// Called when the ToolWindow is instanciate
    /// </summary>
    protected override void OnCreate()
    {
      base.OnCreate();

      // Create the window content 
      this._control = new TUsrCtrl();

      // Adding the control to the container ties its disposal to the container's, which happens in
      // Dispose.
      _container.Add(_control);
    }

    public override void OnToolWindowCreated() 
    {
      base.OnToolWindowCreated();
    }
    #region property from parent
    /// <summary>This property returns the handle to the usercontrol used as the 
    /// contents of the window.
    /// </summary>
    public override System.Windows.Forms.IWin32Window Window { get { return this._control; } }

    #endregion
    #region GetService
    /// <summary>
    /// This is called when the instance of the service is needed.
    /// </summary>
    /// <param name="serviceType">This is the type of the service to create.</param>
    /// <returns>The object instance of the service</returns>
    /// <remarks>
    /// This method allow to create this tool window and the MenuCommand service.
    /// To add new Command we should use the property: InstanceMenuCommandService
    /// </remarks>
    protected override object GetService(Type serviceType)
    {
      if (serviceType == null)
      {
        throw new ArgumentNullException("serviceType");
      }

      if (serviceType == typeof(System.ComponentModel.Design.IMenuCommandService))
      {
        return this.InstanceMenuCommandService;
      }

      if (serviceType == typeof(IOleCommandTarget))
      {
        // The command target is the lazily created menu command service; if it does not implement
        // IOleCommandTarget, the final return gives null.
        var oObj = this.GetService(typeof(System.ComponentModel.Design.IMenuCommandService));

        if (oObj is IOleCommandTarget)
          return oObj;
      }
      else
      {
        // Every type other than the two command service types goes to the base provider.
        return base.GetService(serviceType);
      }

      return null;
    }
    #endregion

    #endregion
    #region IMouseWheelHelper Members
    /// <summary>Helper class to intercept messages for IMouseWheelHelper</summary>
    WindowPaneHelper IMouseWheelHelper.Helper
    {
      get
      {
        if (_helper == null)
        {
          // Created on first use and kept, so every message goes through the same helper.
          _helper = new WindowPaneHelper(this);
        }

        return _helper;
      }
    }
    #endregion

    /// <summary>
    /// Preprocesses the message.
    /// </summary>
    /// <param name="m">The m.</param>
    /// <returns></returns>
    protected override bool PreProcessMessage(ref Message m)
    {
      // A message that the wheel helper consumes never reaches the base pane; unlike the
      // non-generic pane, exceptions are not caught here.
      return ((IMouseWheelHelper)this).Helper.PreProcessMessage(ref m) || base.PreProcessMessage(ref m);
    }

    /// <summary>
    /// Static, so all panes of every TUsrCtrl share one logger, which is named after AcfUIShell
    /// rather than this class.
    /// </summary>
    protected static ILog Logger = LogManager.GetLogger(typeof(AcfUIShell));
  }
}
