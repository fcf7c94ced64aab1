/*
 * Checkbox column whose template getter builds a new text-drawing, three-state cell on every call.
 */
using System.Windows.Forms;

namespace AdcAuditorWizard
{
	public class MyDGVCheckBoxColumn : DataGridViewCheckBoxColumn
	{
		public MyDGVCheckBoxColumn()
			: base()
		{
		}

		public override DataGridViewCell CellTemplate
		{
			get
			{
				return new MyDGVCheckBoxCell();
			}
		}
	}
}
