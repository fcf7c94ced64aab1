/*
 * Contracts for pages notified when shown or hidden, and for solutions initialized from one write
 * failure.
 */
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;
using PelreVo;
using ZenvoTo;

namespace AdcAuditorWizard {
	public interface IAdcPage {
		void OnPageShow();
		void OnPageUnShow();
	}
}

namespace AdcAuditorWizard.WriteSolutions {
	public interface IAdcAuditorSolution {
		void Init(WriteFailureItem itemFailure);
	}
}
