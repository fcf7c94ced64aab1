using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.OLE.Interop;

namespace SELDALOR.PVC.vsx
{
    /// <summary>
    /// This class implements the tool window exposed by this package and hosts an user control.
    ///
    /// In Visual Studio tool windows are composed of a frame (implemented by the shell) and a pane, 
    /// usually implemented by the package implementer.
    ///
    /// This class derives from the ToolWindowPane class provided from the MPF in order to use its 
    /// implementation of the IVsWindowPane interface.
    /// </summary>
    [Guid("3E64B14D-912D-45a6-9190-18C4C4F1AD4E")]
    public class PanelViewComponentWindow : ToolWindowPane, IVsWindowFrameNotify2, IVsSolutionEvents
    {
        private SELDALOR.PVC.vsx.PanelViewComponentControl control = null;

        /// <summary>
        /// Holder for the dialog IDs added per instance
        /// </summary>
        public List<int> DialogIDList;

        /// <summary>
        /// Standard constructor for the tool window.
        /// </summary>
        public PanelViewComponentWindow() :
            base(null)
        {
            this.Caption = SELDALOR.PVC.Globalization.ShellAndIFRes.PvcWindowCaption;
            this.BitmapResourceID = 301;
            this.BitmapIndex = 2;

            control = new PanelViewComponentControl();
            // Anchored on all sides so the hosted control resizes with the tool window frame.
            control.Anchor = System.Windows.Forms.AnchorStyles.Top |
                System.Windows.Forms.AnchorStyles.Bottom |
                System.Windows.Forms.AnchorStyles.Left |
                System.Windows.Forms.AnchorStyles.Right;

            //Add event handler for closing window when last tab has been removed. This needed to address issue where the tool prompts the user with "Save Changes" after the
            //last tab has been removed/closed.
            control.tabBrowser.ControlRemoved += new System.Windows.Forms.ControlEventHandler(control_ControlRemoved);
        }

        /// <summary>
        /// Overriding the Window Handle property to return component user control as window handle
        /// </summary>
        public override System.Windows.Forms.IWin32Window Window
        {
            get
            {
                // The shell hosts this user control directly as the pane's window.
                return (System.Windows.Forms.IWin32Window)control;
            }
        }

        /// <summary>
        /// Covering the close event of the window
        /// </summary>
        protected override void OnClose()
        {
            //Shutdown the Panel View Client gracefully before quitting
            if (control.PVcLoaded)
                control.ShutdownPVC();

            base.OnClose();
        }

        /// <summary>
        /// Special function to close self
        /// </summary>
        public void Close()
        {
            // Closes the frame only when one or no tabs remain, so open editor tabs keep the
            // window alive.
            if (control.tabBrowser.TabCount <= 1)
                ((IVsWindowFrame)this.Frame).CloseFrame(0x10100u);
        }

        #region IVsWindowFrameNotify2 Members

        public int OnClose(ref uint pgrfSaveOptions)
        {
            // Same shutdown as the pane close, since the frame close notification may arrive on
            // its own.
            if (control.PVcLoaded)
                control.ShutdownPVC();

            return (int)0;
        }
        #endregion

        #region IVsSolutionEvents Members

        public int OnAfterCloseSolution(object pUnkReserved)
        {
            return (int)0;
        }

        public int OnAfterLoadProject(IVsHierarchy pStubHierarchy, IVsHierarchy pRealHierarchy)
        {
            return (int)0;
        }

        public int OnAfterOpenProject(IVsHierarchy pHierarchy, int fAdded)
        {
            return (int)0;
        }

        public int OnAfterOpenSolution(object pUnkReserved, int fNewSolution)
        {
            return (int)0;
        }

        public int OnBeforeCloseProject(IVsHierarchy pHierarchy, int fRemoved)
        {
            return (int)0;
        }

        public int OnBeforeCloseSolution(object pUnkReserved)
        {
            return (int)0;
        }

        public int OnBeforeUnloadProject(IVsHierarchy pRealHierarchy, IVsHierarchy pStubHierarchy)
        {
            return (int)0;
        }

        public int OnQueryCloseProject(IVsHierarchy pHierarchy, int fRemoving, ref int pfCancel)
        {
            return (int)0;
        }

        public int OnQueryCloseSolution(object pUnkReserved, ref int pfCancel)
        {
            return (int)0;
        }

        public int OnQueryUnloadProject(IVsHierarchy pRealHierarchy, ref int pfCancel)
        {
            return (int)0;
        }

        #endregion
              
        /// <summary>
        /// Sets the PanelView node shown by this window
        /// </summary>
        /// <param name="pvComponentNode"></param>
        public void SetDeviceData(SELDALOR.PVC.vsx.Nodes.PvcNode pvComponentNode)
        {
            // Caption follows the node's name, and PropertyChanged keeps it in sync afterwards.
            this.Caption = pvComponentNode.Name;

            control.PanelViewNode = pvComponentNode;
            // The handler is added on every call and never removed, so setting the same node twice
            // subscribes twice.
            pvComponentNode.PropertyChanged += new PropertyChangedEventHandler(this.PropertyChanged);
        }

        /// <summary>
        /// Closes the tool windows listed in DialogIDList
        /// </summary>
        public void CloseDeviceIDList()
        {
            ToolWindowPane w = null;
            // DialogIDList must be set before this is called; a window that is not found or has no
            // frame is skipped.
            foreach (int i in DialogIDList)
            {
                w = ((Microsoft.VisualStudio.Shell.Package)this.Package).FindToolWindow(typeof(PanelViewComponentWindow), i, false);
                if (w != null)
                    if (w.Frame != null)
                        ((IVsWindowFrame)w.Frame).CloseFrame(0x10100u);
            }
        }
              
        /// <summary>
        /// Indicates PVc selection Name property has changed
        /// </summary>
        /// <param name="sender">PvcNode sender</param>
        /// <param name="e">Property changed event args</param>
        protected void PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Name")
            {
                this.Caption = ((SELDALOR.PVC.vsx.Nodes.PvcNode)sender).Name;
                //mark the project dirty
                (control.PanelViewNode.Selection.CamProject as PvcLibrary).IsDirty = true;
            }
        }

        /// <summary>
        /// Closes the window once the tabs have all been removed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void control_ControlRemoved(object sender, System.Windows.Forms.ControlEventArgs e)
        {
            // Runs for every tab removed; with one or no tabs left the frame is closed.
            if (control.tabBrowser.TabCount <= 1)
                ((IVsWindowFrame)this.Frame).CloseFrame(0x10100u);
        }
    }
}
