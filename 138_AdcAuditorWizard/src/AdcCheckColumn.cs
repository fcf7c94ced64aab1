/*
 * Gives a checkbox column a header cell that draws its own clickable checkbox.
 */
using System.Windows.Forms;

namespace AdcAuditorWizard
{
	public class AdcCheckColumn : DataGridViewCheckBoxColumn
	{
		public AdcCheckColumn()
			: base()
		{
			DatagridViewCheckBoxHeaderCell ch = new DatagridViewCheckBoxHeaderCell();

			this.HeaderCell = ch;
		}
	}
}
