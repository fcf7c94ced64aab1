namespace ZalveLia.Acf.VsxBase.Hierarchy
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Design;
    using System.Runtime.InteropServices;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.OLE.Interop;
    using Microsoft.VisualStudio.Shell.Interop;
    using IServiceProvider = System.IServiceProvider;
    using IOleServiceProvider = Microsoft.VisualStudio.OLE.Interop.IServiceProvider;

    /// <summary>
    /// The hierarchy that the shell sees (IVsUIHierarchy): it keeps the node tree under
    /// <see cref="HierarchyRoot"/>, gives each node its item id, hands the shell's property queries
    /// to the node of the item id, and routes the commands by group and id: first
    /// <see cref="QueryCommandInternal"/> / <see cref="ExecCommandInternal"/>, then the handlers
    /// that the node's class declares, then those that this class declares for any node.
    /// </summary>
    public abstract class HierarchyManager : IVsUIHierarchy, IHierarchyManager, IDisposable
    {
        /// <summary>Command groups as constants, for the command attributes of derived classes.</summary>
        protected static class VsMenus
        {
            public const string guidStandardCommandSet97 = HierarchyNode.StandardCommandSet97;
            public const string guidStandardCommandSet2K = HierarchyNode.StandardCommandSet2K;
        }

        private const int NotSupported = (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
        private static readonly Guid UIHierarchyWindowCmds = VSConstants.GUID_VsUIHierarchyWindowCmds;

        private readonly Dictionary<uint, HierarchyNode> _nodes = new Dictionary<uint, HierarchyNode>();
        private readonly Dictionary<uint, IVsHierarchyEvents> _sinks = new Dictionary<uint, IVsHierarchyEvents>();
        private uint _nextItemId = 1;
        private uint _nextCookie = 1;
        private HierarchyNode _root;
        private IServiceProvider _site;
        private IOleServiceProvider _oleSite;

        public IServiceProvider Site
        {
            get { return _site; }
        }

        public bool IsClosed { get; private set; }

        /// <summary>The root node, made by <see cref="CreateHierarchyRoot"/> on first use.</summary>
        public HierarchyNode HierarchyRoot
        {
            get
            {
                if (_root == null)
                {
                    _root = CreateHierarchyRoot();
                    if (_root != null)
                    {
                        _root.Attach(this);
                    }
                }
                return _root;
            }
        }

        /// <summary>The hierarchy (solution) that holds this one, set by the shell on the root.</summary>
        public object ParentHierarchy { get; private set; }

        public uint ParentHierarchyItemId { get; private set; }

        protected abstract HierarchyNode CreateHierarchyRoot();

        /// <summary>The item id of this hierarchy's root in the hierarchy that holds it.</summary>
        public uint IdInParentHierarchy
        {
            get { return ParentHierarchyItemId; }
        }

        public HierarchyNode this[uint itemId]
        {
            get { return NodeFromItemId(itemId); }
        }

        /// <summary>The node of an item id, or null.</summary>
        public HierarchyNode NodeFromItemId(uint itemId)
        {
            if (itemId == VSConstants.VSITEMID_ROOT)
            {
                return HierarchyRoot;
            }
            HierarchyNode node;
            return _nodes.TryGetValue(itemId, out node) ? node : null;
        }

        public object GetService(Type serviceType)
        {
            return GetServiceCore(serviceType);
        }

        protected virtual object GetServiceCore(Type serviceType)
        {
            if (serviceType == null)
            {
                return null;
            }
            if (serviceType.IsInstanceOfType(this))
            {
                return this;
            }
            return _site != null ? _site.GetService(serviceType) : null;
        }

        /// <summary>Lets a derived hierarchy handle the status of a command before the nodes do.</summary>
        protected virtual bool QueryCommandInternal(HierarchyNode node, IntPtr pCmdText, CommandID commandId, ref NodeMenuCommand menuCommand)
        {
            return false;
        }

        /// <summary>Lets a derived hierarchy run a command before the nodes do.</summary>
        protected virtual bool ExecCommandInternal(HierarchyNode node, CommandID commandId, ref NodeMenuCommand menuCommand, IntPtr valueIn, IntPtr valueOut)
        {
            return false;
        }

        /// <summary>Shows the context menu of a node at the mouse position.</summary>
        protected virtual int ShowContextMenu(int menuId, Guid menuGroup, POINTS points)
        {
            IVsUIShell shell = GetService(typeof(SVsUIShell)) as IVsUIShell;
            if (shell == null)
            {
                return VSConstants.E_FAIL;
            }
            POINTS[] position = { points };
            return shell.ShowContextMenu(0, ref menuGroup, menuId, position, null);
        }

        public virtual void CloseInternal()
        {
            if (_root != null)
            {
                _root.Dispose();
                _root.Detach();
                _root = null;
            }
            IsClosed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing && !IsClosed)
            {
                CloseInternal();
            }
        }

        internal HierarchyId Register(HierarchyNode node)
        {
            if (ReferenceEquals(node, _root) || (_root == null && node.ParentNode == null))
            {
                return HierarchyId.Root;
            }
            uint id = _nextItemId++;
            _nodes[id] = node;
            return id;
        }

        internal void Unregister(HierarchyNode node)
        {
            _nodes.Remove((uint)node.HierarchyId);
        }

        internal void OnItemAdded(HierarchyNode parent, HierarchyNode previous, HierarchyNode node)
        {
            uint previousId = previous != null ? (uint)previous.HierarchyId : VSConstants.VSITEMID_NIL;
            foreach (IVsHierarchyEvents sink in new List<IVsHierarchyEvents>(_sinks.Values))
            {
                sink.OnItemAdded((uint)parent.HierarchyId, previousId, (uint)node.HierarchyId);
            }
        }

        internal void OnItemDeleted(HierarchyNode node)
        {
            foreach (IVsHierarchyEvents sink in new List<IVsHierarchyEvents>(_sinks.Values))
            {
                sink.OnItemDeleted((uint)node.HierarchyId);
            }
        }

        /// <summary>Hands one event to every sink that listens to this hierarchy.</summary>
        protected void RaiseHierarchyEvent(Action<IVsHierarchyEvents> raise)
        {
            foreach (IVsHierarchyEvents sink in new List<IVsHierarchyEvents>(_sinks.Values))
            {
                raise(sink);
            }
        }

        internal void OnInvalidateItems(HierarchyNode node)
        {
            foreach (IVsHierarchyEvents sink in new List<IVsHierarchyEvents>(_sinks.Values))
            {
                sink.OnInvalidateItems((uint)node.HierarchyId);
            }
        }

        internal void OnPropertyChanged(HierarchyNode node, PropertyId propId)
        {
            foreach (IVsHierarchyEvents sink in new List<IVsHierarchyEvents>(_sinks.Values))
            {
                sink.OnPropertyChanged((uint)node.HierarchyId, (int)propId, 0);
            }
        }

        #region IVsUIHierarchy

        public virtual int SetSite(IOleServiceProvider psp)
        {
            _oleSite = psp;
            _site = psp != null ? new Microsoft.VisualStudio.Shell.ServiceProvider(psp) : null;
            return VSConstants.S_OK;
        }

        public virtual int GetSite(out IOleServiceProvider ppSP)
        {
            ppSP = _oleSite;
            return VSConstants.S_OK;
        }

        public virtual int QueryClose(out int pfCanClose)
        {
            pfCanClose = 1;
            return VSConstants.S_OK;
        }

        public virtual int Close()
        {
            CloseInternal();
            return VSConstants.S_OK;
        }

        public virtual int GetGuidProperty(uint itemid, int propid, out Guid pguid)
        {
            pguid = Guid.Empty;
            return VSConstants.DISP_E_MEMBERNOTFOUND;
        }

        public virtual int SetGuidProperty(uint itemid, int propid, ref Guid rguid)
        {
            return VSConstants.DISP_E_MEMBERNOTFOUND;
        }

        public virtual int GetProperty(uint itemid, int propid, out object pvar)
        {
            HierarchyNode node = NodeFromItemId(itemid);
            if (node == null)
            {
                pvar = null;
                return VSConstants.E_INVALIDARG;
            }
            return node.GetProperty((PropertyId)propid, out pvar);
        }

        public virtual int SetProperty(uint itemid, int propid, object var)
        {
            if (itemid == VSConstants.VSITEMID_ROOT && propid == (int)__VSHPROPID.VSHPROPID_ParentHierarchy)
            {
                ParentHierarchy = var;
                return VSConstants.S_OK;
            }
            if (itemid == VSConstants.VSITEMID_ROOT && propid == (int)__VSHPROPID.VSHPROPID_ParentHierarchyItemid)
            {
                ParentHierarchyItemId = HierarchyId.FromVariant(var);
                return VSConstants.S_OK;
            }
            HierarchyNode node = NodeFromItemId(itemid);
            return node == null ? VSConstants.E_INVALIDARG : node.SetProperty((PropertyId)propid, var);
        }

        public virtual int GetNestedHierarchy(uint itemid, ref Guid iidHierarchyNested, out IntPtr ppHierarchyNested, out uint pitemidNested)
        {
            ppHierarchyNested = IntPtr.Zero;
            pitemidNested = 0;
            return VSConstants.E_FAIL;
        }

        public virtual int GetCanonicalName(uint itemid, out string pbstrName)
        {
            HierarchyNode node = NodeFromItemId(itemid);
            pbstrName = node != null ? node.CanonicalName : null;
            return pbstrName != null ? VSConstants.S_OK : VSConstants.E_NOTIMPL;
        }

        public virtual int ParseCanonicalName(string pszName, out uint pitemid)
        {
            pitemid = VSConstants.VSITEMID_NIL;
            foreach (HierarchyNode node in Visitor.HierarchyWalker.Descendants(HierarchyRoot))
            {
                if (string.Equals(node.CanonicalName, pszName, StringComparison.OrdinalIgnoreCase))
                {
                    pitemid = (uint)node.HierarchyId;
                    return VSConstants.S_OK;
                }
            }
            return VSConstants.E_FAIL;
        }

        public int Unused0() { return VSConstants.E_NOTIMPL; }
        public int Unused1() { return VSConstants.E_NOTIMPL; }
        public int Unused2() { return VSConstants.E_NOTIMPL; }
        public int Unused3() { return VSConstants.E_NOTIMPL; }
        public int Unused4() { return VSConstants.E_NOTIMPL; }

        public int AdviseHierarchyEvents(IVsHierarchyEvents pEventSink, out uint pdwCookie)
        {
            pdwCookie = _nextCookie++;
            _sinks[pdwCookie] = pEventSink;
            return VSConstants.S_OK;
        }

        public int UnadviseHierarchyEvents(uint dwCookie)
        {
            _sinks.Remove(dwCookie);
            return VSConstants.S_OK;
        }

        /// <summary>
        /// The state of each asked command on the node of the item id. A command that no handler
        /// knows answers OLECMDERR_E_NOTSUPPORTED, so the shell asks the next command target.
        /// </summary>
        public virtual int QueryStatusCommand(uint itemid, ref Guid pguidCmdGroup, uint cCmds, OLECMD[] prgCmds, IntPtr pCmdText)
        {
            HierarchyNode node = NodeFromItemId(itemid);
            if (node == null)
            {
                return VSConstants.E_INVALIDARG;
            }
            if (pguidCmdGroup == UIHierarchyWindowCmds)
            {
                return NotSupported;
            }
            for (int i = 0; i < cCmds; i++)
            {
                NodeMenuCommand command = new NodeMenuCommand(new CommandID(pguidCmdGroup, (int)prgCmds[i].cmdID));
                if (!QueryCommandInternal(node, pCmdText, command.CommandId, ref command) &&
                    !node.QueryCommand(command) &&
                    !CommandMap.For(GetType()).Query(this, node, command))
                {
                    return NotSupported;
                }
                prgCmds[i].cmdf = (uint)command.OleStatus;
                if (command.Text != null && pCmdText != IntPtr.Zero)
                {
                    SetCommandText(pCmdText, command.Text);
                }
            }
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Runs a command on the node of the item id: the hierarchy window's right click, double
        /// click and Enter, else the handler found by group and id. A handler that leaves
        /// IsHandle false hands the command back to the shell.
        /// </summary>
        public virtual int ExecCommand(uint itemid, ref Guid pguidCmdGroup, uint nCmdID, uint nCmdexecopt, IntPtr pvaIn, IntPtr pvaOut)
        {
            HierarchyNode node = NodeFromItemId(itemid);
            if (node == null)
            {
                return VSConstants.E_INVALIDARG;
            }
            if (pguidCmdGroup == UIHierarchyWindowCmds)
            {
                switch ((VSConstants.VsUIHierarchyWindowCmdIds)nCmdID)
                {
                    case VSConstants.VsUIHierarchyWindowCmdIds.UIHWCMDID_RightClick:
                        POINTS points = new POINTS();
                        if (pvaIn != IntPtr.Zero)
                        {
                            uint position = HierarchyId.FromVariant(Marshal.GetObjectForNativeVariant(pvaIn));
                            points.x = (short)(position & 0xffff);
                            points.y = (short)(position >> 16);
                        }
                        return ShowContextMenu(node.MenuCommandId, node.MenuCommandGuid, points);
                    case VSConstants.VsUIHierarchyWindowCmdIds.UIHWCMDID_DoubleClick:
                    case VSConstants.VsUIHierarchyWindowCmdIds.UIHWCMDID_EnterKey:
                        node.DoDefaultAction();
                        return VSConstants.S_OK;
                    default:
                        return NotSupported;
                }
            }
            NodeMenuCommand command = new NodeMenuCommand(new CommandID(pguidCmdGroup, (int)nCmdID));
            if (!ExecCommandInternal(node, command.CommandId, ref command, pvaIn, pvaOut) &&
                !node.InvokeCommand(command) &&
                !CommandMap.For(GetType()).Invoke(this, node, command))
            {
                return NotSupported;
            }
            return command.IsHandle ? VSConstants.S_OK : NotSupported;
        }

        #endregion

        /// <summary>Writes the command text into the shell's OLECMDTEXT when it asks for the name.</summary>
        private static void SetCommandText(IntPtr pCmdText, string text)
        {
            const int flagsOffset = 0, actualOffset = 4, bufferOffset = 8, textOffset = 12;
            uint flags = (uint)Marshal.ReadInt32(pCmdText, flagsOffset);
            if ((flags & (uint)OLECMDTEXTF.OLECMDTEXTF_NAME) == 0)
            {
                return;
            }
            int buffer = Marshal.ReadInt32(pCmdText, bufferOffset);
            int count = Math.Min(text.Length, Math.Max(buffer - 1, 0));
            for (int i = 0; i < count; i++)
            {
                Marshal.WriteInt16(pCmdText, textOffset + 2 * i, text[i]);
            }
            if (buffer > 0)
            {
                Marshal.WriteInt16(pCmdText, textOffset + 2 * count, 0);
            }
            Marshal.WriteInt32(pCmdText, actualOffset, count + 1);
        }
    }
}
