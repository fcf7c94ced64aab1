using System.Windows.Forms;

namespace PF700VCProfileWizard
{
    /// <summary>A grid column whose cells are edited in a parameter text box.</summary>
    public class DGVParamTextBoxColumn : DataGridViewColumn
    {
        public DGVParamTextBoxColumn()
            : base(new DGVParamTextBoxCell())
        {
        }
    }
}
