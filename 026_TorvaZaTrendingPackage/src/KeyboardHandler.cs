/*
 * Watches key events in the embedded browser and turns Ctrl+S into a project save on the owning
 * trend node.
 */
using CefSharp;


namespace TorvaZa.TrendingPackage
{
    public class KeyboardHandler : IKeyboardHandler
    {
        private const int S = 0x53;

        private Nodes.TrendNode node;

        public KeyboardHandler(Nodes.TrendNode node)
        {
            this.node = node;
        }

        public bool OnKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey)
        {
            // Any event with this key code is reported as handled by returning true, whatever the
            // modifiers or event type.
            if (windowsKeyCode == S)
            {
                // Uses equality, not a flag test, so only Control on its own qualifies;
                // Ctrl+Shift+S and non-RawKeyDown events do not save.
                if (modifiers == CefEventFlags.ControlDown && type == KeyType.RawKeyDown)
                {
                    this.node?.SaveProject();
                }

                return true;
            }

            return false;
        }

        public bool OnPreKeyEvent(IWebBrowser browserControl, IBrowser browser, KeyType type, int windowsKeyCode, int nativeKeyCode, CefEventFlags modifiers, bool isSystemKey, ref bool isKeyboardShortcut)
        {
            return false;
        }
    }
}
