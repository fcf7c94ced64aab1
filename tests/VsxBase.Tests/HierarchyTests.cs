using System;
using System.Collections.Generic;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using Microsoft.VisualStudio.Shell.Interop;
using Xunit;
using ZalveLia.Acf.VsxBase.Hierarchy;

public class HierarchyTests
{
    private const int NotSupported = (int)Microsoft.VisualStudio.OLE.Interop.Constants.OLECMDERR_E_NOTSUPPORTED;
    private static readonly Guid Std97 = VSConstants.GUID_VSStandardCommandSet97;

    private class Node : HierarchyNode
    {
        private readonly string _caption;
        public readonly List<string> Log = new List<string>();
        public Node(string caption) { _caption = caption; }
        public override string Caption { get { return _caption; } }

        [QueryCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.Cut)]
        private void CutQuery(HierarchyNode node, NodeMenuCommand command) { command.Enabled = false; }

        [InvokeCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.Copy)]
        private void CopyInvoke(HierarchyNode node, NodeMenuCommand command) { Log.Add("copy " + node.Caption); }

        [InvokeCommand(StandardCommandSet97, VSConstants.VSStd97CmdID.Rename)]
        private void RenameInvoke(HierarchyNode node, NodeMenuCommand command) { command.IsHandle = false; }
    }

    private class Manager : HierarchyManager
    {
        public readonly Node Root = new Node("Project");
        protected override HierarchyNode CreateHierarchyRoot() { return Root; }

        [QueryCommand(VsMenus.guidStandardCommandSet97, VSConstants.VSStd97CmdID.Paste)]
        protected void PasteQuery(HierarchyNode node, NodeMenuCommand command) { command.Visible = node.Caption != "Project"; }
    }

    private static int Query(Manager manager, HierarchyNode node, VSConstants.VSStd97CmdID id, out uint cmdf)
    {
        Guid group = Std97;
        OLECMD[] cmds = { new OLECMD { cmdID = (uint)id } };
        int hr = manager.QueryStatusCommand((uint)node.HierarchyId, ref group, 1, cmds, IntPtr.Zero);
        cmdf = cmds[0].cmdf;
        return hr;
    }

    private static int Exec(Manager manager, HierarchyNode node, VSConstants.VSStd97CmdID id)
    {
        Guid group = Std97;
        return manager.ExecCommand((uint)node.HierarchyId, ref group, (uint)id, 0, IntPtr.Zero, IntPtr.Zero);
    }

    [Fact]
    public void CommandsAreRoutedByGroupAndIdToTheNodeThenToTheManager()
    {
        var manager = new Manager();
        var child = new Node("Pou");
        manager.HierarchyRoot.AddChild(child);

        uint cmdf;
        Assert.Equal(VSConstants.S_OK, Query(manager, child, VSConstants.VSStd97CmdID.Cut, out cmdf));
        Assert.Equal((uint)OLECMDF.OLECMDF_SUPPORTED, cmdf);

        Assert.Equal(VSConstants.S_OK, Query(manager, child, VSConstants.VSStd97CmdID.Paste, out cmdf));
        Assert.Equal((uint)(OLECMDF.OLECMDF_SUPPORTED | OLECMDF.OLECMDF_ENABLED), cmdf);
        Query(manager, manager.Root, VSConstants.VSStd97CmdID.Paste, out cmdf);
        Assert.NotEqual(0u, cmdf & (uint)OLECMDF.OLECMDF_INVISIBLE);

        Assert.Equal(NotSupported, Query(manager, child, VSConstants.VSStd97CmdID.Delete, out cmdf));
        Guid otherGroup = Guid.NewGuid();
        Assert.Equal(NotSupported, manager.ExecCommand((uint)child.HierarchyId, ref otherGroup, (uint)VSConstants.VSStd97CmdID.Copy, 0, IntPtr.Zero, IntPtr.Zero));

        Assert.Equal(VSConstants.S_OK, Exec(manager, child, VSConstants.VSStd97CmdID.Copy));
        Assert.Equal(new[] { "copy Pou" }, child.Log);
        // A handler that leaves the command to the shell answers "not supported" after running.
        Assert.Equal(NotSupported, Exec(manager, child, VSConstants.VSStd97CmdID.Rename));
    }

    [Fact]
    public void NodesAnswerTheTreePropertiesAndSkipHiddenChildren()
    {
        var manager = new Manager();
        var hidden = new Node("A") { Visible = false };
        var b = new Node("B");
        var c = new Node("C");
        manager.HierarchyRoot.AddChild(c);
        manager.HierarchyRoot.AddChild(hidden);
        manager.HierarchyRoot.AddChild(b);

        object value;
        Assert.Equal(VSConstants.S_OK, manager.GetProperty(VSConstants.VSITEMID_ROOT, (int)__VSHPROPID.VSHPROPID_FirstChild, out value));
        Assert.Equal((int)(uint)b.HierarchyId, value);
        manager.GetProperty((uint)b.HierarchyId, (int)__VSHPROPID.VSHPROPID_NextSibling, out value);
        Assert.Equal((int)(uint)c.HierarchyId, value);
        manager.GetProperty((uint)c.HierarchyId, (int)__VSHPROPID.VSHPROPID_NextSibling, out value);
        Assert.Equal(unchecked((int)VSConstants.VSITEMID_NIL), value);
        manager.GetProperty((uint)c.HierarchyId, (int)__VSHPROPID.VSHPROPID_Parent, out value);
        Assert.Equal(unchecked((int)VSConstants.VSITEMID_ROOT), value);
        manager.GetProperty((uint)c.HierarchyId, (int)__VSHPROPID.VSHPROPID_Caption, out value);
        Assert.Equal("C", value);
        Assert.Equal(VSConstants.DISP_E_MEMBERNOTFOUND, manager.GetProperty((uint)c.HierarchyId, (int)__VSHPROPID.VSHPROPID_IconIndex, out value));

        uint removedId = (uint)b.HierarchyId;
        manager.HierarchyRoot.RemoveChild(b, true);
        Assert.Null(manager.NodeFromItemId(removedId));
        Assert.True(b.HierarchyId.IsNil);
        manager.GetProperty(VSConstants.VSITEMID_ROOT, (int)__VSHPROPID.VSHPROPID_FirstChild, out value);
        Assert.Equal((int)(uint)c.HierarchyId, value);
    }

    private class Sink : IVsHierarchyEvents
    {
        public readonly List<string> Log = new List<string>();
        public int OnItemAdded(uint itemidParent, uint itemidSiblingPrev, uint itemidAdded) { Log.Add("added " + itemidAdded); return 0; }
        public int OnItemsAppended(uint itemidParent) { return 0; }
        public int OnItemDeleted(uint itemid) { Log.Add("deleted " + itemid); return 0; }
        public int OnPropertyChanged(uint itemid, int propid, uint flags) { return 0; }
        public int OnInvalidateItems(uint itemidParent) { Log.Add("invalidate " + itemidParent); return 0; }
        public int OnInvalidateIcon(IntPtr hicon) { return 0; }
    }

    [Fact]
    public void TreeRedrawsReachTheShellAndUnsetExpansionFollowsTheDefault()
    {
        var manager = new Manager();
        var child = new Node("Programs") { ExpandByDefault = true };
        manager.HierarchyRoot.AddChild(child);
        var sink = new Sink();
        uint cookie;
        manager.AdviseHierarchyEvents(sink, out cookie);

        child.UINode.Invalidate();
        child.UINode.RaiseDeleteEvent();
        Assert.Equal(new[] { "invalidate " + (uint)child.HierarchyId, "deleted " + (uint)child.HierarchyId }, sink.Log);

        object value;
        manager.GetProperty((uint)child.HierarchyId, (int)__VSHPROPID.VSHPROPID_Expanded, out value);
        Assert.Equal(true, value);
        child.IsExpanded = false;
        manager.GetProperty((uint)child.HierarchyId, (int)__VSHPROPID.VSHPROPID_Expanded, out value);
        Assert.Equal(false, value);
    }
}
