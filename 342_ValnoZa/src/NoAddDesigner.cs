/*
 * Designer that rejects every drag over the control, so nothing can be dropped onto it at design
 * time.
 */
using System.Windows.Forms.Design;
using System.Windows.Forms;

namespace ValnoZa
{
public class NoAddDesigner:ControlDesigner
{
    protected override void OnDragOver(DragEventArgs de)
    {
        de.Effect = DragDropEffects.None;
    }
}
}
