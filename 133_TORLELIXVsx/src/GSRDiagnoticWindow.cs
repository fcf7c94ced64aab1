/*
 * Shows communication diagnostics for the active device in a tool window whose content is a
 * DiagnoseViewContainer. Its caption is built from the active device's catalog id. Each time the
 * window is shown or its tab activated, the base call restores the selection context and then the
 * diagnostic help keyword is set.
 */
using System;
using System.Runtime.InteropServices;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using TORLELIX.ContextHelper;
using TORLELIX.DeviceDetailsView;
using TORLELIX.ModelInterface;
using TORLELIX.ModelInterface.Comms;
using TORLELIX.ServicesProvider;
using TORLELIX.Utility;
using TORLELIX.Vsx.Globalization;

namespace TORLELIX.Vsx
{
    [Guid("5e7929be-9c67-4c67-ae02-efb72bc587e1")]
    public sealed class GSRDiagnoticWindow : GSRToolWindowBase
    {
        public GSRDiagnoticWindow()
            : base(null)
        {
            Content = new DiagnoseViewContainer();
            // The caption is set once here from the device data available at construction time.
            SetCaption(base.Caption);
        }

        /// <summary>
        /// The name argument is not used: the caption becomes the catalog id plus the localized
        /// suffix, and stays as it was when there is no device data manager or no active device
        /// metadata.
        /// </summary>
        protected override void SetCaption(string name)
        {
            if (DataMgr != null
                 && DataMgr.ActiveDeviceMetaData != null)
            {
                Caption = DataMgr.ActiveDeviceMetaData.CatalogId
                    + GeneralRes.DiagnoseToolWindowSuffixCaption;
            }
        }

        public override void OnToolWindowCreated()
        {
            base.OnToolWindowCreated();

            // Set the user context.
            SetUserContext();
        }

        public override int OnShow(int fShow)
        {
            base.OnShow(fShow);
            if ((__FRAMESHOW)fShow == __FRAMESHOW.FRAMESHOW_WinShown
                || (__FRAMESHOW)fShow == __FRAMESHOW.FRAMESHOW_TabActivated)
            {
                if (ContextHelper != null)
                {
                    ContextHelper.SetHelpContextKeyword(HelpKeywords.CommunicationDiagnostic);
                }
            }

            return VSConstants.S_OK;
        }    
    }
}
