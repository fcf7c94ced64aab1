/*
 * Wraps a NavWorkspace for API callers. SplatEnabled reads and writes the inner object directly,
 * and an IsSelected change raised by the inner object is raised again by this wrapper so its own
 * listeners see it.
 */
using System.ComponentModel;
using LORLEVEX.Framework.BuisnessObjects;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.Framework.API.Objects
{
    public class NavigationWorkSpace : NotifyPropertyChanged
    {
        #region Fields

        private NavWorkspace m_theWorkspace;

        #endregion

        #region Public Properties

        internal NavWorkspace NavWorkspace
        {
            get { return m_theWorkspace; }
        }

        public bool SplatEnabled
        {
            get 
            {
                return m_theWorkspace.SplatEnabled;
            }
            set
            {
                m_theWorkspace.SplatEnabled = value;
            }
        }

        #endregion

        #region Constructors
       
        public NavigationWorkSpace(string name, object viewModel, bool isDefault)
        {
            m_theWorkspace = new NavWorkspace(name, viewModel, isDefault);
            // The handler is attached in the main constructor, which the two-argument constructor
            // chains to, so every instance relays IsSelected.
            m_theWorkspace.PropertyChanged += Workspace_PropertyChanged;
        }

        void Workspace_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to any other property of the inner workspace are not passed on.
            if (e.PropertyName == "IsSelected")
            {
                RaisePropertyChanged("IsSelected");
            }
        }

        public NavigationWorkSpace(string name, object viewModel)
            : this(name, viewModel, false)
        { }
        
        #endregion
    }
}
