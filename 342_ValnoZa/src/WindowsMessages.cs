/*
 * Holds Win32 window-message ids; only WM_HSCROLL is a constant, and DiagramViewer's WndProc uses
 * it, while the mouse-message ids are plain static fields.
 */
namespace ValnoZa
{
internal class WindowsMessages
{
    public const int WM_HSCROLL = 0x0114; // Scroll bar related messages
    public WindowsMessages() { }
    public static int WM_MOUSEMOVE = 0x0200;
    public static int WM_LBUTTONDOWN = 0x0201;
    public static int WM_LBUTTONUP = 0x0202;
    public static int WM_LBUTTONDBLCLK = 0x0203;
    public static int WM_RBUTTONDOWN = 0x0204;
    public static int WM_RBUTTONUP = 0x0205;
    public static int WM_RBUTTONDBLCLK = 0x0206;
    public static int WM_MBUTTONDOWN = 0x207;
    public static int WM_MBUTTONUP = 0x208;
    public static int WM_MBUTTONDBLCLK = 0x209;
}
}
