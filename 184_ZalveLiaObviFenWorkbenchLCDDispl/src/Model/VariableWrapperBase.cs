namespace ZalveLia.ObviFen.Workbench.LCDDisplay.Model
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.ObviFen.Globalization;
    using ZalveLia.Workbench.ComponentModel.TypeDescription;
    using Linq = ZalveLia.Workbench.ObservablePartLinq;
    using LCDRes = ZalveLia.ObviFen.Globalization.LCDRes;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using System.Reflection;

    [TypeDescriptionProvider(typeof(TypeDescriptionProviderProxy<VariableView>))]
    [DebuggerDisplay("{Viewpoint.FullName}")]
    public abstract class VariableWrapperBase : ZalveLia.Workbench.ObservablePart
    {
        #region New Datas

        /// <summary>
        /// Bits 0 and 1 hold the communication access; bits 2 and 3 (mask 12) hold the LCD display
        /// setting.
        /// </summary>
        public static uint CommunicationAccessMask = 3;
        public static uint LcdDisplayMask = 12;

        #endregion

        #region ShortcutName
        public static readonly string NAME = Linq.GetPropertyName((VariableWrapperBase w) => w.Name);
        public static readonly string FULL_NAME = Linq.GetPropertyName((VariableWrapperBase w) => w.FullName);
        #endregion

        private readonly BindingList<VariableChildWrapper> _variables = new BindingList<VariableChildWrapper>();
        private bool _variablesNeedReset = true;
        private bool _isVisible;
        private CommunicationAccessValues _communicationAccess = CommunicationAccessValues.ReadWrite;

        private LCDDisplayDocument _document;

        private IAcfVariable _viewpoint;
        private object _tag;
        private bool _isActive;
        private bool _isExpanded;

        protected VariableWrapperBase(LCDDisplayDocument document)
        {
            _document = document;
        }

        [SuppressMessage("Microsoft.Design", "CA1009:DeclareEventHandlersCorrectly")]
        public event Action<VariableWrapperBase> NeedCollapse;

        [Browsable(false)]
        public LCDDisplayDocument Document
        {
            get { return _document; }
            internal set { _document = value; }
        }

        [Browsable(false)]
        public abstract VariableWrapperBase Parent
        {
            get;
        }

        [Browsable(false)]
        public abstract VariableWrapper Root
        {
            get;
        }

        public abstract string Name
        {
            get; set;
        }

        [DisplayName("Access Path")]
        public abstract string FullName
        {
            get;
        }

        public bool IsFirstNew
        {
            private get; set;
        }

        public virtual bool LCDDisplay
        {
            get { return false; }
            set { }
        }

        public virtual bool IsLCDDisplayReadOnly
        {
            get { return true; }
        }

        public virtual bool IsCommunicationAccesEditable
        {
            get { return false; }
        }

        public virtual CommunicationAccessValues CommunicationAccess
        {
            get { return _communicationAccess; }
            set { _communicationAccess = value; }
        }

        [Browsable(false)]
        public bool IsVisible
        {
            set
            {
                _isVisible = value;
            }
        }

        [Browsable(false)]
        public bool IsActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        [Browsable(false)]
        public abstract IAcfTypedElement AamVariable
        {
            get;
            set;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override void NotifyPropertyChanged(string info)
        {
            var v = this as VariableChildWrapper;
            if (v != null)
            {
                // A child raises change notifications only while every ancestor is expanded; if
                // any ancestor is collapsed its rows are not shown, so the notification is
                // dropped.
                for (var w = v.Parent; w != null; w = w.Parent)
                {
                    if (!w.IsExpanded) { return; }
                }
            }

            // Without a Tag the wrapper is not bound to a view yet, so nothing is raised; the
            // first non-null Tag calls NotifyAll to catch up.
            if (Tag != null)
            {
                base.NotifyPropertyChanged(info);
            }
        }

        [Browsable(false)]
        public IAcfVariable Viewpoint
        {
            get
            {
                // The viewpoint is created lazily from AamVariable on first read; after that it is
                // cached until set again, even if AamVariable changes.
                if (_viewpoint == null && AamVariable != null)
                {
                    Viewpoint = ((IAcfViewpointProvider)AamVariable).GetViewpoint(AcfViewpoint.DictionaryEditor) as IAcfVariable;//DictionaryEditor
                }
                return _viewpoint;
            }
            protected set
            {
                // The old viewpoint is unsubscribed and disposed before being replaced, so a
                // replaced or cleared viewpoint no longer sends changes to this wrapper.
                if (_viewpoint != null)
                {
                    ((INotifyPropertyChanged)_viewpoint).PropertyChanged -= Viewpoint_PropertyChanged;
                    var d = _viewpoint as IDisposable;
                    if (d != null) { d.Dispose(); }
                }
                _viewpoint = value;
                if (_viewpoint != null)
                {
                    ((INotifyPropertyChanged)_viewpoint).PropertyChanged += Viewpoint_PropertyChanged;
                }
            }
        }

        [Browsable(false)]
        public object Tag
        {
            get { return _tag; }
            set
            {
                if (_tag != value)
                {
                    // Only the first change from null to a value refreshes everything; switching
                    // from one Tag to another, or clearing it, raises nothing.
                    var isFirst = (_tag == null) && (value != null);
                    _tag = value;
                    if (_tag != null && isFirst)
                    {
                        NotifyAll();
                    }
                }
            }
        }
        private void Viewpoint_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // A rename is passed on to every loaded child, because each child handles it as well.
            if (e.PropertyName == Linq.GetPropertyName((VariableWrapperBase w) => w.Name))
            {
                this.NotifyPropertyChanged(() => Name);
                foreach (var child in _variables)
                {
                    child.Viewpoint_PropertyChanged(sender, e);
                }
            }
            else if (e.PropertyName == "UserAddress")
            {
                this.NotifyPropertyChanged(() => LCDDisplay);//notify LCDDisplay
                this.NotifyPropertyChanged(() => CommunicationAccess);//notify communication
                if (Document != null) { Document.UpdateNbLCDDisplay(); }//need notify
            }
            else if (e.PropertyName == "TextDataType" || e.PropertyName == "DataType")
            {
                NotifyPropertyChanged("TextDataType");
                var tagWrappper = this as VariableWrapper;
                if (Document != null && tagWrappper != null)
                {
                    Document.Variables.UpdateItem(tagWrappper);
                }
            }
            else if (VariableView.PropertyNames.Contains(e.PropertyName))
            {
                NotifyPropertyChanged(e.PropertyName);
            }
        }

        [Browsable(false)]
        public BindingList<VariableChildWrapper> Variables
        {
            get
            {
                InitVariables();
                return _variables;
            }
        }

        public void ResetVariables(bool forceReset = false)
        {
            // Unless forced, the children are kept when their viewpoints match the current fields
            // in the same order, so an unchanged structure keeps its expanded rows.
            if ((!forceReset) && (Viewpoint != null))
            {
                var fields = Viewpoint as IAcfFieldCollectionProvider;
                if (fields != null)
                {
                    var l1 = _variables.Select(v => v.Viewpoint).ToList();
                    var l2 = fields.Fields.OfType<IAcfVariable>().ToList();
                    if (l1.SequenceEqual(l2)) { return; }
                }
            }
            // Children are freed first and the reset flag is set again, so InitVariables builds
            // them fresh from the current fields.
            FreeWrappers(true);
            _variablesNeedReset = true;
            InitVariables();
        }

        protected void RaiseNeedCollapse()
        {
            if (NeedCollapse != null)
            {
                NeedCollapse(this);
            }
        }

        public void InitVariables()
        {
            // Children load only when expanded; a newly added wrapper also waits until it has a
            // Tag, and IsFirstNew is cleared only once both hold.
            if (!IsExpanded) { return; }
            if (IsFirstNew && Tag == null) { return; }
            IsFirstNew = false;
            if (Viewpoint != null && _variablesNeedReset)
            {
                // The flag is cleared before loading, so a call made again during loading does not
                // add the fields twice.
                _variablesNeedReset = false;
                var fields = Viewpoint as IAcfFieldCollectionProvider;
                if (fields != null)
                {
                    foreach (var field in fields.Fields.OfType<IAcfVariable>())
                    {
                        // Label fields get no child row.
                        if (field.Kind == AcfVariableKind.Label) { continue; }
                        var child = new VariableChildWrapper();
                        child.Initialize(Document, this);
                        // AamVariable is set before Viewpoint so the child's Viewpoint getter
                        // never builds a second viewpoint from it.
                        child.AamVariable = (IAcfTypedElement)((IAcfViewpointProvider)field).GetViewpoint(AcfViewpoint.Aam);
                        child.Viewpoint = field;
                        _variables.Add(child);
                    }
                }
            }
        }

        protected void FreeWrappers(bool isRemoving = true)
        {
            if (_variables.Any())
            {
                // A wrapper bound to a view asks it to collapse before its children are taken
                // away.
                if (Tag != null)
                {
                    RaiseNeedCollapse();
                }

                //Access the collection with a collection initializer or the ToList method, in order to avoid modifying the collection while access it.
                foreach (var child in _variables.ToList())
                {
                    //Put FreeWrappers at the start fixes problem with deleted variables
                    child.FreeWrappers(isRemoving);

                    // When isRemoving is false the children stay in the list but lose their
                    // viewpoints; the reset flag still makes the next load rebuild them.
                    if (isRemoving) { _variables.Remove(child); }

                    child.Viewpoint = null;
                    child.AamVariable = null;
                }
            }
            _variablesNeedReset = true;
        }

        [Browsable(false)]
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public bool HasChildren
        {
            // Always false, so FillProjectVariables never goes into children and adds this wrapper
            // only when its root belongs to the given project.
            get { return false; }
        }

        public void FillProjectVariables(IAcfCamProject project, List<VariableWrapperBase> list)
        {
            if (HasChildren && IsExpanded)
            {
                foreach (var child in _variables)
                {
                    child.FillProjectVariables(project, list);
                }
            }
            else if (Root.Project == project)
            {
                list.Add(this);
            }
        }

        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                _isExpanded = value;
                // Expanding loads the children at once; collapsing keeps those already loaded.
                if (_isExpanded)
                {
                    InitVariables();
                }
            }
        }

        public void NotifyAll()
        {
            this.NotifyPropertyChanged(() => Name);
            NotifyPropertyChanged("TextDataType");
            this.NotifyPropertyChanged(() => LCDDisplay);
            this.NotifyPropertyChanged(() => CommunicationAccess);
        }

        public object GetPropertyObject()
        {
            var v = Viewpoint;
            if (v != null)
            {
                return ((IAcfViewpointProvider)v).GetViewpoint(AcfViewpoint.PropertyEditor);
            }
            return null;
        }
    }

    public class VariableChildWrapper : VariableWrapperBase
    {

        private VariableWrapperBase _parent;
        private IAcfTypedElement _aamVariable;

        public VariableChildWrapper()
            : base(null)
        {
        }

        public void Initialize(LCDDisplayDocument document, VariableWrapperBase parent)
        {
            Document = document;
            _parent = parent;
        }

        public override VariableWrapperBase Parent
        {
            get { return _parent; }
        }

        public override VariableWrapper Root
        {
            // The root is found by walking up the parents, so a child must be given a parent
            // through Initialize before this is read.
            get { return Parent.Root; }
        }

        [ReadOnly(true)]
        public override string Name
        {
            // Name can be read only after Viewpoint is set; setting it does nothing.
            get { return ((IAcfNamedPart)Viewpoint).Name; }
            set { }
        }

        [ReadOnly(true)]
        public override string FullName
        {
            // A child shows its parent's access path, not a path of its own.
            get { return Parent.FullName; }
        }

        [Browsable(false)]
        public override IAcfTypedElement AamVariable
        {
            get { return _aamVariable; }
            set
            {
                _aamVariable = value;
            }
        }

        public void NotifyFullPath()
        {
            this.NotifyPropertyChanged(() => FullName);
            // Reading Variables may load the children when this child is expanded, then each one
            // is notified in turn.
            foreach (var child in Variables)
            {
                child.NotifyFullPath();
            }
        }
    }

    public class VariableView : ITypeProxyProperties, ITypeProxy
    {
        private VariableWrapperBase _wrapperBase;
        private Collection<TypeProxyProperty> _defaultList;
        private PropertyDescriptorCollection _wrapperTypeDesc;
        private static HashSet<string> _propertyNames;

        private Collection<TypeProxyProperty> DefaultPropertyList
        {
            get
            {
                if (_defaultList == null)
                {
                    _defaultList = LoadDefaultProperties(_wrapperBase);
                }
                return _defaultList;
            }
        }

        public BindingList<VariableChildWrapper> Variables => _wrapperBase?.Variables;

        #region ITTTypeProxy members

        public IList<TypeProxyProperty> GetProperties()
        {
            var result = new List<TypeProxyProperty>(DefaultPropertyList);
            return result;
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public object GetValue(string propertyName)
        {
            object ret = null;
            if ((_wrapperBase == null) || string.IsNullOrEmpty(propertyName)) { return null; }

            try
            {
                // Properties of the default list are read first from the wrapper; when that gives
                // null, a public property of the viewpoint with the same name is tried.
                if (DefaultPropertyList.FirstOrDefault(p => (p != null) && string.Equals(p.Name, propertyName)) != null)
                {
                    if (_wrapperTypeDesc != null)
                    {
                        var desc = _wrapperTypeDesc[propertyName];
                        if (desc != null)
                        {
                            ret = desc.GetValue(_wrapperBase);
                        }
                    }
                }
                if ((ret == null) && (_wrapperBase.Viewpoint != null))
                {
                    var prop = _wrapperBase.Viewpoint.GetType().GetProperty(propertyName);
                    if (prop != null)
                    {
                        ret = prop.GetValue(_wrapperBase.Viewpoint, null);
                    }
                }
            }
            catch (Exception)
            {
                // Any failure while reading shows an empty string in the cell instead of raising
                // an error.
                return string.Empty;
            }
            // A data type is shown by its name.
            if (ret is IAcfDataType)
            {
                ret = ((IAcfNamedPart)(ret as IAcfDataType)).Name;
            }
            return ret;
        }

        public bool SetValue(string propertyName, object value)
        {
            if ((_wrapperBase == null) || string.IsNullOrEmpty(propertyName)) { return false; }

            if (DefaultPropertyList.FirstOrDefault(p => (p != null) && string.Equals(p.Name, propertyName)) != null)
            {
                if (_wrapperTypeDesc != null)
                {
                    var desc = _wrapperTypeDesc[propertyName];
                    if (desc != null)
                    {
                        desc.SetValue(_wrapperBase, value);
                        return true;
                    }
                }
            }
            if (_wrapperBase.Viewpoint != null)
            {
                var prop = _wrapperBase.Viewpoint.GetType().GetProperty(propertyName);
                if (prop != null)
                {
                    prop.SetValue(_wrapperBase.Viewpoint, value, null);
                    return true;
                }
            }
            return false;
        }

        public void Init(object component)
        {
            _wrapperBase = component as VariableWrapperBase;
            // The descriptors come from the base type and only its browsable properties, so
            // properties marked Browsable(false) are never reached this way.
            _wrapperTypeDesc = TypeDescriptor.GetProperties(typeof(VariableWrapperBase), new Attribute[] { new BrowsableAttribute(true) });
        }

        public string GetClassName()
        {
            return "VariableView";
        }

        #endregion

        #region Internal

        public static HashSet<string> PropertyNames
        {
            get
            {
                // Built once from a list made without a wrapper, so it contains the names of the
                // optional columns only if they were switched on when it was first read.
                if (_propertyNames == null)
                {
                    _propertyNames = new HashSet<string>();
                    foreach (var s in LoadDefaultProperties(null))
                    {
                        _propertyNames.Add(s.Name);
                    }
                }
                return _propertyNames;
            }
        }

        private static Collection<TypeProxyProperty> LoadDefaultProperties(VariableWrapperBase wrapperBase)
        {
            var result = new Collection<TypeProxyProperty>();
            // With no wrapper this is false, so the default list then treats LCD display as
            // editable.
            var isChildWrapper = wrapperBase is VariableChildWrapper;
            TypeProxyProperty t;

            //Visual Details
            t = new TypeProxyProperty(Linq.GetPropertyName((VariableWrapperBase w) => w.Name), typeof(string));
            t.DisplayName = Globalization.Viewpoints.Name;
            t.Category = Globalization.Viewpoints.CategoryInfo;
            t.IsReadOnly = true;
            result.Add(t);

            if (LCDOptions.Instance.ShowAliasColumn)
            {
                //Visual Details
                t = new TypeProxyProperty("Alias", typeof(string));
                t.DisplayName = Globalization.Viewpoints.VariableAlias;
                t.Category = Globalization.Viewpoints.CategoryInfo;
                t.IsReadOnly = true;
                result.Add(t);
            }

            //Visual Details
            t = new TypeProxyProperty("TextDataType", typeof(string));
            t.DisplayName = Globalization.Viewpoints.VariableDataType;
            t.Category = Globalization.Viewpoints.CategoryInfo;
            t.IsReadOnly = true;
            result.Add(t);

            //New Datas

            //Communication
            t = new TypeProxyProperty(Linq.GetPropertyName(wrapperBase, (VariableWrapperBase w) => w.CommunicationAccess), typeof(CommunicationAccessValues));
            t.DisplayName = LCDRes.Communication;
            t.Category = Globalization.Viewpoints.CategoryInfo;
            t.TypeConverter = typeof(CommunicationAccessEnumConverter);
            t.IsReadOnly = false;
            result.Add(t);

            //LCD display
            t = new TypeProxyProperty(Linq.GetPropertyName(wrapperBase, (VariableWrapperBase w) => w.LCDDisplay), typeof(bool));
            t.DisplayName = LCDRes.ColumnLCDDisplay;
            t.Category = Globalization.Viewpoints.CategoryInfo;
            // Only top-level variables can change their LCD display setting; structure fields show
            // it as read-only.
            t.IsReadOnly = isChildWrapper;
            result.Add(t);

            if (LCDOptions.Instance.ShowCommentColumn)
            {
                t = new TypeProxyProperty("Comment", typeof(string));
                t.DisplayName = Globalization.Viewpoints.Comment;
                t.Category = Globalization.Viewpoints.CategoryInfo;
                t.IsReadOnly = true;
                result.Add(t);
            }

            return result;
        }
        #endregion
    }
}
