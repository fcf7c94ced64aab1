/*
 * COM-visible, IUnknown-based interface that lets native callers show the auditor; adcSettings may
 * come back changed, and the dialog result returns through nDialogResult.
 */
using System;
using System.Windows.Forms;
using RADrvWizardControls;
using System.Runtime.InteropServices;
using PelreVo;
using ZenmeTro;

namespace AdcAuditorWizard {
	[Guid("E1D33ECE-2E04-43E7-BC67-34FFBB0D36C8")]
	[ComVisible(true)]
	[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
	public interface ICOMAdcAuditLauncher {
		void ShowAuditor(int parentWindow, int offlineSchema, int offlineDisplaySchema,
			int onlineSchema, ref string adcSettings, int connectedPort, int isHardRun, out int nDialogResult);
	}
}
