/*
 * Exposes an ACF project to the Visual Studio property grid and property-page host. It is built
 * from a project manager that must be an AcfProjectManager. Name and Path come from that manager.
 * Property-page requests read the hierarchy's CLSID list property. Documentation, synchronization
 * and post-initialization calls go to the wrapped AcfProject. Change events keep their own handler
 * fields, which PostInitialize overwrites with the handlers it receives.
 */
namespace ZalveLia.Acf.ProjectType
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.OLE.Interop;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Globalization;
    using ZalveLia.Acf.VsxBase.Hierarchy;    
    using ZalveLia.Acf.VsxBase.Shell;
    using ZalveLia.Acf.VsxBase.Utility;
    using Conc = ZalveLia.Acf.ProjectType.Concrete;

    /// <summary>
    /// Browse object for the project root node. It answers the COM interfaces the shell asks the
    /// selected node for, and its browsable properties appear in the Properties window.
    /// </summary>
    [Guid("d870092d-2eb6-4979-90dc-cfca00c8b5d2")]
    public class ProjectPropertyObject : ProjectPropertyObjectBase, ISpecifyPropertyPages, IVsSpecifyProjectDesignerPages, IRefProjectManager,
           IVsGetCfgProvider, IVsBrowseObject, IAcfDocumentedPart, IAcfNotifyChange, IAcfPart, INotifyPropertyChanging, INotifyPropertyChanged
    {
        // self manager ref
        private readonly ProjectManager _manager;

        /// <summary>
        /// Concrete project taken from the manager at construction; the constructor rejects null,
        /// so it is set for the object's lifetime.
        /// </summary>
        private readonly Conc.AcfProject _acfProject;

        /// <summary>
        /// The manager is checked for null only after it is stored. The cast to
        /// Nodes.AcfProjectManager throws InvalidCastException for any other manager type. Both
        /// null checks report the parameter name "manager", including when the manager has no
        /// AcfProject.
        /// </summary>
        public ProjectPropertyObject(ProjectManager manager)
        : base()
        {
            _manager = manager;
            if (_manager == null)
            {
                throw new ArgumentNullException("manager");
            }

            _acfProject = ((Nodes.AcfProjectManager)_manager).AcfProject;
            if (_acfProject == null)
            {
                throw new ArgumentNullException("manager");
            }
        }

        /// <summary>
        /// Builds the grid header from a localized prefix and the project name, e.g. a prefix of
        /// "Project" and a name of "Plant1" give "Project: Plant1".
        /// </summary>
        public override string GetClassName()
        {
            return SRes.Project + ": " + this.Name;
        }


        [Browsable(false)]
        public ZalveLia.Acf.VsxBase.Hierarchy.ProjectManager ProjectMgr
        {
            get { return _manager; }
        }

        #region ISpecifyPropertyPages
        /// <summary>
        /// ISpecifyPropertyPages entry point. It fills the same pages[0] slot as the designer-pages
        /// path through the shared helper.
        /// </summary>
        public void GetPages(CAUUID[] pages)
        {
            GetCommonPropertyPages(pages);
        }
        #endregion

        #region IVsSpecifyProjectDesignerPages
        /// <summary>
        /// Same page list as GetPages, returned with S_OK for the project designer.
        /// </summary>
        public int GetProjectDesignerPages(CAUUID[] pages)
        {
            this.GetCommonPropertyPages(pages);
            return VSConstants.S_OK;
        }
        #endregion

        /// <summary>
        /// Asks the root item (VSITEMID_ROOT) for VSHPROPID_PropertyPagesCLSIDList, a
        /// semicolon-delimited GUID string. It writes the result only into pages[0], so the caller
        /// must pass an array of at least one element; null or empty arrays throw. A string holding
        /// two GUIDs gives a CAUUID with two entries. An absent property or a string with no GUIDs
        /// gives cElems = 0.
        /// </summary>
        private void GetCommonPropertyPages(CAUUID[] pages)
        {
            if (pages == null)
            {
                throw new ArgumentNullException("pages");
            }

            if (pages.Length == 0)
            {
                throw new ArgumentException();
            }

            string pageguid = string.Empty;
            object objProp;

            IVsHierarchy hierarchy = this.ProjectMgr as IVsHierarchy;
            hierarchy.GetProperty(VSConstants.VSITEMID_ROOT, (int)__VSHPROPID2.VSHPROPID_PropertyPagesCLSIDList, out objProp);

            if (objProp != null)
            {
                pageguid = (string)objProp;
                // The parser may return null or an empty array. Both cases fall into the
                // zero-element branch below instead of building an empty CAUUID from the array.
                Guid[] guidsArray = Utilities.GuidsArrayFromSemicolonDelimitedStringOfGuids(pageguid);

                if (guidsArray == null || guidsArray.Length == 0)
                {
                    pages[0] = new CAUUID();
                    pages[0].cElems = 0;
                    return;
                }
                else
                {
                    pages[0] = PackageUtilities.CreateCAUUIDFromGuidArray(guidsArray);
                    return;
                }
            }
            // Reached only when the hierarchy returned no value for the property.
            pages[0] = new CAUUID();
            pages[0].cElems = 0;
        }

        /// <summary>
        /// Hides the base member with new. It always reports the owning project manager as the
        /// hierarchy and the root item id, so browse-object consumers resolve to the project node.
        /// </summary>
        public new int GetProjectItem(out IVsHierarchy pHier, out uint pItemid)
        {
            pHier = this.ProjectMgr;
            pItemid = (uint)HierarchyId.Root;
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Configuration provider requests are delegated to the project manager unchanged,
        /// including its return code.
        /// </summary>
        public new int GetCfgProvider(out IVsCfgProvider ppCfgProvider)
        { 
            return this.ProjectMgr.GetCfgProvider(out ppCfgProvider); 
        }

        #region Properties for the ISpecifyPropertyPage
        [SRAcf.Category(typeof(Viewpoints), "CategoryInfo"), SRAcf.DisplayName(typeof(Viewpoints), "PropertyNameCaption"), SRAcf.Description(typeof(Viewpoints), "PropertyProjectNameDescription")]
        public string Name
        {
            get { return _manager.ProjectName; }
        }

        [SRAcf.Category(typeof(Viewpoints), "CategoryInfo"), SRAcf.DisplayName(typeof(Viewpoints), "PropertyPathCaption"), SRAcf.Description(typeof(Viewpoints), "PropertyProjectPathDescription")]
        public string Path
        {
            get { return _manager.FileName; }
        }

        /// <summary>
        /// Hidden from the grid and always returns 0.
        /// </summary>
        [Browsable(false)]
        public int TargetFramework
        {
            get { return 0; }
        }
        #endregion

        /// <summary>
        /// Read through a fresh cast of the manager instead of the cached _acfProject.
        /// ExpandableObjectConverter lets the grid show the CAM project's own properties as a
        /// sub-tree.
        /// </summary>
        [SRAcf.Category(typeof(Viewpoints), "CategoryCAM"), SRAcf.DisplayName(typeof(Viewpoints), "PropertyCAMProjectCaption"), SRAcf.Description(typeof(Viewpoints), "PropertyCAMProjectDescription")]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        public override object CamProject
        {
            get { return ((Nodes.AcfProjectManager)_manager).AcfProject.CamProject; }
        }

        #region IRefProjectManager Members
        #endregion

        #region SyncRoot
        /// <summary>
        /// Lock object shared with the wrapped project. Callers that lock on either object
        /// serialize against each other. The typeof(IAcfPart) fallback is one process-wide object.
        /// </summary>
        [Browsable(false)]
        public object SyncRoot
        {
            get
            {
                if (_acfProject == null)
                {
                    return typeof(IAcfPart);
                }
                else
                {
                    return _acfProject.SyncRoot;
                }
            }
        }
        #endregion

        #region INotifyPropertyChanging
        /// <summary>
        /// Backing field for PropertyChanging. It is changed by the compare-and-swap accessors
        /// below and by direct assignment in PostInitialize.
        /// </summary>
        private PropertyChangingEventHandler onPropertyChangingDelegate;
        public event PropertyChangingEventHandler PropertyChanging
        {
            // Lock-free add: combine the handler into a snapshot, then CompareExchange it in. If
            // another thread replaced the field in between, the returned value differs from the
            // snapshot and the loop retries with the newer list.
            add
            {
                PropertyChangingEventHandler prevHander;
                PropertyChangingEventHandler currentHander = onPropertyChangingDelegate;
                do
                {
                    prevHander = currentHander;
                    PropertyChangingEventHandler newHander = (PropertyChangingEventHandler)System.Delegate.Combine(prevHander, value);
                    currentHander = (PropertyChangingEventHandler)System.Threading.Interlocked.CompareExchange(ref onPropertyChangingDelegate, newHander, prevHander);
                } while (currentHander != prevHander);
            }
            // Same compare-and-swap loop as add, using Delegate.Remove. Removing a handler that is
            // not subscribed leaves the list unchanged and ends after one pass.
            remove
            {
                PropertyChangingEventHandler prevHander;
                PropertyChangingEventHandler currentHander = onPropertyChangingDelegate;
                do
                {
                    prevHander = currentHander;
                    PropertyChangingEventHandler newHander = (PropertyChangingEventHandler)System.Delegate.Remove(prevHander, value);
                    currentHander = (PropertyChangingEventHandler)System.Threading.Interlocked.CompareExchange(ref onPropertyChangingDelegate, newHander, prevHander);
                } while (currentHander != prevHander);
            }
        }
        #endregion

        #region INotifyPropertyChanged
        /// <summary>
        /// Backing field for PropertyChanged, kept with the same compare-and-swap pattern as
        /// PropertyChanging.
        /// </summary>
        private PropertyChangedEventHandler onPropertyChangedDelegate;
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                PropertyChangedEventHandler prevHander;
                PropertyChangedEventHandler currentHander = onPropertyChangedDelegate;
                do
                {
                    prevHander = currentHander;
                    PropertyChangedEventHandler newHander = (PropertyChangedEventHandler)System.Delegate.Combine(prevHander, value);
                    currentHander = (PropertyChangedEventHandler)System.Threading.Interlocked.CompareExchange(ref onPropertyChangedDelegate, newHander, prevHander);
                } while (currentHander != prevHander);

            }
            remove
            {
                PropertyChangedEventHandler prevHander;
                PropertyChangedEventHandler currentHander = onPropertyChangedDelegate;
                do
                {
                    prevHander = currentHander;
                    PropertyChangedEventHandler newHander = (PropertyChangedEventHandler)System.Delegate.Remove(prevHander, value);
                    currentHander = (PropertyChangedEventHandler)System.Threading.Interlocked.CompareExchange(ref onPropertyChangedDelegate, newHander, prevHander);
                } while (currentHander != prevHander);

            }
        }
        #endregion

        #region INotifyListChanged
        /// <summary>
        /// Backing field for ListChanged. Its add and remove accessors retry in the same way until
        /// the swap succeeds against an unchanged snapshot.
        /// </summary>
        private ListChangedEventHandler onListChangedDelegate;
        public event ListChangedEventHandler ListChanged
        {
            add
            {
                ListChangedEventHandler prevHander;
                ListChangedEventHandler currentHander = onListChangedDelegate;
                do
                {
                    prevHander = currentHander;
                    ListChangedEventHandler newHander = (ListChangedEventHandler)System.Delegate.Combine(prevHander, value);
                    currentHander = (ListChangedEventHandler)System.Threading.Interlocked.CompareExchange(ref onListChangedDelegate, newHander, prevHander);
                } while (currentHander != prevHander);

            }
            remove
            {
                ListChangedEventHandler prevHander;
                ListChangedEventHandler currentHander = onListChangedDelegate;
                do
                {
                    prevHander = currentHander;
                    ListChangedEventHandler newHander = (ListChangedEventHandler)System.Delegate.Remove(prevHander, value);
                    currentHander = (ListChangedEventHandler)System.Threading.Interlocked.CompareExchange(ref onListChangedDelegate, newHander, prevHander);
                } while (currentHander != prevHander);

            }
        }
        #endregion

        #region PostInitialize
        /// <summary>
        /// Passes the owner and the three handlers to the wrapped project first. It then assigns
        /// the same handlers to this object's event fields. The plain assignment replaces any
        /// handlers added earlier through the event accessors.
        /// </summary>
        public void PostInitialize(IAcfElement owner,
            PropertyChangingEventHandler onPropertyChanging,
            PropertyChangedEventHandler onPropertyChanged,
            ListChangedEventHandler onListChanged)
        {
            if (_acfProject != null)
            {
                _acfProject.PostInitialize(owner,
                    onPropertyChanging,
                    onPropertyChanged,
                    onListChanged);

                // for dynamic delegates
                onPropertyChangingDelegate = onPropertyChanging;
                onPropertyChangedDelegate = onPropertyChanged;
                onListChangedDelegate = onListChanged;
            }
        }
        #endregion

        #region Documentation

        /// <summary>
        /// Forwards to the wrapped project. Without one, reads return an empty string and writes
        /// are dropped.
        /// </summary>
        [Browsable(false)]
        public string Documentation
        {
            get
            {
                if (_acfProject != null)
                {
                    return _acfProject.Documentation;
                }
                return string.Empty;
            }
            set
            {
                if (_acfProject != null)
                {
                    _acfProject.Documentation = value;
                }
            }
        }

        /// <summary>
        /// Reports whether the project's documentation accepts RTF, and false when there is no
        /// wrapped project.
        /// </summary>
        [Browsable(false)]
        public bool IsRtfAccepted
        {
            get
            {
                if (_acfProject != null)
                {
                    return _acfProject.IsRtfAccepted;
                }
                return false;
            }
        }
        #endregion
    }
}
