/*
 * Holds what is currently selected as a bundle of references: a tree node, a tag, and typed slots
 * for solution, project, cam project, library, configuration, resource and POU. Assigning Element
 * fills in whichever typed slots the element implements and leaves the other slots unchanged.
 * Clone gives a shallow copy, and Dispose drops every reference once.
 */
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.ProjectType.Concrete
{
    public class AcfSelection : IAcfSelection
    {
        private IAcfTreeNode _node;
        private IAcfSolution _solution;
        private IAcfProject _project;
        private IAcfCamProject _camProject;
        private IAcfLibrary _library;
        private IAcfGroup _configurationGroup;
        private IAcfConfiguration _configuration;
        private IAcfGroup _resourceGroup;
        private IAcfResource _resource;
        private IAcfPou _pou;
        private object _tag;

        private IAcfElement _component;
        private bool _isDisposed;

        #region Clone

        public IAcfSelection Clone()
        {
            // This is a shallow copy: both selections share the same node, element and tag
            // objects. The disposed flag is not copied, so a clone of a disposed selection starts
            // undisposed with all fields null.
            return new AcfSelection
                   {
                       _node = _node,
                       _solution = _solution,
                       _project = _project,
                       _camProject = _camProject,
                       _library = _library,
                       _configurationGroup = _configurationGroup,
                       _configuration = _configuration,
                       _resourceGroup = _resourceGroup,
                       _resource = _resource,
                       _pou = _pou,
                       _tag = _tag,
                       _component = _component,
                   };
        }

        #endregion

        #region Selection, copy from acf.sel and acf.Browsable.sel

        public IAcfTreeNode Node
        {
            get { return _node; }
            set { _node = value; }
        }

        public IAcfSolution Solution
        {
            get { return _solution; }
        }

        public IAcfProject Project
        {
            get { return _project; }
            set { _project = value; }
        }

        public IAcfCamProject CamProject
        {
            get { return _camProject; }
        }

        public IAcfLibrary Library
        {
            get { return _library; }
        }

        public IAcfConfiguration Configuration
        {
            get { return _configuration; }
        }

        public IAcfResource Resource
        {
            get { return _resource; }
        }

        public IAcfPou Pou
        {
            get { return _pou; }
        }

        public IAcfElement Element
        {
            get { return _component; }
            // Only slots whose interface the element implements are overwritten. For example,
            // assigning a POU element updates the POU slot and keeps the earlier project and
            // solution. A single element implementing several interfaces fills several slots.
            // Assigning null changes nothing but the element itself.
            set
            {
                _component = value;
                TrySetValue(_component, ref _solution);
                TrySetValue(_component, ref _project);
                TrySetValue(_component, ref _camProject);
                TrySetValue(_component, ref _library);
                TrySetValue(_component, ref _configuration);
                TrySetValue(_component, ref _resource);
                TrySetValue(_component, ref _pou);
            }
        }

        #region utilities

        /// <summary>
        /// The class constraint makes the `as` cast valid; when the component is not a T, the slot
        /// is left unchanged.
        /// </summary>
        private void TrySetValue<T>(IAcfElement component, ref T data) where T : class, IAcfElement
        {
            if (component is T)
            {
                data = component as T;
            }
        }

        #endregion utilities

        #endregion Selection, copy from acf.sel and acf.Browsable.sel

        public object Tag
        {
            get { return _tag; }
            set { _tag = value; }
        }

        #region dispose implementation

        public void Dispose()
        {
            // Repeated calls do nothing after the first.
            if (_isDisposed) { return; }
            _node = null;
            _solution = null;
            _project = null;
            _camProject = null;
            _library = null;
            _configurationGroup = null;
            _configuration = null;
            _resourceGroup = null;
            _resource = null;
            _pou = null;
            _tag = null;
            _component = null;
            _isDisposed = true;
        }

        #endregion
    }
}
