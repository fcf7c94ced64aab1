/*
 * Fills the welcome page with the wizard's version and rich text, after reading a drive status
 * value and throwing if one of its bits is set.
 */
using System;
using System.Windows.Forms;
using System.Reflection;
using System.Diagnostics;

using ZenmeTro;
using RADrvWizardControls;
using PFDCStartupWizard;

namespace PFDCStartupWizard.PFDC_Welcome_Page
{
	public partial class PFDC_Welcome_Page : PFDC_WizardPage
	{
		internal Label Label1;
		internal Label Label2;
		internal Label revLabel;
		internal PictureBox PF70picBox;
		internal RichTextBox explanationLabel;
		internal RichTextBox descriptionLabel;

		public PFDC_Welcome_Page() : base()
		{
			InitializeComponent();
			// Constructor currently does nothing but call initialize method.
		}


		protected override void OnLoad(EventArgs e)
		{
			// At design time the version and device reads are skipped.
			if (DesignMode)
			{
				base.OnLoad(e);
				return;
			}

			Version rev = new Version(FileVersionInfo.GetVersionInfo(Assembly.GetAssembly(Wizard.GetType()).Location).ProductVersion);
			revLabel.Text = rev.Major.ToString() + "." + rev.Minor.ToString() + "." + rev.Build.ToString();

			// This next bit of code checks to make sure the drive isn't running.
			int driveStatus = 0;
			DeviceAccessObj.GetParameterValue(portNumber, 382, out driveStatus);
			
			// Only bit 0x0002 is tested. Throwing here skips the text setup and base.OnLoad.
			if ((driveStatus & 0x0002) != 0)
			{
				Exception exc = new Exception(My.Resources.PFDC_Welcome_Page2.DriveIsRunning);
				exc.HelpLink = My.Resources.PFDC_Welcome_Page2.DriveRunning;
				throw (exc);
			}


			descriptionLabel.Rtf = My.Resources.PFDC_Welcome_Page2.DescriptionRTF;
			explanationLabel.Rtf = My.Resources.PFDC_Welcome_Page2.ExplanationRTF;

			base.OnLoad(e);
		}
	}
}
