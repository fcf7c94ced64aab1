using System.Windows.Forms;

namespace JALROTIX.PVcSettingsPackage.Communication
{
	/// <summary>
	/// Column hosting modal button cells
	/// </summary>
	public class DataGridViewModalButtonColumn : DataGridViewColumn
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public DataGridViewModalButtonColumn() :
			base(new DataGridViewModalButtonCell())
		{
		}

		public override DataGridViewCell CellTemplate
		{
			get
			{
				return base.CellTemplate;
			}
			set
			{
				// Ensure that the cell used for the template is a DataGridViewModalButtonCell.
				if (value != null && !value.GetType().IsAssignableFrom(typeof(DataGridViewModalButtonCell)))
				{
					throw new System.InvalidCastException("Must be a ColorPicker");
				}
				base.CellTemplate = value;
			}
		}
	}
}
