using RADrvWizardControls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace PFDCStartupWizard.PFDC_DigitalOut_Page {

	public partial class PFDC_DigitalOut_Page : PFDC_WizardPage {

		public PFDC_DigitalOut_Page() {
			InitializeComponent();
		}

		// Summary:
		//     OnLoad overrides the default OnLoad so that the layout of the page can be modified
		//     to accomodate any font size or display resolution changes
		// Parameters:
		//   e:
		//     An System.EventArgs that contains the event data.
		protected override void OnLoad(EventArgs e) {

			// In the designer, only the base load runs.
			if (DesignMode) {
				base.OnLoad(e);
				return; //the page is loaded in the designer...dont do the rest on design mode
			}

			Control[] lines = { this.line1, this.line2, this.line3, this.line4, this.line5, this.line6, this.line7, this.line8, this.lineA, this.lineB, this.lineC, this.lineD }; // set the line width to 2px
			foreach (Control c in lines) {
				c.Height = 2;
			}

			this.full_connect1.Width = 2; // line widths are also set here for the additional rows and columns
			// The margin is half a row minus 1 so the 2 px vertical line starts and ends at row
			// centres. For example, a 30 px row gives 14 px top and bottom.
			int margin = (int)(this.DigitalOut1_4.RowStyles[0].Height / 2) - 1;
			Padding fc1Margin = new Padding(0, margin, 0, margin);
			this.full_connect1.Margin = fc1Margin;
			this.full_connect1.Margin = fc1Margin;
			this.full_connect2.Width = 2;
			this.full_connect2.Margin = fc1Margin;
			this.full_connect2.Margin = fc1Margin;

			//terminal column width is set to the row height so the terminal pictures stay square
			float rowheight = this.DigitalOut1_4.RowStyles[0].Height;
			this.DigitalOut1_4.ColumnStyles[4].Width = rowheight;
			this.DigitaOut5_8.ColumnStyles[4].Width = rowheight;
			this.RelayOut1.ColumnStyles[4].Width = rowheight;
			this.RelayOut2.ColumnStyles[4].Width = rowheight;

			ParameterComboBox[] cBoxes = { digout1ComboBox, digout2ComboBox, digout3ComboBox, digout4ComboBox, digout5ComboBox, digout6ComboBox, digout7ComboBox, digout8ComboBox, RelayOut1ComboBox, RelayOut2ComboBox };//output labels get tooltips showing their parameter numbers and names
			Label[] labels = { digout1Label, digout2Label, digout3Label, digout4Label, digout5Label, digout6Label, digout7Label, digout8Label, RelayOut1Label, RelayOut2Label };
			// cBoxes and labels are parallel arrays, so the order must match one for one.
			for (int i = 0; i < cBoxes.Length; i++) {
				int pnr = cBoxes[i].ParameterNumber;
				((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(labels[i], "[P" + pnr + " - " + ((RADrvAPIForm)Wizard).GetCachedParameter(0, pnr).pi.strName + "]");
			}
			base.OnLoad(e);
		}

		private Thread IndicatorThread;
		private bool IndicatorUpdate;

		protected void IndicatorUpdater() {
			int data = 0;
			PictureBox[] indicators = { DigOut1Indicator, DigOut2Indicator, DigOut3Indicator, DigOut4Indicator, DigOut5Indicator, DigOut6Indicator, DigOut7Indicator, DigOut8Indicator };
			while (IndicatorUpdate) {
				// Parameter 581 is read as a bit mask where bit i drives indicator i, so output 1
				// is bit 0. For example, data = 5 lights outputs 1 and 3 and greys the rest. A
				// nonzero return ends polling for good and shows LastError only if it has text.
				if (DeviceAccessObj.GetParameterValue(0, 581, out data) == 0) {
					for (int i = 0; i < indicators.Length; i++)
						if ((data & (1 << i)) == 0)
							SetBackColorPicBox(indicators[i], Color.Silver);
						else
							SetBackColorPicBox(indicators[i], Color.LimeGreen);
					Thread.Sleep(500);
				} else {
					IndicatorUpdate = false;
					if (DeviceAccessObj.LastError.Length > 0)
						MessageBox.Show(DeviceAccessObj.LastError);
				}
			}
		}
		private delegate void SetBackColorPicBox_Del(PictureBox pictureBox, Color color);

		private void SetBackColorPicBox(PictureBox pictureBox, Color color) {   //marshal to the UI thread to avoid cross-thread exceptions
			if (pictureBox.InvokeRequired) {
				// If the handle is gone, for example after disposal, the update is dropped,
				// because Invoke would throw.
				if (IsHandleCreated)
					this.Invoke(new SetBackColorPicBox_Del(SetBackColorPicBox), new object[] { pictureBox, color });
			} else
				pictureBox.BackColor = color;
		}

		// Summary:
		//     OnPageShow starts the data collection thread when the page is displayed on the Wizard
		public override void OnPageShow() {
			IndicatorUpdate = true;
			// Only one poller is ever created. Showing the page again while it still runs just
			// re-arms the flag.
			if (IndicatorThread == null) {
				IndicatorThread = new Thread(IndicatorUpdater);
				IndicatorThread.CurrentUICulture = CultureInfo.CurrentUICulture;
				IndicatorThread.Start();
			}
			base.OnPageShow();
		}

		// Summary:
		//     OnPageUnshow aborts the data collection thread when navigating away from the page
		//     on the wizard
		public override void OnPageUnshow() {
			CloseThread();
			base.OnPageUnshow();
		}

		private void CloseThread() {
			IndicatorUpdate = false;

			if (IndicatorThread == null)
				return;

			// Join would throw on a thread that was never started. The poll sleeps 500 ms, so the
			// 1000 ms wait normally sees it exit, and Abort is used only when it does not.
			if (IndicatorThread.ThreadState != System.Threading.ThreadState.Unstarted) // abort the thread if it is still running
				if (!IndicatorThread.Join(1000)) {
					try {
						IndicatorThread.Abort();
					} catch { } // thread abort may fail since the thread exits as soon as IndicatorUpdate is set to false.
				}
			// Clearing this lets the next OnPageShow start a fresh thread.
			IndicatorThread = null;
		}

		// ReturnValue: number of combobox that uses given relay as selection
		// out CBsWithEnum: comboboxes with given relay enum as selected value
		public int NumRelaySelected(int nEnum, out List<ParameterComboBox> CBsWithEnum) {
			int Sum = 0;
			CBsWithEnum = new List<ParameterComboBox>();
			// This compares the cached parameter values, not the combo boxes' current selection.
			// The result is 0, 1 or 2.
			if (((RADrvAPIForm)Wizard).GetCachedParameter(RelayOut1ComboBox.PortNumber, RelayOut1ComboBox.ParameterNumber).InternalValue == nEnum) {
				Sum++;
				CBsWithEnum.Add(RelayOut1ComboBox);
			}
			if (((RADrvAPIForm)Wizard).GetCachedParameter(RelayOut2ComboBox.PortNumber, RelayOut2ComboBox.ParameterNumber).InternalValue == nEnum) {
				Sum++;
				CBsWithEnum.Add(RelayOut2ComboBox);
			}
			return Sum;
		}
	}
}
