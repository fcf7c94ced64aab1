/*
 * Receives the control's COM event callbacks and forwards each one to the owning AxRSWho.
 * AxRSWho.CreateSink creates one instance and registers it through a connection point. Each
 * callback wraps its arguments in the matching event class and calls the parent's internal Raise
 * method with the parent as sender, so subscribers see the wrapper rather than this object.
 */
using System.Runtime.InteropServices;

namespace AxRSWHOLib
{
    /// <summary>
    /// ClassInterfaceType.None means COM sees only the implemented event interface, with no
    /// generated class interface.
    /// </summary>
    [ClassInterface(ClassInterfaceType.None)]
    public class AxRSWhoEventMulticaster : RSWHOLib._DRSWhoEvents
    {

        private AxRSWho parent;

        public AxRSWhoEventMulticaster(AxRSWho parent)
        {
            this.parent = parent;
        }

        public virtual void SelChanged(object selection)
        {
            _DRSWhoEvents_SelChangedEvent e = new _DRSWhoEvents_SelChangedEvent(selection);
            parent.RaiseOnSelChanged(parent, e);
        }

        public virtual void Enter(object selection)
        {
            _DRSWhoEvents_EnterEvent e = new _DRSWhoEvents_EnterEvent(selection);
            parent.RaiseOnEnterEvent(parent, e);
        }

        public virtual void DoubleClick(object selection)
        {
            _DRSWhoEvents_DoubleClickEvent e = new _DRSWhoEvents_DoubleClickEvent(selection);
            parent.RaiseOnDoubleClickEvent(parent, e);
        }

        public virtual void RightClick(object path, object clientMenu)
        {
            _DRSWhoEvents_RightClickEvent e = new _DRSWhoEvents_RightClickEvent(path, clientMenu);
            parent.RaiseOnRightClick(parent, e);
        }

        public virtual void ClientMenuItemSelected(object path, short menuID)
        {
            _DRSWhoEvents_ClientMenuItemSelectedEvent e = new _DRSWhoEvents_ClientMenuItemSelectedEvent(path, menuID);
            parent.RaiseOnClientMenuItemSelected(parent, e);
        }
    }
}
