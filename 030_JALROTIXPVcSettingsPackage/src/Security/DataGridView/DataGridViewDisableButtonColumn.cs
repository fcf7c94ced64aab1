/*
 * Button column that adds no behaviour of its own and is built exactly like
 * DataGridViewButtonColumn.
 */
using System.Windows.Forms;

namespace JALROTIX.PVcSettingsPackage.Security.DataGridView
{
    public class DataGridViewDisableButtonColumn : DataGridViewButtonColumn
    {
        public DataGridViewDisableButtonColumn()
            : base()
        { }
    }
}
