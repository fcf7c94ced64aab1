using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio;
using System.Windows;
using ZalveLia.Acf.VsxBase.Window;

namespace ZalveLia.MLConverter.Vsx
{
    /// <summary>
    /// This class implements the tool window exposed by this package and hosts a user control.
    ///
    /// In Visual Studio tool windows are composed of a frame (implemented by the shell) and a pane, 
    /// usually implemented by the package implementer.
    ///
    /// This class derives from the ToolWindowPane class provided from the MPF in order to use its 
    /// implementation of the IVsWindowPane interface.
    /// </summary>
    [Guid(GuidList.GuidMicroLogixConverterToolWindowString)]
    internal class ConverterWindow : ZalveLia.Acf.VsxBase.Window.ToolWindowBase
    {
        /// <summary>
        /// Constructor to create window.<br />
        /// </summary>
        public ConverterWindow()
        {
        }

        #region Interface methods
        #endregion

        #region Private methods (other)
        #endregion

        #region Command handling
        #endregion
    }
}
