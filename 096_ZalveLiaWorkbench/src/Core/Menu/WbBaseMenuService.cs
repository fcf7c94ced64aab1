using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZalveLia.Workbench.Aam.Core.Menu;

namespace ZalveLia.Workbench.Core.Menu
{
    /// <summary>
    /// Defines an interface that provides services related to the main and a contextual menu.
    /// </summary>
    public class WbBaseMenuService: IWbMenuService
    {
        /// <summary>
        /// Initialize a new instance of the <see cref="WbBaseMenuService"/> class.
        /// </summary>
        public WbBaseMenuService(WbGlobalMenuService globalMenuService, WbBaseMenuService parent)
        {
            _globalMenuService = globalMenuService;
            _parent = parent;
        }

        /// <summary>
        /// Gets the parent
        /// </summary>
        public WbBaseMenuService Parent
        {
            get { return _parent; }
        }

        /// <summary>
        /// Gets the command handler for the specified id.
        /// </summary>
        /// <param name="commandId">The command id.</param>
        /// <returns>The <see cref="ZalveLia.Workbench.Aam.Core.Menu.IWbMenuCommandHandler"/> instance associated with the given id, if it exists; otherwise <c>null</c>.</returns>
        public IWbMenuCommandHandler TryGetHandler(string commandId)
        {
            // Looks only in this service's own table, not in the parent.
            WbMenuCommandHandler handler;
            _commandHandlers.TryGetValue(commandId, out handler);
            return handler;
        }

        /// <summary>
        /// Gets the command handler for the specified id.
        /// </summary>
        /// <param name="commandId">The command id.</param>
        /// <returns>The <see cref="ZalveLia.Workbench.Aam.Core.Menu.IWbMenuCommandHandler"/> instance associated with the given id, if it exists; otherwise a new empty handler.</returns>
        public IWbMenuCommandHandler GetHandler(string commandId)
        {
            // Creates and stores an empty handler on first request, so later calls with the same
            // id return the same instance.
            WbMenuCommandHandler handler;
            _commandHandlers.TryGetValue(commandId, out handler);
            if (handler == null)
            {
                handler = new WbMenuCommandHandler();
                _commandHandlers.Add(commandId, handler);
            }
            return handler;
        }

        /// <summary>
        /// Gets the command handler for the specified id.
        /// </summary>
        /// <param name="commandId">The command id.</param>
        /// <param name="createDynamic">The action used to set the <see cref="ZalveLia.Workbench.Aam.Core.Menu.IWbMenuCommandHandler.CreateDynamicCommands">CreateDynamicCommands</see> delegate</param>
        /// <param name="query">The action used to set the <see cref="ZalveLia.Workbench.Aam.Core.Menu.IWbMenuCommandHandler.Query">Query</see> delegate</param>
        /// <param name="invoke">The action used to set the <see cref="ZalveLia.Workbench.Aam.Core.Menu.IWbMenuCommandHandler.Invoke">Invoke</see> delegate</param>
        /// <returns>The <see cref="ZalveLia.Workbench.Aam.Core.Menu.IWbMenuCommandHandler"/> instance associated with the given id, if it exists; otherwise a new empty handler.</returns>
        public IWbMenuCommandHandler GetHandler(string commandId, Func<IWbMenuCommand, IEnumerable<IWbMenuCommand>> createDynamic, Action<IWbMenuCommand> query, Action<IWbMenuCommand> invoke)
        {
            // Overwrites all three delegates on the shared handler. Passing null clears a delegate
            // set earlier.
            var handler = GetHandler(commandId);
            handler.CreateDynamicCommands = createDynamic;
            handler.Query = query;
            handler.Invoke = invoke;
            return handler;
        }

        /// <summary>
        /// Create a <see cref="IWbLocalMenuService"/> object initialized base on the current menu.
        /// </summary>
        /// <returns><see cref="IWbLocalMenuService"/> object</returns>
        public IWbLocalMenuService CreateLocalMenuService()
        {
            return new WbLocalMenuService(_globalMenuService, this);
        }

        /// <summary>
        /// Gets the key bindings.
        /// </summary>
        public Dictionary<string, Keys[]> KeyBindings => _keyBindings;

        /// <summary>
        /// Adds the key binding.
        /// </summary>
        /// <param name="commandID">The command ID.</param>
        /// <param name="keys">The keys.</param>
        public void AddKeyBinding(string commandID, Keys[] keys)
        {
            // Replaces any keys already bound to the same command id.
            KeyBindings[commandID] = keys;
        }

        /// <summary>
        /// Gets the key bindings.
        /// </summary>
        public IDictionary<string, Keys[]> GetKeyBindings()
        {
            // STEP 1 : get parent key bindings
            IDictionary<string, Keys[]> keyBindings = null;
            // The chain is walked from the root down, so a child's binding overrides its parent's
            // binding for the same command id.
            if (_parent != null)
            {
                keyBindings = _parent.GetKeyBindings();
            }
            else
            {
                keyBindings = new Dictionary<string, Keys[]>();
            }
            // STEP 2 : add own key bindings (replace existing if any)
            foreach (var item in KeyBindings)
            {
                keyBindings[item.Key] = item.Value;
            }
            return keyBindings;
        }

        protected WbGlobalMenuService _globalMenuService;
        private WbBaseMenuService _parent;
        private Dictionary<string, Keys[]> _keyBindings = new Dictionary<string, Keys[]>();
        private Dictionary<string, WbMenuCommandHandler> _commandHandlers = new Dictionary<string, WbMenuCommandHandler>();


    }
}
