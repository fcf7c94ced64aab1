/*
 * Remembers the size and dock state of each hosted user-control type across sessions. The static
 * constructor loads '#'-separated strings from settings into two shared dictionaries. OnShow
 * applies the saved values the first time a frame is shown and records the current values when it
 * closes. A ProcessExit handler writes the dictionaries back only if something changed. The frame
 * calls reach this class because ActionToolWindow.SetupToolWindow registers it as the frame's view
 * helper. ActionUserControl must therefore be set before OnShow runs, since every key is built
 * from it.
 */
namespace SELDALOR.GUI.Action
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Globalization;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;

    public class ActionWindowEventHandler : IVsWindowFrameNotify3
    {
        private ActionToolWindow m_actionToolWindow;
        /// <summary>
        /// Keyed by GetKey's "assembly#type" string and shared by all handler instances, so windows
        /// hosting the same control type share one saved size.
        /// </summary>
        private static Dictionary<string, Size> s_sizes;
        /// <summary>
        /// Uses the same keys as s_sizes; the values are the frame-mode integers read from the
        /// frame.
        /// </summary>
        private static Dictionary<string, int> s_docks;
        /// <summary>
        /// Set by the save methods when a value changes; CurrentDomain_ProcessExit writes settings
        /// only while it is true.
        /// </summary>
        private static bool s_saveSettings;
        /// <summary>
        /// Per instance, so the saved layout is applied on the first WinShown only and later
        /// reshows keep whatever layout the frame has.
        /// </summary>
        private bool m_isShown;

        public ActionWindowEventHandler(ActionToolWindow window)
        {
            m_actionToolWindow = window;
        }

        static ActionWindowEventHandler()
        {
            s_sizes = new Dictionary<string, Size>();
            s_docks = new Dictionary<string, int>();
            string[] items;
            lock (s_sizes)
            {
                foreach (string s in Properties.Settings.Default.WindowSizes)
                {
                    // Each entry is "assembly#type#width#height", and the first two parts rebuild
                    // the key: "A#T#300#200" gives key "A#T" and a 300x200 size. A duplicate key
                    // or a non-numeric field throws here.
                    items = s.Split('#');
                    s_sizes.Add(items[0] + "#" + items[1], new Size(int.Parse(items[2], CultureInfo.InvariantCulture), int.Parse(items[3], CultureInfo.InvariantCulture)));
                }
            }
            lock (s_docks)
            {
                foreach (string s in Properties.Settings.Default.WindowDocks)
                {
                    items = s.Split('#');
                    // Dock entries are "assembly#type#mode", with the mode stored as an integer.
                    s_docks.Add(items[0] + "#" + items[1], int.Parse(items[2], CultureInfo.InvariantCulture));
                }
            }

            // Settings are persisted once, when the process exits, rather than on every close.
            AppDomain.CurrentDomain.ProcessExit += new EventHandler(CurrentDomain_ProcessExit);
        }

        public int OnDockableChange(int fDockable, int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        public int OnMove(int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        public int OnSize(int x, int y, int w, int h)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// This method save/restore the dock/float state.
        /// Also handles the size.
        /// </summary>
        /// <param name="fShow"></param>
        /// <returns></returns>
        public int OnShow(int fShow)
        {
            switch ((__FRAMESHOW)fShow)
            {
                case __FRAMESHOW.FRAMESHOW_WinShown:
                    // Dock is loaded before size, so the restored size is applied to the frame in
                    // its restored mode.
                    if (!m_isShown)
                    {
                        LoadWindowDock();
                        LoadWindowSize();
                        m_isShown = true;
                    }
                    break;
                case __FRAMESHOW.FRAMESHOW_WinClosed:
                    // Both values are captured on close so they can be stored before the frame
                    // goes away.
                    SaveWindowDock();
                    SaveWindowSize();
                    break;

                // Do not handle the following events
                case __FRAMESHOW.FRAMESHOW_WinHidden:
                case __FRAMESHOW.FRAMESHOW_DestroyMultInst:
                case __FRAMESHOW.FRAMESHOW_AutoHideSlideBegin:
                    break;
            }
            return VSConstants.S_OK;
        }

        /// <summary>
        ///Called when the user hits the X in the upper right corner
        /// NOTE - not called when the close command is executed
        /// directly.
        /// </summary>
        /// <param name="pgrfSaveOptions"></param>
        /// <returns></returns>
        public int OnClose(ref uint pgrfSaveOptions)
        {
            //return the special code to optionally cancel the
            //method but only if needed.
            if (!m_actionToolWindow.IsOKToClose())
            {
                // This code tells the shell that the close was cancelled, so the window stays
                // open.
                return VSConstants.OLE_E_PROMPTSAVECANCELLED;
            }
            else
            {
                return VSConstants.S_OK;
            }
        }

        /// <summary>
        /// If a saved setting already exist read that setting and use it to ajust the size of the window.
        /// Else: use the Preferred size that the user control offers, if it is not empty.
        /// </summary>
        private void LoadWindowSize()
        {
            IVsWindowFrame windowFrame = (IVsWindowFrame)m_actionToolWindow.Frame;
            object data;
            windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_FrameMode, out data);
            VSFRAMEMODE frameMode = (VSFRAMEMODE)data;
            lock (s_sizes)
            {
                string key = GetKey();
                Size size;
                Guid refreshOptions = Guid.Empty;

                if (s_sizes.TryGetValue(key, out size))
                {
                    // SFP_fSize asks the frame to apply only the saved width and height.
                    windowFrame.SetFramePos(VSSETFRAMEPOS.SFP_fSize, ref refreshOptions, 0, 0, size.Width, size.Height);
                }
                else
                {
                    // This runs when no size was ever saved for this control type. It asks for the
                    // preferred size with no constraint; Size.Empty (0x0) means no preference, so
                    // the frame keeps its default size.
                    size = m_actionToolWindow.ActionUserControl.GetPreferredSize(Size.Empty);
                    if (size != Size.Empty)
                    {
                        windowFrame.SetFramePos(VSSETFRAMEPOS.SFP_fSize, ref refreshOptions, 0, 0, size.Width, size.Height);
                    }
                }
            }
        }

        /// <summary>
        /// If the frame is floating save the size to a temp variable. Settings will be saved at process exit
        /// </summary>
        private void SaveWindowSize()
        {
            IVsWindowFrame windowFrame = (IVsWindowFrame)m_actionToolWindow.Frame;
            object data = null;
            windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_FrameMode, out data);
            VSFRAMEMODE frameMode = (VSFRAMEMODE)Convert.ToInt32(data, CultureInfo.InvariantCulture);

            // Docked and MDI-child sizes are not stored; only frames in other modes, such as
            // floating, have their size remembered.
            if (frameMode == VSFRAMEMODE.VSFM_Dock || frameMode == VSFRAMEMODE.VSFM_MdiChild)
            {
                return;
            }

            string key = GetKey();
            // The hosted control's size is stored, not the frame's; it fills the base control in
            // ActionToolWindow.
            Size size = m_actionToolWindow.ActionUserControl.Size;
            lock (s_sizes)
            {
                Size oldSize;
                // Only a new key or a changed size marks the settings dirty. Closing without
                // resizing leaves s_saveSettings as it was.
                if (!s_sizes.TryGetValue(key, out oldSize) ||
                    size != oldSize)
                {
                    s_sizes[key] = size;
                    s_saveSettings = true;
                }
            }
        }

        private void LoadWindowDock()
        {
            lock (s_sizes)
            {
                IVsWindowFrame windowFrame = (IVsWindowFrame)m_actionToolWindow.Frame;
                string key = GetKey();
                int dockLocation;
                if (s_docks.TryGetValue(key, out dockLocation))
                {
                    // Restores the frame mode that SaveWindowDock stored for this control type;
                    // with no entry, the frame keeps its current mode.
                    windowFrame.SetProperty((int)__VSFPROPID.VSFPROPID_FrameMode, dockLocation);
                }
            }
        }

        private void SaveWindowDock()
        {
            IVsWindowFrame windowFrame = (IVsWindowFrame)m_actionToolWindow.Frame;
            object data = null;
            windowFrame.GetProperty((int)__VSFPROPID.VSFPROPID_FrameMode, out data);
            string key = GetKey();
            // Unlike the size, the dock mode is recorded whatever the frame mode is.
            int newDockLocation = (int)data;
            lock (s_sizes)
            {
                int oldDockLocation;
                if (!s_docks.TryGetValue(key, out oldDockLocation) ||
                    newDockLocation != oldDockLocation)
                {
                    s_docks[key] = newDockLocation;
                    s_saveSettings = true;
                }
            }
        }

        /// <summary>
        /// Get the name of the ActionUserControl
        /// </summary>
        /// <returns></returns>
        private string GetKey()
        {
            // Gives a key such as "<assembly full name>#Ns.MyControl", so each hosted control type
            // gets its own entry.
            return m_actionToolWindow.ActionUserControl.GetType().Assembly.ToString() + "#" + m_actionToolWindow.ActionUserControl.GetType().ToString();
        }

        private static void CurrentDomain_ProcessExit(object sender, EventArgs e)
        {
            // Nothing is written if no size or dock value changed since the settings were loaded.
            if (s_saveSettings)
            {
                lock (s_sizes)
                {
                    // Both lists are cleared and rebuilt from the dictionaries, in the same format
                    // the static constructor parses back.
                    Properties.Settings.Default.WindowSizes.Clear();
                    foreach (KeyValuePair<string, Size> kvp in s_sizes)
                    {
                        Properties.Settings.Default.WindowSizes.Add(string.Format(
                            CultureInfo.InvariantCulture,
                            "{0}#{1}#{2}",
                            kvp.Key,
                            kvp.Value.Width,
                            kvp.Value.Height));
                    }
                    Properties.Settings.Default.WindowDocks.Clear();
                    foreach (KeyValuePair<string, int> kvp in s_docks)
                    {
                        Properties.Settings.Default.WindowDocks.Add(string.Format(
                            CultureInfo.InvariantCulture,
                            "{0}#{1}",
                            kvp.Key,
                            kvp.Value));
                    }
                    Properties.Settings.Default.Save();
                    // Cleared so that a second exit notification does not save again.
                    s_saveSettings = false;
                }
            }
        }
    }
}
