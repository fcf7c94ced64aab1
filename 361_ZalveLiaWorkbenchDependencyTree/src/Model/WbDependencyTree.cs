/*
 * Root model of the dependency view for one variable. It owns a backward and a forward root item,
 * the list of variable instances created by the tree and its items, and the scope contexts that
 * colour items by scope. Setting the variable derives the scope name from its resource and
 * registers a variable instance. InitContexts must run once the items are in place: it colours the
 * contexts gathered so far and then builds the online management from every registered instance.
 * The tree also acts as the factory for new dependency items.
 */
namespace ZalveLia.Workbench.DependencyTree.Model
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Workbench.Aam.Dependencies;
    using ZalveLia.Workbench.Controls.Monitoring;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Controls;
    using System.Windows.Media;

    public class WbDependencyTree : ObservablePart, IWbDependencyTree, IAcfPartFactory
    {
        /// <summary>
        /// Variable is set before the root items so that ScopeName and the first variable instance
        /// already exist. Each root item needs Tree set before SymbolicElement, because that setter
        /// registers another variable instance through the tree.
        /// </summary>
        public WbDependencyTree(IAcfVariable variable)
        {
            this.Variable = variable;

            _backwardDependency = new WbDependencyTreeItem();
            _backwardDependency.Tree = this;
            _backwardDependency.SymbolicElement = variable;

            _forwardDependency = new WbDependencyTreeItem();
            _forwardDependency.Tree = this;
            _forwardDependency.SymbolicElement = variable;
        }

        public bool IsAllowCreatePart(Type objectType)
        {
            if (objectType == typeof(IWbDependencyItem))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only IWbDependencyItem is supported, and the new item has no Tree or Parent until it is
        /// added to another item's Dependencies.
        /// </summary>
        public ZalveLia.Acf.IAcfPart CreatePart(Type objectType)
        {
            if (objectType == typeof(IWbDependencyItem))
            {
                return CreateDependencyItem();
            }
            throw new ArgumentException("type not supported");
        }

		#region NewMethods
		public IWbDependencyItem CreateDependencyItem()
		{
			return new WbDependencyTreeItem();
		}

		#endregion

		#region Properties

		private IAcfVariable _variable;
        public IAcfVariable Variable 
        { 
            get 
            { 
                return _variable; 
            }
            private set
            {
                if (_variable != value)
                {
                    _variable = value;
                    this.NotifyPropertyChanged(() => Variable);

                    // The scope name is the full name of the first resource among the variable's
                    // thread elements, so the variable needs such a resource.
                    IAcfResource resource = _variable.GetThreadElements<IAcfResource>().FirstOrDefault();
                    this.ScopeName = resource.FullName;

                    _variableInstance = this.CreateVariableInstance(_variable);
                }
            }
        }

        private VariableInstance _variableInstance;
        public VariableInstance VariableInstance 
        {
            get
            {
                return _variableInstance;
            }
        }

        private readonly WbDependencyTreeItem _backwardDependency;
        public IWbDependencyItem BackwardDependency { get { return _backwardDependency; } }

        private readonly WbDependencyTreeItem _forwardDependency;
        public IWbDependencyItem ForwardDependency { get { return _forwardDependency; } }

        private string _scopeName;
        public string ScopeName 
        {
            get { return _scopeName; }
            set
            {
                if (_scopeName != value)
                {
                    _scopeName = value;

                    this.NotifyPropertyChanged(() => ScopeName);
                }
            }
        }

        private OnlineManagement _onlineSession;
        public OnlineManagement OnlineSession { get { return _onlineSession; } }
        

        private readonly Dictionary<IAcfVariable, VariableInstance> _variables = new Dictionary<IAcfVariable, VariableInstance>();
        public Dictionary<IAcfVariable, VariableInstance> Variables { get { return _variables; } }
        

        private readonly List<VariableInstance> _variableInstances = new List<VariableInstance>();
        public List<VariableInstance> VariableInstances { get { return _variableInstances; } }

        /// <summary>
        /// Every instance made here, whether by the tree or by its items, ends up in the list that
        /// InitContexts later hands to the online management.
        /// </summary>
        public VariableInstance CreateVariableInstance(IAcfVariable variable)
        {
            var instance = new VariableInstance(variable);

            VariableInstances.Add(instance);
            return instance;
        }

        private readonly SortedList<string, ItemContext> _contexts = new SortedList<string, ItemContext>();
        public SortedList<string, ItemContext> Contexts { get { return _contexts; } }
        
        
        /// <summary>
        /// Gets or creates the context for a scope name; the sorted list keeps the contexts ordered
        /// by key, and that order decides the colour order in InitContexts.
        /// </summary>
        public ItemContext GetContext(string name)
        {
            if (Contexts.ContainsKey(name))
            {
                return Contexts[name];
            }
            else
            {
                var context = new ItemContext(this);
                context.Name = name;

                Contexts.Add(context.Name, context);
                return context;
            }
        }

        /// <summary>
        /// Reading this property creates the context for the current scope if it does not exist
        /// yet.
        /// </summary>
        public ItemContext Context { get { return GetContext(this.ScopeName); } }

        public void InitContexts()
        {
            int id = 0;
            // The tree's own scope takes the first colour and is disabled; the context keyed by
            // the empty name is renamed Constants but stays stored under its empty key.
            var context = GetContext(this.ScopeName);
            context.BackgroundColor = _colors[id++];
            context.IsEnable = false;
            var constantContext = GetContext("");
            constantContext.Name = "Constants";
            constantContext.BackgroundColor = _colors[id++];

            // Setting the roots' scope names makes them look up their contexts now.
            this.BackwardDependency.ScopeName = this.ScopeName;
            this.ForwardDependency.ScopeName = this.ScopeName;

            // The remaining contexts take colours in sorted key order; past the end of the colour
            // array the colours repeat from the start.
            foreach (var c in Contexts.Values)
            {
                if (c != context && c != constantContext)
                {
                    // With thirteen colours the first other context gets id 2, and the twelfth
                    // gets id 13, which maps back to index 0.
                    c.BackgroundColor = _colors[id++ % _colors.Length];
                }
            }

            // Monitoring is built last, from all instances registered so far, with the variable's
            // full name as the context name prefix.
            this._onlineSession = new OnlineManagement(this.VariableInstances, this.Variable.FullName);
        }

        private readonly Color[] _colors = new Color[] {
            Colors.LightSteelBlue, Colors.Beige, Colors.LightSlateGray, Colors.CornflowerBlue, 
            Colors.CadetBlue, Colors.SlateGray, Colors.DodgerBlue, Colors.Lavender, Colors.DarkBlue, 
            Colors.DarkSeaGreen, Colors.Cornsilk, Colors.LimeGreen,Colors.LightGreen, 
        };
        #endregion
    }
}
