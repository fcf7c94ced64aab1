using NORSAREX.Enums;

namespace NORSAREX.Device.Interfaces
{
	public interface ILcConfigViewFrameworkVM
	{
		/// <summary>
		/// This gives access to the hardware setup of the device shown in the view.
		/// </summary>
		IHwSetupVM HwSetupVm { get; }

		/// <summary>
		/// Gets the help ID of the current configuration page.
		/// </summary>
		HelpEnum? CurrentPageHelpKey { get; }

		/// <summary>
		/// Triggers restart of the Diagnostic messages
		/// </summary>
		void RestartDiagnostic();

		/// <summary>
		/// Triggers the reset of the Diagnostic messages. 
		/// </summary>
		void ResetDiagnostic();

		/// <summary>
		/// Set the HelpKeyword of the selected page.
		/// </summary>
		void SetSelectedPageHelpKeyword();
	}
}
