/*
 * Declares what a wizard form must offer: modal display with or without an owner, owned display,
 * description and tooltip text, and a launch-availability flag. It is hidden from COM despite its
 * name.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace GalroLia
{
	[ComVisible(false)]
	public interface ICOMCompatibleWizard: IDisposable
	{
		DialogResult ShowDialog();
        DialogResult ShowDialog ( IWin32Window owner );
        void Show ( IWin32Window parent );
        string WizardDescription {
            get;
        }
        string WizardToolTips {
            get;
        }
		bool WizardCanLaunch	{
			get;
		}
	}
}
