/*
 * Hosts the device details control for the device whose node was selected when the window was
 * created. The base class captures that window id, and the content comes from the devices data
 * manager for that id. The caption is the device name, carrying a dirty flag while the working
 * configuration is dirty. It is refreshed on dirty-state changes and on renames. On show, the help
 * keyword follows the current configuration page.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using NORSAREX.DeviceServiceProxy;
using NORSAREX.Device.Interfaces;
using NORSAREX.Logger;
using NORSAREX.Base;
using NORSAREX.Enums;
using NORSAREX.ContextHelper;
using SELDALOR.ControlFlash;

namespace NORSAREX.Vsx
{
    [Guid("f7b5247f-a751-457d-81f7-50461c1680f4")]
    public class DeviceDetailsWindow : ToolWindowBase
    {
        public DeviceDetailsWindow() : base()
        {
            this.BitmapResourceID = 301;
            this.BitmapIndex = 1;

            IDevicesDataManager dataMgr = ServiceProxy.DevicesDataMgr;
            // WindowId is already set here because the base constructor runs first.
            this.Content = dataMgr.GetDeviceDetailsCtrl(WindowId);

            // Paired with the removal in OnClose; without it, the closed window would keep
            // reacting to dirty changes.
            ActiveDeviceConfig.WorkingConfigDirtyChanged += ActiveDeviceConfiguration_ConfigDirtyChanged;

            SetCaption(ActiveDeviceConfig.DeviceName);
        }

        public override int OnShow(int fShow)
        {
            // The base call restores this window's selection context on the help helper before the
            // keyword is set.
            base.OnShow(fShow);

            #region Context help
            if (fShow == (int)__FRAMESHOW.FRAMESHOW_WinShown || fShow == (int)__FRAMESHOW.FRAMESHOW_TabActivated)
            {
                // detail caption
                if (ContextHelper != null)
                {
                    IDeviceDetailsCtrl ctrl = Content as IDeviceDetailsCtrl;
                    if (ctrl != null && ctrl.ConfigureView != null)
                    {
                        var configViewModle = ctrl.ConfigureView.ViewModel;
                        if (configViewModle != null && configViewModle.CurrentPageHelpKey != null)
                        {
                            // Uses the current page's help key when the configure view has one.
                            // The dictionary indexer throws if the key is not mapped.
                            ContextHelper.SetHelpContextKeyword(HelpKeywordsMapping.GuidKeywordsMappingDict[(HelpEnum)configViewModle.CurrentPageHelpKey]);
                            return VSConstants.S_OK;
                        }
                    }
                    // Fallback when no page help key is available: the keyword for the caption
                    // toolbar.
                    ContextHelper.SetHelpContextKeyword(HelpKeywordsMapping.GuidKeywordsMappingDict[HelpEnum.CaptionToolbar]);
                }
            }
            #endregion
            return VSConstants.S_OK;
        }

        protected override void OnClose()
        {
            base.OnClose();
            // Runs after base.OnClose, which has already removed the device-name handler.
            ActiveDeviceConfig.WorkingConfigDirtyChanged -= ActiveDeviceConfiguration_ConfigDirtyChanged;
        }

        private void ActiveDeviceConfiguration_ConfigDirtyChanged(object sender, IBoolEventArgs e)
        {
            // Passes the current caption rather than the device name, so only the dirty flag is
            // re-applied to the displayed text.
            SetCaption(this.Caption);
        }

        /// <summary>
        /// Adds or removes the dirty flag according to ActiveDeviceConfig.IsDirty. Any exception is
        /// logged and swallowed, leaving the previous caption in place.
        /// </summary>
        protected void SetCaption(string name)
        {
            try
            {
                if (ActiveDeviceConfig.IsDirty)
                {
                    this.Caption = NORSAREX.Base.DirtyFlagHelper.AddDirtyFlag(name);
                }
                else
                {
                    this.Caption = NORSAREX.Base.DirtyFlagHelper.RemoveDirtyFlag(name);
                }
            }
            catch (Exception e)
            {
                LcLogger.Error(this.ToString(), e.Message);
            }
        }

        protected override void OnDeviceNameChanged(object sender, EventArgs args)
        {
            SetCaption(ActiveDeviceConfig.DeviceName);
        }

        // This is called when the corresponding tool window is created
        public override void OnToolWindowCreated()
        {
            base.OnToolWindowCreated();
            // Creates the window's help subcontext; OnShow needs it to restore the selection
            // context.
            SetUserContext();
        }
    }
}
