/*
 * Declares the handler shape for events that carry drag-and-drop arguments.
 */
namespace ZalveLia.Workbench.Wpf.Controls
{
    public delegate void DragDropEventHandler(object sender, DragDropEventArgs e);
}
