using System;
using System.Windows;
using Microsoft.VisualStudio.Shell;
using System.Runtime.InteropServices;
using NORSAREX.Device.Interfaces;
using NORSAREX.DeviceServiceProxy;
using NORSAREX.ContextHelper;
using NORSAREX.Logger;
using NORSAREX.Globalization;
using NORSAREX.Base;
using NORSAREX.Enums;
using SELDALOR.ControlFlash;

namespace NORSAREX.Vsx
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
    [Guid("1DCE9340-A5A7-44FF-A7F7-682FBCB15B23")]
    public sealed class DeviceParameterWindow : ToolWindowBase
    {
        /// <summary>
        /// Unused separator in this window.
        /// </summary>
        private const string ConnectChars = " - ";

        public DeviceParameterWindow() : base()
        {

        }

        protected override void OnDeviceNameChanged(object sender, EventArgs args)
        {

        }

        /// <summary>
        /// Overrides without calling the base, so the base window does not run its close steps and
        /// the name-changed handler stays attached.
        /// </summary>
        protected override void OnClose()
        {

        }
    }
}
