/*
 * Abstract base for one kind of project tree node. It reads the build item name from an attribute
 * and caches the shell status bar when constructed. Events, child node types and command handler
 * lookup are passed on to the object assigned through BaseType, so that property must be set
 * before OnDoubleClick, GetCommandHandler, IsCommandHandler or GetChildNodeTypes is used.
 * Subclasses supply the context menu, allowed parents and node creation, and may override the
 * protected hooks that the internal Call methods run for build, refresh and paste. Identity and
 * equality come from the runtime type's GUID.
 */
namespace ZalveLia.Acf.ProjectType.Concrete
{
    using log4net;
    using Acf.Core.Authoring;
    using Microsoft.VisualStudio.OLE.Interop;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;
    using System;
    using System.ComponentModel.Design;
    using System.Reflection;
    using System.Windows.Forms;
    using System.Collections.Generic;
    using Acf.Core.DistributedComponents;

    public abstract class AcfTreeNodeType : IAcfTreeNodeType, System.IServiceProvider
    {
        #region Data

        public static ILog Logger = LogManager.GetLogger(typeof(AcfTreeNodeType));

        private AcfTreeNodeBaseType _baseType;
        private readonly string _buildItemName;
        /// <summary>
        /// Editors keyed by Guid, so the Editors property lists them in Guid order rather than in
        /// the order they were added.
        /// </summary>
        private readonly SortedList<Guid, IAcfTreeNodeTypeEditor> _editors = new SortedList<Guid, IAcfTreeNodeTypeEditor>();
        /// <summary>
        /// Ordered by CommandIdComparer, which the sorted dictionary needs to compare CommandID
        /// keys.
        /// </summary>
        private readonly SortedDictionary<CommandID, AcfTreeNodeCommand> _commandHandlers = new SortedDictionary<CommandID, AcfTreeNodeCommand>(new CommandIdComparer());

        #endregion

        #region "Constructors, Destructor and Disposer"

        protected AcfTreeNodeType()
        {
            var type = GetType();

            // Keeping the attributes for build info
            //
            var buildItemAtt = (AcfBuildItemAttribute)Attribute.GetCustomAttribute(type, typeof(AcfBuildItemAttribute), true);
            if (buildItemAtt != null)
            {
                _buildItemName = buildItemAtt.ItemName;
            }

            // The field is static, so every construction overwrites it for all instances; a failed
            // lookup or cast leaves null, which WriteToStatusBar handles.
            _statusBar = Package.GetGlobalService(typeof(SVsStatusbar)) as IVsStatusbar;
        }

        #endregion

        #region Initializer

        public abstract void InitCommands();


        #endregion
        #region Menu

        public abstract Guid ContextMenuGuid { get; }

        public abstract int ContextMenuId { get; }

        #endregion

        #region Structure


        public abstract Guid[] Parents { get;  }

        /// <summary>
        /// Create the AcfTreeNode belonging to the AcfTreeNodeType.
        /// Must be an implementation of AcfTreeNode
        /// </summary>
        /// <returns>AcfTreeNode</returns>
        public abstract AcfTreeNode CreateAcfTreeNode();

        #endregion
        #region Events

        public event TreeNodeCommandInvokeHandler OnDoubleClick
        {
            add
            {
                // Throws NullReferenceException if BaseType has not been assigned yet.
                _baseType.OnDoubleClick += value;
            }

            remove
            {
                _baseType.OnDoubleClick -= value;
            }
        }

        #endregion

        #region "Properties"

        internal AcfTreeNodeBaseType BaseType { get { return _baseType; } set { _baseType = value; } }


        #region "NO LONGER SUPPORTED"
        #region "Command"

        /// <summary>
        /// The base type is checked first. Otherwise an AcfTreeNodeCommand is created on first
        /// request and stored, so later calls with the same id return that same instance.
        /// </summary>
        public IAcfTreeNodeCommand GetCommandHandler(CommandID commandId)
        {
            if (_baseType.IsCommandHandler(commandId))
            {
                return _baseType.GetCommandHandler(commandId);
            }

            // ReSharper disable once InvertIf
            if (!_commandHandlers.ContainsKey(commandId))
            {
                _commandHandlers[commandId] = new AcfTreeNodeCommand();
            }

            return _commandHandlers[commandId];
        }

        public bool IsCommandHandler(CommandID commandId)
        {
            // Becomes true for any id once GetCommandHandler has been called with it, because that
            // call creates an entry.
            return _commandHandlers.ContainsKey(commandId) || _baseType.IsCommandHandler(commandId);
        }


        #endregion
        #endregion

        internal bool IsInit
        {
            get;
            set;
        }
        #endregion
        #region Callback Methods

        /// <summary>        
        /// </summary>
        /// <param name="parentNode"></param>
        /// <param name="factory"></param>
        protected virtual void OnParentBuild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {
            // No implementation
        }

        protected virtual void OnParentRefreshChild(IAcfTreeNode parentNode, IAcfTreeNodeFactory factory)
        {
            // No implementation            
        }

        #endregion

        public Guid PackageGuid
        {
            get;
            set;
        }

