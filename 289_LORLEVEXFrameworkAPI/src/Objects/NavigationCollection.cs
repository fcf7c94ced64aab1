/*
 * Builds a tree of navigation entries for the API layer. Each instance owns one NavCollection,
 * created empty in the constructor, and the Add overloads append to it the inner item of a
 * dashboard, workspace or nested collection wrapper. Nesting a collection goes through that
 * collection's NavCollection getter, which copies its ModalEventScopeIdentifier onto the inner
 * object at that moment. The internal search methods walk the same tree depth-first and recurse
 * into nested NavCollection items. One search finds the entry whose WorkSpaceVm is a given object,
 * and the other gathers all view models of a type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using LORLEVEX.Framework.BuisnessObjects;
using LORLEVEX.Framework.Contracts.BuisnessObjects.AbstractClasses;


namespace LORLEVEX.Framework.API.Objects
{
    public class NavigationCollection
    {
        #region Fields

        private string m_name;

        private bool m_isDefault;

        private object m_viewModel;

        private NavCollection m_navCollection;

        #endregion

        #region Public Properties

        /// <summary>
        /// Setting this does not touch the inner NavCollection; the value is copied there only when
        /// the NavCollection getter runs.
        /// </summary>
        internal Guid ModalEventScopeIdentifier { get; set; }
        internal NavCollection NavCollection 
        {
            get
            {
                // This runs on every read, so the inner object carries the latest identifier
                // whenever it is handed out, for example when this collection is nested in another
                // or turned into a view model.
                m_navCollection.ModalEventScopeIdentifier = ModalEventScopeIdentifier;
                return m_navCollection;
            }
        }
        #endregion

        #region Constructors

        public NavigationCollection(string name, object viewModel, bool isDefault)
        {
            this.m_name = name;
            this.m_isDefault = isDefault;
            this.m_viewModel = viewModel;
            // The item list starts empty, and the chained constructors pass a null view model,
            // false for isDefault, or both.
            m_navCollection = new NavCollection(m_name, new ObservableCollection<NavItem>(), this.m_viewModel, this.m_isDefault);
        }

        public NavigationCollection(string name, bool isDefault)
            : this(name, null, isDefault)
        { }

        public NavigationCollection(string name)
            : this(name, null, false)
        { }

        public NavigationCollection(string name, object viewModel)
            : this(name, viewModel, false)
        { }

        #endregion

        #region Methods

        #region NavigationDashboard

        /// <summary>
        /// Adds the specified navigation dashboard into the NavigationCollection.
        /// </summary>
        public void Add(NavigationDashboard navigationDashboard)
        {
            m_navCollection.NavItemCollection.Add(navigationDashboard.NavDashboard);
        }

        #endregion

        #region NavigationCollection

        /// <summary>
        /// Adds the specified navigation collection nested into the this NavigationCollection.
        /// </summary>
        public void Add(NavigationCollection navigationCollection)
        {
            // This reads the child's NavCollection getter, so the child's current
            // ModalEventScopeIdentifier is copied now, and later changes reach its inner object
            // only on its next read.
            m_navCollection.NavItemCollection.Add(navigationCollection.NavCollection);
        }

        #endregion

        #region NavigationWorkspace

        /// <summary>
        /// add the given navigation workspace.
        /// </summary>
        public void Add(NavigationWorkSpace navigationWorkSpace)
        {
            m_navCollection.NavItemCollection.Add(navigationWorkSpace.NavWorkspace);
        }

        #endregion 

        #region FindNavItemBasedOnWorkspace

        internal NavItem FindNavItemBasedOnWorkspace(object workspace)
        {
            // The search starts at the root through the getter, which also refreshes the root's
            // ModalEventScopeIdentifier.
            return FindNavItemBasedOnWorkspace(workspace, NavCollection);
        }

        /// <summary>
        /// Finds the nav item baed on the given viewmodel.
        /// </summary>
        private NavItem FindNavItemBasedOnWorkspace(object workspace, NavCollection navCollection)
        {
            NavItem result = null;
            foreach (NavItem abstractClass in navCollection.NavItemCollection)
            {
                if (abstractClass is NavDashboard && ((NavDashboard)abstractClass).WorkSpaceVm == workspace)
                {
                    result = abstractClass;
                }
                else if (abstractClass is NavWorkspace && ((NavWorkspace)abstractClass).WorkSpaceVm == workspace)
                {
                    result = abstractClass;
                }
                else if (abstractClass is NavCollection)
                {
                    // A nested collection's answer overwrites result, and if it is null the loop
                    // goes on with the next sibling. The search is therefore depth-first and
                    // returns the first match in item order. Example: for items [workspace vm1,
                    // collection [dashboard vm2]] and vm2, the first item fails, the recursion
                    // returns the dashboard, and it is returned at once.
                    result = FindNavItemBasedOnWorkspace(workspace, abstractClass as NavCollection);
                }

                if (result != null)
                {
                    return result;
                }
            }
            // This is null when nothing in this collection or below it matches, which includes an
            // empty collection.
            return result;
        }

        #endregion 

        #region FindNavItemsForGivenType

        internal ICollection<T1> FindNavItemsForGivenType<T1>()
        {
            return FindNavItemsForGivenType<T1>(NavCollection);
        }

        /// <summary>
        /// Finds the view models of the given type in the given collection and its nested collections.
        /// </summary>
        private ICollection<T1> FindNavItemsForGivenType<T1>(NavCollection navCollection) 
        {
            List<T1> result = new List<T1>();
            foreach (NavItem abstractClass in navCollection.NavItemCollection)
            {
                T1 temp = default(T1);
                
                NavDashboard navDashBoardTItem = abstractClass as NavDashboard;
                // A dashboard's view model is collected only when it is a T1 and TryChangeType
                // gives back a non-null value; workspaces are handled the same way below.
                if (navDashBoardTItem != null && navDashBoardTItem.WorkSpaceVm is T1)
                {
                    temp = TryChangeType<T1>(navDashBoardTItem.WorkSpaceVm);
                    if (temp != null) result.Add(temp);
                }

                NavWorkspace navWorkSpaceTItem = abstractClass as NavWorkspace;
                if (navWorkSpaceTItem != null && navWorkSpaceTItem.WorkSpaceVm is T1)
                {
                    temp = TryChangeType<T1>(navWorkSpaceTItem.WorkSpaceVm);
                    if (temp!=null) result.Add(temp);
                }

                // Nested results are appended right after the entries already found in this
                // collection, which keeps depth-first item order.
                if (abstractClass is NavCollection)
                {
                    result.AddRange(FindNavItemsForGivenType<T1>(abstractClass as NavCollection));
                }
            }
            return result;
        }

        private T1 TryChangeType<T1>(object item)
        {
            T1 result = default(T1);
            // GetInterface looks up an interface by the name typeof(T1).ToString() returns, so the
            // cast happens only when T1 is an interface the item's type implements. For any other
            // T1 the default value is returned, and the caller drops it when it is null. The item
            // is non-null here because callers first check is T1, which is false for null.
            if(item.GetType().GetInterface(typeof(T1).ToString()) != null)
            {
                result = (T1) item;
            }
            return result;
        }

        #endregion 

        #endregion 
    }
}
