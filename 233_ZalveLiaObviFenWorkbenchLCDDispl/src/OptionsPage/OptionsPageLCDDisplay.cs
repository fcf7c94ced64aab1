/*
 * Options page for the LCD display whose content and behavior come from the OptionsPageBasic base
 * class. It only supplies the customization singleton the base class works with, and it disposes
 * its component container.
 */
using System.ComponentModel;
using System.Resources;
using System.Runtime.InteropServices;
using ZalveLia.ObviFen.Workbench.LCDDisplay.VsIntegration;
using ZalveLia.Workbench.Dictionary.GUI.VsInteraction;
using ZalveLia.Workbench.Dictionary.OptionsPage;
using System.Windows.Forms;
using Microsoft.VisualStudio.Shell;

namespace ZalveLia.ObviFen.Workbench.LCDDisplay.Vsx.OptionsPage {

  [ComVisible(true)]
  [Guid("93C67CA2-D9F3-4CC8-98F0-0F4E96775C85")]
  [ClassInterface(ClassInterfaceType.AutoDual)]
  public class OptionsPageLCDDisplay : OptionsPageBasic {
    #region properties

    /// <summary>
    /// This method must be return a valid <see cref="BasicCustomizationSingleton"/> instance.
    /// </summary>
    protected override BasicCustomizationSingleton OptionsPageSingleton {
      get {
        // Returns the same shared instance on every access, so all users of the page see one
        // customization state.
        return LCDDisplayCustomizationSingleton.Instance;
      }
    }
    #endregion


    #region object methods

    protected override void Dispose(bool disposing) {
      // The guard skips disposal while components is still null.
      if(disposing && components != null) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }


    #region constructor

    private IContainer components;

    private void InitializeComponent() {
      components = new Container();
    }

    /// <summary>
    /// Default constructor
    /// </summary>
    public OptionsPageLCDDisplay() {
    }

    #endregion
    #endregion
  }
}
