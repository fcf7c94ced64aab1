/*
 * Windows Forms UserControl subclass that adds only an empty public constructor.
 */
using System.Windows.Forms;

namespace ZalveLia.Acf.Core.Shell {
    public class AcfVsxUserControl : UserControl { 
        public AcfVsxUserControl() {
        }
    }
}
