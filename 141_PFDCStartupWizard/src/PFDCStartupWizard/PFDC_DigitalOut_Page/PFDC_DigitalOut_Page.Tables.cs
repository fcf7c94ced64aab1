using System.Windows.Forms;

namespace PFDCStartupWizard.PFDC_DigitalOut_Page {

	public partial class PFDC_DigitalOut_Page {

		/// <summary>
		/// Gives the output tables their columns (indicator, name, selection, connection, terminal,
		/// contact) and rows of 30 px when the page is placed, before it loads and sizes its lines
		/// from them: Mono does not take a table's layout settings from the page's resources.
		/// </summary>
		protected override void InitLayout() {
			base.InitLayout();
			float[] widths = { 24, 150, 180, 20, 30, 30 };
			foreach (TableLayoutPanel table in new[] { DigitalOut1_4, DigitaOut5_8, RelayOut1, RelayOut2 }) {
				if (table.RowStyles.Count > 0) continue;
				table.ColumnCount = widths.Length;
				table.RowCount = 6;
				foreach (float width in widths) table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, width));
				for (int row = 0; row < table.RowCount; row++) table.RowStyles.Add(new RowStyle(SizeType.Absolute, 30));
			}
		}
	}
}
