using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Workbench.Aam.SpyList;
using ZalveLia.Workbench.SpyList.Globalization;

namespace ZalveLia.Workbench.SpyList
{
    /// <summary>
    /// The workbench's spy lists, offered as <see cref="SWbSpyListService"/>: named lists, each holding the
    /// variables and variable accesses added to it, in the order they were added. Two lists never share a name.
    /// The active list is the one last created or added to; the first one made without a name gets the default
    /// name (<see cref="ResSpyList.DefaultSpyListName"/>).
    /// </summary>
    public class WbSpyListService : SWbSpyListService, IWbSpyListService
    {
        private readonly object _syncRoot = new object();
        private readonly List<string> _names = new List<string>();
        private readonly Dictionary<string, List<object>> _lists = new Dictionary<string, List<object>>();
        private string _activeName;

        public object SyncRoot
        {
            get { return _syncRoot; }
        }

        public bool AddToSpyListWindow(string spyListName, IEnumerable<IAcfVariable> variables)
        {
            return Add(spyListName, variables);
        }

        public bool AddToSpyListWindow(IEnumerable<IAcfVariable> variables)
        {
            return Add(null, variables);
        }

        public bool AddToSpyListWindow(string spyListName, IEnumerable<IAcfVariableAccess> expressions)
        {
            return Add(spyListName, expressions);
        }

        public bool AddToSpyListWindow(IEnumerable<IAcfVariableAccess> expressions)
        {
            return Add(null, expressions);
        }

        public IEnumerable<string> GetSpyListNames()
        {
            lock (_syncRoot)
            {
                return _names.ToList();
            }
        }

        /// <summary>
        /// What the named list holds (its variables and variable accesses), in the order added; empty when
        /// there is no list of that name.
        /// </summary>
        public IEnumerable<object> GetSpyListVariables(string spyListName)
        {
            lock (_syncRoot)
            {
                List<object> list;
                return _lists.TryGetValue(spyListName, out list) ? list.ToList() : new List<object>();
            }
        }

        /// <summary>
        /// Adds the items to the named list, or to the active one when no name is given; the list is made when
        /// it doesn't exist, and becomes the active one.
        /// </summary>
        private bool Add(string spyListName, IEnumerable<object> items)
        {
            lock (_syncRoot)
            {
                string name = spyListName ?? _activeName ?? ResSpyList.DefaultSpyListName;
                List<object> list;
                if (!_lists.TryGetValue(name, out list))
                {
                    list = new List<object>();
                    _lists.Add(name, list);
                    _names.Add(name);
                }
                list.AddRange(items);
                _activeName = name;
                return true;
            }
        }
    }
}
