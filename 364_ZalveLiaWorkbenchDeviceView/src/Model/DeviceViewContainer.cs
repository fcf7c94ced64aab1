/*
 * Hosts the composite-view tree of a device view for one configuration. The constructor picks the
 * registered root view source whose CAM project type matches the configuration's root type,
 * walking up the base-type chain if needed. It builds the root CompositeView from that source and
 * seeds the breadcrumb data with a presenter for it. It also subscribes to the hierarchy events of
 * the configuration's solution tree node, so that icon changes refresh the view images. Changes to
 * the breadcrumb presenters move the name-change subscriptions to the new presenters, and Close
 * undoes all of these subscriptions. The container is also the part factory that creates composite
 * views bound to itself.
 */
namespace ZalveLia.Workbench.DeviceView.Model
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Design;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Windows.Controls;
    using System.Xml.Linq;
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control.Iec61131;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Acf.Core.Shell;
    using ZalveLia.Workbench.Aam.Core.Authoring;
    using ZalveLia.Workbench.Aam.Deployment;
    using ZalveLia.Workbench.Wpf;
    using ZalveLia.Workbench.Wpf.Controls;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell.Interop;

    /// <summary>
    /// Container for the device view.
    /// </summary>
    [SuppressMessage(
        "Microsoft.Maintainability",
        "CA1506:AvoidExcessiveClassCoupling",
        Justification = "Complex container.")]
    public class DeviceViewContainer 
        : ObservablePart, IWbDeviceView, IWbCompositeViewContainer, IAcfPartFactory, IVsHierarchyEvents
    {
        /// <summary>
        /// Root composite view, built once in the constructor from the chosen root source.
        /// </summary>
        private CompositeView _root;
        private IWbCompositeViewSource _rootSource;
        private readonly BreadCrumbData _breadCrumbData;
        private AcfVsxWindowPane _windowPane;
        private Control _currentView;
        /// <summary>
        /// Opaque view state; only stored here and announced when it changes.
        /// </summary>
        private XElement _viewState;
        private IUIElement _focusedElement;
        private IHelpService _helpService;
        /// <summary>
        /// Breadcrumb presenters whose element name events are subscribed at the moment; null until
        /// the breadcrumb presenters first change.
        /// </summary>
        private List<ViewPresenter> _currentPresenters;
        /// <summary>
        /// Cookie returned by AdviseHierarchyEvents; it stays 0 when no tree node was found for the
        /// root element.
        /// </summary>
        private uint _hierarchyCookie;

        /// <inheritdoc />
        public DeviceViewContainer(IAcfConfiguration config) 
        {
            var mainDataTemplateManager =
                (IWbMainDataTemplateManager)AcfShell.Shell.GetService(typeof(IWbMainDataTemplateManager));

            // Only sources registered under RootViewSourceId (DeviceViewIds.DeviceViewRoot) are
            // candidates for the root view.
            var sources = mainDataTemplateManager.GetSources<IWbCompositeViewSource>(
                s => s.SourceId == this.RootViewSourceId);

            var camType = config.Root.GetType();
            // Example: if the root type is Derived : Base : object and no source matches Derived,
            // the loop retries with Base. Because Base's BaseType is object, a second miss ends in
            // the fallback.
            this.RootSource = sources.FirstOrDefault(s => s.CamProjectType == camType);

            while (this.RootSource == null)
            {
                // The search stops at a type whose base type is object, so object itself is never
                // matched; the generic IAcfCamProject source is used instead.
                if (camType.BaseType != typeof(object))
                {
                    camType = camType.BaseType;
                }
                else
                {
                    // First throws InvalidOperationException if no source is registered for
                    // IAcfCamProject either.
                    this.RootSource = sources.First(s => s.CamProjectType == typeof(IAcfCamProject));
                    break;
                }

                this.RootSource = sources.FirstOrDefault(s => s.CamProjectType == camType);
            }
            
            // The root is built with no parent and this container as host. The first built part
            // must be a CompositeView, or the cast throws; an empty result gives null and fails on
            // the next line.
            var view = (CompositeView)this.RootSource.OnParentBuild(null, this).FirstOrDefault();
            view.Source = this.RootSource;
            view.Element = config;

            // Root has to be set before the breadcrumb data is created, because its first
            // presenter wraps this.Root.
            this.Root = view;
            this._breadCrumbData = new BreadCrumbData(new ViewPresenter(null, this.Root));
            // Each change to the breadcrumb's Presenters moves the name-change subscriptions;
            // Close removes this handler.
            this._breadCrumbData.PropertyChanged += this.BreadCrumbData_PropertyChanged;

            var solution = (IAcfSolution)AcfShell.Shell.GetService(typeof(IAcfSolution));
            // The container is advised for hierarchy events only when the root element has a tree
            // node in the solution.
            var treeNode = solution.FindTreeNode(this.Root.Element as IAcfElement);
            if (treeNode != null)
            {
                var hierarchy = (IVsUIHierarchy)treeNode.Hierarchy;
                // This object is the event sink; the cookie is kept so that Close can unadvise.
                hierarchy.AdviseHierarchyEvents(this, out this._hierarchyCookie);
            }
        }

        /// <inheritdoc />
        public event Action OnClose;
        
        /// <inheritdoc />
        ZalveLia.Workbench.Aam.Core.Authoring.IWbCompositeView IWbCompositeViewContainer.Root
        {
            get { return this._root; }
        }
        
        /// <summary>
        /// Gets or sets the root.
        /// </summary>
        public CompositeView Root
        {
            get
            {
                return this._root;
            }

            set
            {
                // Notifies only on a real change, so setting the same view again raises no event.
                if (this._root != value)
                {
                    this._root = value;
                    this.NotifyPropertyChanged(() => this.Root);
                }
            }
        }

        /// <summary>
        /// Gets or sets the root source.
        /// </summary>
        public IWbCompositeViewSource RootSource
        {
            get
            {
                return this._rootSource;
            }

            set
            {
                if (this._rootSource != value)
                {
                    this._rootSource = value;
                    this.NotifyPropertyChanged(() => this.RootSource);
                }
            }
        }

        /// <inheritdoc />
        public Guid RootViewSourceId
        {
            // Fixed id used in the constructor to filter the candidate root sources.
            get { return DeviceViewIds.DeviceViewRoot; }
        }

        /// <inheritdoc />
        public BreadCrumbData BreadCrumbData
        {
            get
            {
                return this._breadCrumbData;
            }
        }

        /// <summary>
        /// Gets or sets the window pane.
        /// </summary>
        public AcfVsxWindowPane WindowPane
        {
            get
            {
                return this._windowPane;
            }

            set
            {
                if (this._windowPane != value)
                {
                    this._windowPane = value;
                    this.NotifyPropertyChanged(() => this.WindowPane);
                }
            }
        }

        /// <inheritdoc />
        public Control CurrentView
        {
            get
            {
                return this._currentView;
            }

            set
            {
                // Set without change notification; NavigateTo reads it to forward navigation
                // parameters.
                this._currentView = value;
            }
        }

        /// <inheritdoc />
        public XElement ViewState
        {
            get
            {
                return this._viewState;
            }

            set
            {
                if (this._viewState != value)
                {
                    this._viewState = value;
                    this.NotifyPropertyChanged(() => this.ViewState);
                }
            }
        }

        /// <inheritdoc />
        public void Close()
        {
            // Close listeners run before the subscriptions below are removed.
            if (this.OnClose != null)
            {
                this.OnClose();
            }

            this._breadCrumbData.PropertyChanged -= this.BreadCrumbData_PropertyChanged;
            if (this._currentPresenters != null)
            {
                // Stops the presenters' name-change handlers so that the elements no longer refer
                // to them.
                foreach (var viewPresenter in this._currentPresenters)
                {
                    viewPresenter.UnregisterPropertyChanged();
                }
            }

            var solution = (IAcfSolution)AcfShell.Shell.GetService(typeof(IAcfSolution));
            // The tree node is looked up again from the root element, and the cookie saved at
            // construction is unadvised.
            var treeNode = solution.FindTreeNode(this.Root.Element as IAcfElement);
            if (treeNode != null)
            {
                var hierarchy = (IVsUIHierarchy)treeNode.Hierarchy;
                hierarchy.UnadviseHierarchyEvents(this._hierarchyCookie);
            }
        }
        
        /// <inheritdoc />
        public IUIElement FocusedElement
        {
            get
            {
                return this._focusedElement;
            }

            set
            {
                this._focusedElement = value;
                this.NotifyPropertyChanged(() => this.FocusedElement);
            }
        }

        /// <inheritdoc />
        public IHelpService HelpService
        {
            get
            {
                return this._helpService;
            }

            set
            {
                this._helpService = value;
            }
        }

        /// <inheritdoc />
        public bool IsAllowCreatePart(Type objectType)
        {
            // The type must be exactly IWbCompositeView; derived or implementing types return
            // false.
            if (objectType == typeof(IWbCompositeView))
            {
                return true;
            }

            return false;
        }

        /// <inheritdoc />
        public IAcfPart CreatePart(Type objectType)
        {
            // Every other requested type yields null, which matches IsAllowCreatePart.
            if (objectType == typeof(IWbCompositeView))
            {
                return this.CreateCompositeView();
            }

            return null;
        }

        /// <inheritdoc />
        [SuppressMessage(
            "Microsoft.Design", 
            "CA1062:Validate arguments of public methods", 
            MessageId = "1", 
            Justification = "Checked in if statement.")]
        public void NavigateTo(string path, params Object[] parameters)
        {
            // Selecting the breadcrumb path comes first, then the parameters go to the current
            // view. They are forwarded only when that view implements IWbNavigate and parameters
            // is not null.
            this.BreadCrumbData.SelectPath(path);
            var controlToNavigate = this.CurrentView as IWbNavigate;
            if (controlToNavigate != null && parameters != null)
            {
                controlToNavigate.NavigateTo(parameters);
            }
        }

        /// <inheritdoc />
        public int OnItemAdded(uint itemidParent, uint itemidSiblingPrev, uint itemidAdded)
        {
            // Item add, append, delete and invalidate events need no handling; each returns S_OK.
            return VSConstants.S_OK;
        }

        /// <inheritdoc />
        public int OnItemsAppended(uint itemidParent)
        {
            return VSConstants.S_OK;
        }

        /// <inheritdoc />
        public int OnItemDeleted(uint itemid)
        {
            return VSConstants.S_OK;
        }

        /// <inheritdoc />
        public int OnPropertyChanged(uint itemid, int propid, uint flags)
        {
            // Only icon-index changes matter. Each presenter in the current breadcrumb then raises
            // an image change on its view, which must be a CompositeView for the cast.
            if (this._currentPresenters != null && propid == (int)__VSHPROPID.VSHPROPID_IconIndex)
            {
                foreach (var viewPresenter in this._currentPresenters)
                {
                    var view = (CompositeView)viewPresenter.View;
                    view.RaiseImageChanged();
                }
            }

            return VSConstants.S_OK;
        }

        /// <inheritdoc />
        public int OnInvalidateItems(uint itemidParent)
        {
            return VSConstants.S_OK;
        }

        /// <inheritdoc />
        public int OnInvalidateIcon(IntPtr hicon)
        {
            return VSConstants.S_OK;
        }

        /// <inheritdoc />
        public IWbCompositeView CreateCompositeView()
        {
            // New views get this container as parent and the help service current at creation
            // time; setting HelpService later does not reach views that already exist.
            return new CompositeView { ParentContainer = this, HelpService = this.HelpService };
        }

        private void BreadCrumbData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Other breadcrumb properties are ignored; only a new Presenters list moves the
            // subscriptions.
            if (e.PropertyName == this._breadCrumbData.GetPropertyName(b => b.Presenters))
            {
                if (this._currentPresenters != null)
                {
                    // Old presenters are unsubscribed first, so a presenter that left the path no
                    // longer raises display-text changes.
                    foreach (ViewPresenter viewPresenter in this._currentPresenters)
                    {
                        viewPresenter.UnregisterPropertyChanged();
                    }
                }

                // A copy of the list is taken; presenters that are not ViewPresenter are dropped
                // by OfType.
                this._currentPresenters = new List<ViewPresenter>(this._breadCrumbData.Presenters.OfType<ViewPresenter>());

                foreach (ViewPresenter viewPresenter in this._currentPresenters)
                {
                    viewPresenter.RegisterPropertyChanged();
                }
            }
        }
    }
}
