/*
 * Carries the details of a selected tree item inside a WPF routed event: DIBRoutedEventArgs wraps
 * a DIBItemSelectionContext holding the item's name, parent name, type and element.
 */
using System.Windows;

namespace SELDALOR.CrossReferenceBrowserPackage.DIB
{
    public class DIBRoutedEventArgs : RoutedEventArgs
    {
        private DIBItemSelectionContext _dibItemSelectionContext;

        public DIBItemSelectionContext DIBItemSelectionContext
        {
            get { return _dibItemSelectionContext; }
        }

        public DIBRoutedEventArgs(DIBItemSelectionContext context)
        {
            _dibItemSelectionContext = context;
        }

    }

    /// <summary>
    /// Cannot be changed once built: every value is set in the constructor and exposed only through
    /// get-only properties.
    /// </summary>
    public  class DIBItemSelectionContext
    {
        private string _selectedItemName;
        private string _selectedItemParentName;
        private ZalveLia.Acf.IAcfElement _objectContext;
        private string _selectedItemType;

        public ZalveLia.Acf.IAcfElement ObjectContext
        {
            get { return _objectContext;}
        }


        public string SelectedItemName
        {
            get { return _selectedItemName; }
        }

        public string SelectedItemParentName
        {
            get { return _selectedItemParentName; }
        }

        public string  SelectedItemType
        {
            get { return _selectedItemType; }
        }

        public DIBItemSelectionContext(string itemName, string parentName, object context, string type)
        {
            _selectedItemName = itemName;
            _selectedItemParentName = parentName;
            // The as cast yields null when context is null or is not an IAcfElement, so
            // ObjectContext can be null, for example for leaves created without a context.
            _objectContext = context as ZalveLia.Acf.IAcfElement;
            _selectedItemType = type;
        }
    }
}
