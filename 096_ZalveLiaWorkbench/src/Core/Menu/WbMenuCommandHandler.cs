/*
 * Holds the delegates the menu code calls for one item id: CreateDynamicCommands expands a dynamic
 * item's template command into concrete commands, Query sets a command's flags before it is shown,
 * and Invoke runs the command. Any delegate may be null, and FillMenuItems and
 * WbMenuCommandItemInstance.Invoke check each one before calling it.
 */
using System;
using System.Collections.Generic;
using ZalveLia.Workbench.Aam.Core.Menu;


namespace ZalveLia.Workbench.Core.Menu
{
    public class WbMenuCommandHandler : IWbMenuCommandHandler
    {
        private       IWbMenuItem                                     _item;
        /// <summary>
        /// Receives a template command that already carries MenuTag and MenuItemTag; only results
        /// that are WbMenuCommand instances are kept.
        /// </summary>
        private       Func<IWbMenuCommand, IEnumerable<IWbMenuCommand>> _createDynamicCommands;
        private       Action<IWbMenuCommand>                            _invoke;
        private       Action<IWbMenuCommand>                            _query;


        public IWbMenuItem Item
        {
            get
            {
                return ( _item );
            }
            set
            {
                _item = value;
            }
        }



        public Func<IWbMenuCommand, IEnumerable<IWbMenuCommand>> CreateDynamicCommands
        {
            get
            {
                return ( _createDynamicCommands );
            }
            set
            {
                _createDynamicCommands = value;
            }
        }



        public Action<IWbMenuCommand> Invoke
        {
            get
            {
                return ( _invoke );
            }
            set
            {
                _invoke = value;
            }
        }



        public Action<IWbMenuCommand> Query
        {
            get
            {
                return ( _query );
            }
            set
            {
                _query = value;
            }
        }
    }
}
