// Stand-in for the Northwoods GoDiagram library (Northwoods.Go), a commercial diagram control that
// no package registry serves. Only the view class that the graphical editors' context names.
namespace Northwoods.Go
{
    /// <summary>
    /// The control that shows a diagram. This stand-in is a plain WinForms control.
    /// </summary>
    public class GoView : System.Windows.Forms.Control
    {
    }
}
