namespace ZalveLia.Acf.VsxBase.Hierarchy
{
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// The hierarchy property ids that a node answers (the values of __VSHPROPID); other ids are
    /// passed by casting the __VSHPROPID value.
    /// </summary>
    public enum PropertyId
    {
        Parent = __VSHPROPID.VSHPROPID_Parent,
        FirstChild = __VSHPROPID.VSHPROPID_FirstChild,
        NextSibling = __VSHPROPID.VSHPROPID_NextSibling,
        Root = __VSHPROPID.VSHPROPID_Root,
        SaveName = __VSHPROPID.VSHPROPID_SaveName,
        Caption = __VSHPROPID.VSHPROPID_Caption,
        IconIndex = __VSHPROPID.VSHPROPID_IconIndex,
        Expandable = __VSHPROPID.VSHPROPID_Expandable,
        ExpandByDefault = __VSHPROPID.VSHPROPID_ExpandByDefault,
        Name = __VSHPROPID.VSHPROPID_Name,
        SortPriority = __VSHPROPID.VSHPROPID_SortPriority,
        Expanded = __VSHPROPID.VSHPROPID_Expanded,
        BrowseObject = __VSHPROPID.VSHPROPID_BrowseObject,
        EditLabel = __VSHPROPID.VSHPROPID_EditLabel,
        ExtObject = __VSHPROPID.VSHPROPID_ExtObject,
        ParentHierarchy = __VSHPROPID.VSHPROPID_ParentHierarchy,
        ParentHierarchyItemid = __VSHPROPID.VSHPROPID_ParentHierarchyItemid,
        IsHiddenItem = __VSHPROPID.VSHPROPID_IsHiddenItem,
        StateIconIndex = __VSHPROPID.VSHPROPID_StateIconIndex,
    }
}
