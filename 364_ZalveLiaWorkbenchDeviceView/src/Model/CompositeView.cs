/*
 * A node of the device view tree that delegates its text, image, name, priority, category and data
 * context to its IWbCompositeViewSource. Children are rebuilt on each read: sources whose
 * ParentSourceId matches this node's SourceId are grouped by SourceId. One source per group is
 * picked by the project type of the container root, and the children it builds are sorted by
 * priority, then display text. Path joins names up the Parent chain, and ViewState finds or
 * creates a per-source XML element in the container's view state. Source and ParentContainer must
 * be set before most members are read.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Media;
using System.Xml.Linq;
using System.Xml.XPath;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Shell;
using ZalveLia.Workbench.Aam.Core.Authoring;

namespace ZalveLia.Workbench.DeviceView.Model
{
    public class CompositeView : ObservablePart, IWbCompositeView
    {
        /// <summary>
        /// Created once and never replaced, so every caller of ExternalData works on the same
        /// dictionary.
        /// </summary>
        private readonly Dictionary<string, object> _externalData = new Dictionary<string, object>();

        private IWbCompositeView _parent;
        private IWbCompositeViewSource _source;
        private DeviceViewContainer _parentContainer;
        private object _element;
        private IHelpService _helpService;

        public CompositeView()
        {
        }

        #region IWbCompositeView Members

        /// <summary>
        /// Children are not stored here; they come from sources in RaiseParentBuild, so direct
        /// adding and removing are rejected.
        /// </summary>
        public void AddChild(IWbCompositeViewSource source, IWbCompositeView child)
        {
            throw new NotSupportedException();
        }

        public void RemoveChild(IWbCompositeView child)
        {
            throw new NotSupportedException();
        }

        public void InvalidateProperty(string name)
        {
        }


        [Browsable(false)]
        public IEnumerable<IWbCompositeView> Children { get { return RaiseParentBuild(); } }

        private IEnumerable<IWbCompositeView> RaiseParentBuild()
        {
            var childs = new List<IWbCompositeView>();
            var dataTemplateMgr = (IWbMainDataTemplateManager)AcfShell.Shell.GetService(typeof(IWbMainDataTemplateManager));
            // The runtime type of the root reached from the container root's element; it selects
            // which source applies in each group.
            var camType = ((IAcfElement)(IAcfConfiguration)ParentContainer.Root.Element).Root.GetType();
            var sources = dataTemplateMgr.GetSources<IWbCompositeViewSource>(s => s.ParentSourceId == Source.SourceId);
            // Several sources may share one SourceId for different project types; each group
            // yields at most one source.
            foreach (var item in sources.GroupBy(s => s.SourceId))
            {
                var type = camType;
                var source = item.FirstOrDefault(s => s.CamProjectType == type);

                // Walks base classes. Example: root type C derives from B, which derives from
                // object. C is tried first, then B; when the base reaches object, the source
                // registered for IAcfCamProject is the last fallback.
                while (source == null)
                {
                    if (type.BaseType != typeof(object))
                        type = type.BaseType;
                    else
                    {
                        source = item.FirstOrDefault(s => s.CamProjectType == typeof(IAcfCamProject));
                        break;
                    }

                    source = item.FirstOrDefault(s => s.CamProjectType == type);
                }
                
                // No source fits this project type, so the group contributes no children.
                if (source == null)
                    continue;

                var results = source.OnParentBuild(this, ParentContainer);
                // Only CompositeView results are kept; other IWbCompositeView results are dropped.
                foreach (var child in results.OfType<CompositeView>())
                {
                    child.Source = source;
                    child.Parent = this;
                    childs.Add(child);
                }
            }
            
            childs.Sort(ComparisonMethod);
            return childs;
        }

        /// <summary>
        /// Sorts by Priority ascending, then DisplayText; for example, priorities 1 and 2 put 1
        /// first, and at equal priority "Alpha" precedes "Beta".
        /// </summary>
        public static int ComparisonMethod(IWbCompositeView x, IWbCompositeView y)
        {
            int result = x.Priority.CompareTo(y.Priority);
            if (result != 0)
            {
                return result;
            }

            return x.DisplayText.CompareTo(y.DisplayText);
        }

        [Browsable(false)]
        public IWbCompositeView Parent
        {
            get { return _parent; }
            // Set only in RaiseParentBuild, when the parent builds this child.
            private set
            {
                if (_parent != value)
                {
                    _parent = value;
                    NotifyPropertyChanged(() => Parent);
                }
            }
        }

        [Browsable(false)]
        public object Element
        {
            get { return _element; }
            set
            {
                if (_element != value)
                {
                    _element = value;
                    NotifyPropertyChanged(() => Element);
                }
            }
        }

        public IDictionary<string, object> ExternalData
        {
            get { return _externalData; }
        }

        [Browsable(false)]
        public object DataContext { get { return Source.GetDataContext(this); } }

        [Browsable(false)]
        public IWbCompositeViewSource Source
        {
            get { return _source; }
            internal set
            {
                if (_source != value)
                {
                    _source = value;
                    NotifyPropertyChanged(() => Source);
                }
            }
        }

        [Browsable(false)]
        public ImageSource Image
        {
            get { return Source.GetImageSource(this); }
        }

        /// <summary>
        /// Image and DisplayText are computed rather than stored, so sources call these methods to
        /// make bindings re-read them.
        /// </summary>
        internal void RaiseImageChanged()
        {
            NotifyPropertyChanged(() => Image);
        }

        public string DisplayText
        {
            get { return Source.GetDisplayText(this); }
        }

        public string Category
        {
            get { return Source.GetCategory(this); }
        }

        internal void RaiseDisplayTextChanged()
        {
            NotifyPropertyChanged(() => DisplayText);
        }

        public int Priority
        {
            get { return Source.GetPriority(this); }
        }

        [Browsable(false)]
        public string Name
        {
            get { return Source.GetName(this); }
        }

        /// <summary>
        /// Example: a root named "Device" with a child "Resources" gives "Device\Resources".
        /// </summary>
        public string Path
        {
            get
            {
                if (_parent == null)
                    return Name;
                return Parent.Path + "\\" + Name;
            }
        }

        [Browsable(false)]
        IWbCompositeViewContainer IWbCompositeView.ParentContainer
        {
            get { return _parentContainer; }
        }

        /// <summary>
        /// Looks up the child of the container's view state whose Guid attribute equals this
        /// source's id and adds one on first access. Later reads return that element, and nodes
        /// with the same source share it.
        /// </summary>
        public XElement ViewState
        {
            get
            {
                var path = string.Format("./CompositeViewSource[@Guid='{0}']", Source.SourceId.ToString());
                var element = ParentContainer.ViewState.XPathSelectElement(path);
                if (element == null)
                {
                    element = new XElement("CompositeViewSource", new XAttribute("Guid", Source.SourceId.ToString()));
                    ParentContainer.ViewState.Add(element);
                }
                return element;
            }
        }
        #endregion

        [Browsable(false)]
        public DeviceViewContainer ParentContainer
        {
            get
            {
                return _parentContainer;
            }
            internal set
            {
                if (_parentContainer != value)
                {
                    _parentContainer = value;
                    NotifyPropertyChanged(() => ParentContainer);
                }
            }
        }

        /// <summary>
        /// Plain storage with no change notification, unlike the other settable members.
        /// </summary>
        public IHelpService HelpService
        {
            get
            {
                return _helpService;
            }
            set
            {
                _helpService = value;
            }
        }

        /// <summary>
        /// Shows the source's display text, so list controls without a template show readable
        /// names.
        /// </summary>
        public override string ToString()
        {
            return DisplayText;
        }
    }
}
