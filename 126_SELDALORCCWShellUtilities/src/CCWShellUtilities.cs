/*
 * Exposes one shared shell-helper instance, which registers itself with CCWSingleton when the type
 * is first used, along with static helpers that work with Visual Studio through COM interfaces.
 * EnumHierarchyItems walks a project hierarchy depth-first. It follows nested hierarchies and
 * sibling chains and collects the dotted path of the first program or dictionary node found at
 * least two levels below its starting name. GetItemId turns each child or sibling VARIANT into an
 * item id. OpenEditorPaneDocument finds or opens a document through its owning project, shows its
 * window frame, and releases any COM pointer it obtained.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using System.Reflection;
using System.Diagnostics.CodeAnalysis;
using ZalveLia.Acf.Core.Authoring;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.OLE.Interop;
using System.Windows.Forms;
using TorvaZa.ConnectedComponentsWorkbench.InfoModelBase;
using ZalveLia.Acf.VsxBase.Utility;
using ZalveLia.ObviFen.Vsx;
using ZalveLia.ObviFen.Aam;
using TorvaZa.ConnectedComponentsWorkbench.CCWSingletons;
using SELDALOR.Logger;
using ZalveLia.Acf.ProjectType;
using ZalveLia.Acf.ProjectType.TreeNodes;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.CCWShellUtilities
{
    public class CCWShellUtilities : ICCWShellUtilities
    {
        public static readonly Guid Micro800ToolWindowGuid = new Guid("78188AE3-316D-4a6b-8AD1-D985B7B8D0ED");
        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        private MotionZalveLiaUtils m_MotionUtils;

        /// <summary>
        /// The constructor is private so the only instance is the one built by the static
        /// constructor; registering here makes it available under Provider_CCWShellUtilities as
        /// soon as the type is first touched.
        /// </summary>
        private CCWShellUtilities()
        {
            CCWSingleton.Instance.AddServiceProvider(CCWSingleton.Provider_CCWShellUtilities, this);
        }

        [SuppressMessage("Microsoft.Performance", "CA1810:InitializeReferenceTypeStaticFieldsInline",
                Justification = "Static Constructor is needed to ensure static members are only initailized on first use")]
        static CCWShellUtilities()
        {
            Instance = new CCWShellUtilities();
        }

        public static CCWShellUtilities Instance
        { get; private set; }

        /// <summary>
        /// Node-type GUID compared against IAcfTreeNode.NodeType.Guid in EnumHierarchyItems to
        /// recognise dictionary nodes.
        /// </summary>
        private static readonly Guid GUID_Dictionary = new Guid("{650a448d-5910-4bd4-b461-7695e0d5ea73}");

        public string GetMicro800ProjectPath()
        {
            return Micro800Utility.Micro800ProjectPath;
        }

        public IMotionZalveLiaUtil MotionUtils
        {
            get
            {
                // Created on the first read and reused by later reads on this instance.
                if (m_MotionUtils == null)
                {
                    m_MotionUtils = new MotionZalveLiaUtils();
                }
                return m_MotionUtils;
            }
        }

        public ISymbolTableUtils GetSymbolTableUtils()
        {
            // A new SymbolTableUtils is returned on each call; nothing is cached.
            return new SymbolTableUtils();
        }

        /// <summary>
        /// Recursive walk: recursionLevel tracks depth, parentName accumulates item names each
        /// followed by a backslash, and listOfSolutionItem is shared by every recursive call, so a
        /// match at any depth lands in the caller's list.
        /// </summary>
        public static void EnumHierarchyItems(IVsHierarchy hierarchy, uint itemid, int recursionLevel, bool hierIsSolution, bool visibleNodesOnly, List<string> listOfSolutionItem, string parentName, eType pouOrDictionary)
        {
            int hr;
            IntPtr nestedHierarchyObj;
            uint nestedItemId;
            Guid hierGuid = typeof(IVsHierarchy).GUID;
            // If the item hosts a nested hierarchy, the walk moves to that hierarchy's root with
            // the same level and parent name and hierIsSolution set to false, and this item's own
            // children are not visited.
            hr = hierarchy.GetNestedHierarchy(itemid, ref hierGuid, out nestedHierarchyObj, out nestedItemId);
            if (hr == VSConstants.S_OK && IntPtr.Zero != nestedHierarchyObj)
            {
                IVsHierarchy nestedHierarchy = System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(nestedHierarchyObj) as IVsHierarchy;
                // GetObjectForIUnknown yields a wrapper that holds its own reference, so the raw
                // pointer from GetNestedHierarchy is released here to balance its count.
                System.Runtime.InteropServices.Marshal.Release(nestedHierarchyObj);
                if (nestedHierarchy != null)
                {
                    EnumHierarchyItems(nestedHierarchy, nestedItemId, recursionLevel, false, visibleNodesOnly, listOfSolutionItem, parentName, pouOrDictionary);
                }
                return;
            }
            
            object name;
            hr = hierarchy.GetProperty(itemid, (int)__VSHPROPID.VSHPROPID_Name, out name);
            string thisname = (string)name;//Assume the type is string

            // Backslashes in parentName give the depth below the start: with an empty initial
            // parentName, the root sees 0, its children see "Root\" (1) and grandchildren
            // "Root\Child\" (2), so only items two or more levels down are tested.
            int count = 0;
            foreach (var c in parentName)
            {
                if (c == '\\')
                {
                    count++;
                }
            }
            if (count >= 2)//second level?
            {
                Object oPtoItem = null;
                // The object returned for property 32769 is used only if it is an IAcfTreeNode.
                hierarchy.GetProperty(itemid, 32769, out oPtoItem);
                IAcfTreeNode itemNode = oPtoItem as IAcfTreeNode;
                // Program nodes match in either mode; dictionary nodes match only when
                // pouOrDictionary is eType.Dictionary.
                if (itemNode != null && ((pouOrDictionary == eType.Dictionary && itemNode.NodeType.Guid.Equals(GUID_Dictionary)) || itemNode.NodeType is NodeTypeProgram/*POU*/))
                {
                    // Separators become dots, so a path A\B\C is stored as A.B.C; returning here
                    // skips the matched node's children.
                    listOfSolutionItem.Add(itemNode.Path.Replace("\\", "."));
                    return;
                }
            }
            // Only non-matching items extend the level and name, so each child receives its
            // parent's name plus a trailing backslash.
            ++recursionLevel;
            parentName += thisname;
            parentName += "\\";

            // test for child first, because some hierarchy items may have
            // children but do not want to show an expansion
            // glyph unless they actually have children to show.
            object pvar;
            // The visible-child chain is used when visibleNodesOnly is set, or for the solution's
            // first-level children (level 1 after the increment means this call began at 0);
            // otherwise every child is enumerated.
            hr = hierarchy.GetProperty(itemid, (visibleNodesOnly || (hierIsSolution && recursionLevel == 1)) ? (int)__VSHPROPID.VSHPROPID_FirstVisibleChild : (int)__VSHPROPID.VSHPROPID_FirstChild, out pvar);
            ErrorHandler.ThrowOnFailure(hr);
            if (hr == VSConstants.S_OK)
            // found at least one child
            {
                // item ID of the child. Since the actual ID is VT_UINT or VT_I4, cast to object and then unbox via cast to uint.
                uint currentItemid = GetItemId(pvar);

                // GetItemId returns VSITEMID_NIL for a null or unhandled VARIANT as well as for
                // the real end marker, and either one ends the sibling loop.
                while (currentItemid != VSConstants.VSITEMID_NIL)
                {
                    EnumHierarchyItems(hierarchy, currentItemid, recursionLevel, false, visibleNodesOnly, listOfSolutionItem, parentName, pouOrDictionary);
                    // Once the shared list holds any entry this loop stops, and each enclosing
                    // call stops the same way, so a walk started with an empty list records at
                    // most one item.
                    if (listOfSolutionItem.Count > 0)
                    {
                        break;
                    }
                    // Siblings are fetched with the same visible-or-all choice as the first child,
                    // so one level is walked consistently.
                    hr = hierarchy.GetProperty(currentItemid, (visibleNodesOnly || (hierIsSolution && recursionLevel == 1)) ? (int)__VSHPROPID.VSHPROPID_NextVisibleSibling : (int)__VSHPROPID.VSHPROPID_NextSibling, out pvar);
                    if (hr == VSConstants.S_OK)
                    {
                        currentItemid = GetItemId(pvar);
                    }
                    else
                    {
                        // A failing HRESULT throws here; a success code other than S_OK reaches
                        // the break and ends the loop.
                        ErrorHandler.ThrowOnFailure(hr);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the item id.
        /// </summary>
        /// <param name="pvar">VARIANT holding an itemid.</param>
        /// <returns>Item Id of the concerned node</returns>
        private static uint GetItemId(object pvar)
        {
            // Unboxing needs the exact boxed type, so each integer type the VARIANT may hold is
            // tested in turn; null and any other type map to VSITEMID_NIL.
            if (pvar == null)
            {
                return VSConstants.VSITEMID_NIL;
            }

            if (pvar is int)
            {
                return (uint)((int)pvar);
            }

            if (pvar is uint)
            {
                return (uint)pvar;
            }

            if (pvar is short)
            {
                return (uint)((short)pvar);
            }

            if (pvar is ushort)
            {
                return ((ushort)pvar);
            }

            if (pvar is long)
            {
                return (uint)((long)pvar);
            }

            return VSConstants.VSITEMID_NIL;
        }

        /// <summary>
        /// Opens uri in its primary logical view and shows its frame; it does nothing when uri is
        /// null or when the open-document or IAcfSolution service is unavailable.
        /// </summary>
        public static void OpenEditorPaneDocument(string uri)
        {
            // Get the IVsUIShellOpenDocument from the serviceprovider manager.
            IVsUIShellOpenDocument pShellOpenDocument = Package.GetGlobalService(typeof(SVsUIShellOpenDocument)) as IVsUIShellOpenDocument;
            IAcfSolution m_acfSolution = Package.GetGlobalService(typeof(IAcfSolution)) as IAcfSolution;
            if (uri != null && m_acfSolution != null && pShellOpenDocument != null)
            {
                // Make sure we have a document wait
                IntPtr pDocDataEx = IntPtr.Zero;
                // The returned pointer is treated as a reference owned by this method and released
                // in the finally block; IntPtr.Zero sends control to the project lookup below.
                pDocDataEx = Utilities.BrowseVsRdtForDocument(uri);

                try
                {
                    IVsWindowFrame wf = null;
                    if (pDocDataEx == IntPtr.Zero)
                    {
                        // Check if the doc is in current project
                        Microsoft.VisualStudio.OLE.Interop.IServiceProvider isp;
                        IVsUIHierarchy hier;
                        uint itemId;
                        int retVal;

                        Guid view = VSConstants.LOGVIEWID_Primary;

                        // A failing HRESULT is logged and ends the call; otherwise retVal tells
                        // whether the file belongs to a project.
                        if (Microsoft.VisualStudio.ErrorHandler.Failed(pShellOpenDocument.IsDocumentInAProject(uri, out hier, out itemId, out isp, out retVal)))
                        {
                            logger_.Error("IsDocumentInAProject fails, page:" + uri);
                            return;
                        }

                        if (retVal == 1)   //yes, the page is in the current project
                        {
                            // Okay, we should be able to open this view guid in the given
                            // project, which is a path of the file name given
                            if (Microsoft.VisualStudio.ErrorHandler.Failed(pShellOpenDocument.OpenDocumentViaProject(uri, ref view, out isp, out hier, out itemId, out wf)))
                            {
                                // A failed open ends the call without logging.
                                return;
                            }

                            // Retry getting a document
                            pDocDataEx = Utilities.BrowseVsRdtForDocument(uri);
                        }
                        else
                        {
                            logger_.Error("Cannot Goto page:\"" + uri + "\", this page is not in current project.");
                            return;
                        }
                    }
                    else
                    {
                        Guid view = VSConstants.LOGVIEWID_Primary;
                        Microsoft.VisualStudio.OLE.Interop.IServiceProvider isp;
                        IVsUIHierarchy hier;
                        uint itemId;

                        // Even when the lookup already returned a pointer, the document is opened
                        // through its project to obtain the window frame; the HRESULT is not
                        // checked, so wf may stay null.
                        pShellOpenDocument.OpenDocumentViaProject(uri, ref view, out isp, out hier, out itemId, out wf);
                    }

                    // Get at the window
                    if (pDocDataEx != IntPtr.Zero && wf != null)
                    {
                        // The frame is shown only when both a document pointer and a frame were
                        // obtained.
                        wf.Show();
                    }
                }
                finally
                {
                    // This also runs on the early returns, so whichever lookup produced a non-zero
                    // pointer has it released once.
                    if (pDocDataEx != IntPtr.Zero)
                        System.Runtime.InteropServices.Marshal.Release(pDocDataEx);
                }
            }
        }
    }
}
