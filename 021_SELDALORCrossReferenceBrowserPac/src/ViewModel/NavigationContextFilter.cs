/*
 * Holds a symbolic element and an access name, both fixed by the constructor.
 * CrossReferenceRowViewModel.PassesNavigationContextFilter keeps a row only when the complex root
 * symbol of the row's referred element is this Element.
 */
using ZalveLia.Acf;

namespace SELDALOR.CrossReferenceBrowserPackage.ViewModel
{
    /// <summary>
    /// Class containing information used for filtering based on the 
    /// navigation context.
    /// </summary>
    public class NavigationContextFilter
    {        
        private IAcfSymbolicElement _element;                
        private string _contextAccessName;
        /// <summary>
        /// That comparison uses != on interface-typed values, so it matches by reference identity,
        /// not by name.
        /// </summary>
        public IAcfSymbolicElement Element
        {
            get { return _element; }
        }        
        public string ContextAccessName
        {
            get { return _contextAccessName; }
        }

        // NavigationContextFilter constructor.
        public NavigationContextFilter(IAcfSymbolicElement element, string contextAccessName)
        {
            _element = element;            
            _contextAccessName = contextAccessName;
        }
    }
}