        public Type CamProjectType
        {
            get;
            internal set;
        }
        #region IAcfTreeNodeType Members

        public Guid Guid
        {
            get
            {
                // Uses the runtime subclass's GUID, e.g. the Guid attribute on
                // NodeTypeVariableGroup, so every instance of one subclass reports the same value.
                return GetType().GUID;
            }
        }
        #endregion
        #region "Node type structure definition methods"

        /// <summary>
        /// Returns the list of child node types that are concrete (not abstract) given the current context of the camProject.
        /// </summary>
        /// <param name="camProject">current project</param>
        /// <returns></returns>
        public IList<IAcfTreeNodeType> GetChildNodeTypes(IAcfCamProject camProject)
        {
            return _baseType.GetChildNodeTypes(camProject);
        }

        #endregion

        #region IAcfTreeNodeType Members


        IList<IAcfTreeNodeTypeEditor> IAcfTreeNodeType.Editors
        {
            get
            {
                // Returns the sorted list's value collection, in key order.
                return _editors.Values;
            }
        }




        #endregion

        public string BuildItemName
        {
            get
            {
                return _buildItemName;
            }
        }


        #region "Status Bar"

        // Reference to the shell's status bar.
        private static IVsStatusbar _statusBar;

        /// <summary>
        /// Does nothing when there is no status bar, when IsFrozen fails, or when the bar is
        /// frozen.
        /// </summary>
        public static void WriteToStatusBar(string message)
        {
            //Make sure we have a reference to the status bar.            
            if (_statusBar == null)
            {
                return;
            }

            // Check to see if the status bar is frozen, if so do nothing.
            if (Microsoft.VisualStudio.ErrorHandler.Failed(_statusBar.IsFrozen(out var statusBarFrozen)) || Convert.ToBoolean(statusBarFrozen))
            {
                return;
            }

            // Display the message text in the status bar.
            _statusBar.SetText(message);
        }

        #endregion

        #region IAcfTreeNodeType Members


        public virtual Guid StyleDefault { get { return Guid.Empty; } }

        /// <summary>
        /// Defaults to StyleDefault, so a subclass that overrides only StyleDefault also changes
        /// the selected and expanded styles.
        /// </summary>
        public virtual Guid StyleSelected { get { return StyleDefault; } }

        public virtual Guid StyleExpanded { get { return StyleDefault; } }

        public IAcfTreeNodeService Service
        {
            get { return TreeSingleton.Instance.Service; }
        }

        public virtual int SortPriority { get { return NodeTypePriorities.Default; } }


        #endregion
        #region IAcfTreeNodeType Members

        public virtual void OnMSBuildInvoke(IMSBuildOptions option, IAcfSelection node)
        {
            // NO IMPLEMENTATION
        }

        #endregion
        #region overrides


        /// <summary>
        /// Compares by Guid against any IAcfTreeNodeType, so two instances of the same subclass are
        /// equal; GetHashCode uses the same Guid to stay consistent.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as IAcfTreeNodeType;
            return other != null && Guid.Equals(other.Guid);
        }

        public override int GetHashCode()
        {
            return Guid.GetHashCode();
        }
        #endregion

        #region "CALLBACK SHORTCUTs -- DONT LIKE MUCH"
        /// <summary>
        /// Only InvalidCastException is caught and shown in a message box; any other exception from
        /// the hook propagates to the caller.
        /// </summary>
        internal void CallParentBuild(AcfTreeNodeFactory factory, IAcfTreeNode parentNode, bool skipParent)
        {
            try
            {
                OnParentBuild(parentNode, factory);
            }
            catch (InvalidCastException ex)
            {
                MessageBox.Show(ex.ToString(), "Exception");
            }
        }

        internal void CallParentRefreshChild(AcfTreeNodeFactory factory, IAcfTreeNode parentNode)
        {
            try
            {
                OnParentRefreshChild(parentNode, factory);
            }
            catch (InvalidCastException ex)
            {
                MessageBox.Show(ex.ToString(), "Exception");
            }
        }
        #endregion



        #region **** PASTE ****

        protected virtual bool OnParentPasteQuery(IAcfPortFactory host, IAcfEnvelope envelope)
        {

            return false;
        }

        /// <summary>
        /// Returns the subclass hook's answer; the base hook always answers false.
        /// </summary>
        internal bool CallParentPasteQuery(IAcfPortFactory host, IAcfEnvelope envelope)
        {
            return OnParentPasteQuery(host, envelope);
        }


        protected virtual void OnParentPaste(AcfTreeNode nodeToPaste, IAcfPortFactory host, IAcfEnvelope envelope)
        {

        }

        internal void CallParentPaste(AcfTreeNode nodeToPaste, IAcfPortFactory host, IAcfEnvelope envelope)
        {
            OnParentPaste(nodeToPaste, host, envelope);
        }

        #endregion

        #region IServiceProvider Members

        /// <summary>
        /// Ignores instance state and delegates every lookup to the tree singleton's service
        /// provider.
        /// </summary>
        public object GetService(Type serviceType)
                {
                    return TreeSingleton.Instance.ServiceProvider.GetService(serviceType);
                }
        #endregion
    }
}
