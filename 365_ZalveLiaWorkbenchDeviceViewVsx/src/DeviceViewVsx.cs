using System;
using System.Runtime.InteropServices;
using System.Resources;
using System.Windows.Forms;

using VSConstants = Microsoft.VisualStudio.VSConstants;
using ErrorHandler = Microsoft.VisualStudio.ErrorHandler;
using IMenuCommandService = System.ComponentModel.Design.IMenuCommandService;

namespace ZalveLia.Workbench.DeviceView.Vsx
{
    using System.CodeDom.Compiler;

    [GeneratedCode("ZalveLia.VSCTCodeGeneratorVS2010.VSCTCodeGenerator","1.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    public class DeviceViewVsx
    {
        public const string guidDeviceViewVsxPkgString ="166841f5-5a9b-4b42-94cf-e46c4d0535f8";
        public const string guidDeviceViewVsxCmdSetString ="9cd53769-f4b6-4d27-b7be-15af4841d08e";
        public const string guidDeviceViewVsxEditorFactoryString ="beee4c1a-32d2-4a3b-84eb-b5276e0634d8";
        public const string guidDeviceViewOptionsPageString ="c828cee5-f2e0-4af0-9485-08ee01095869";
        public const string guidImagesString ="8907f707-a7c5-4740-8b2b-f58a4f222bb7";


        public const int CMD_NavigationToolWindow = 0x1;

        public const int icon = 0x1;
        public const int parameterIcon = 0x2;

        public static readonly System.Guid guidDeviceViewVsxPkg = new System.Guid(guidDeviceViewVsxPkgString);
        public static readonly System.Guid guidDeviceViewVsxCmdSet = new System.Guid(guidDeviceViewVsxCmdSetString);
        public static readonly System.Guid guidDeviceViewVsxEditorFactory = new System.Guid(guidDeviceViewVsxEditorFactoryString);
        public static readonly System.Guid guidDeviceViewOptionsPage = new System.Guid(guidDeviceViewOptionsPageString);
        public static readonly System.Guid guidImages = new System.Guid(guidImagesString);
    }
}
