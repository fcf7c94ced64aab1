using System;
using System.Collections;
using System.ComponentModel;

namespace JALROTIX.PanelDeviceLibrary.Designtime.TypeConverters
{
    /// <summary>
    /// Orders grid properties by their PropertyOrder value, then by name.
    /// </summary>
    public class PropertySorter : ExpandableObjectConverter
    {
        /// <summary>
        /// Indicates whether this object supports properties
        /// </summary>
        /// <returns>Always return true since we support properties</returns>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Sorts the properties of the object
        /// </summary>
        /// <returns>PropertyDescriptorCollection containing sorted properties</returns>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, Object value, Attribute[] attributes)
        {

            // First get all the properties
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(value, attributes);

            // create an array list to store the PropertyComparePair objects
            ArrayList orderArray = new ArrayList();
            foreach (PropertyDescriptor pd in pdc)
            {
                // get the order of the current property by looking up it's PropertyOrder attribute
                Attribute attr = pd.Attributes[typeof(PropertyOrderAttribute)];
                // A property without the attribute gets order 0, so it sorts among any properties
                // that declare order 0, alphabetically by name.
                if (attr != null)
                {
                    PropertyOrderAttribute poa = (PropertyOrderAttribute)attr;
                    // and add the pair to the list
                    orderArray.Add(new PropertyOrderPair(pd.Name, poa.Order));
                }
                else
                {
                    // if the poperty didn't have a PropertyOrder attribute, sort alphabetically
                    orderArray.Add(new PropertyOrderPair(pd.Name, 0));
                }
            }
            // sort the comparison pairs
            orderArray.Sort();
            // we're going to replace the alphabetical sorting with the order sorting
            ArrayList propertyNames = new ArrayList();
            // The names are passed in sorted order so the collection follows it instead of the
            // grid's default alphabetical order.
            foreach (PropertyOrderPair pair in orderArray)
            {
                propertyNames.Add(pair.Name);
            }
            // sort the PropertyDescriptorCollection according to the order of the names in the array
            return pdc.Sort((string[])propertyNames.ToArray(typeof(string)));
        }
    }

    /// <summary>
    /// An attribute to indicate the order in which a property is sorted
    /// </summary>
    [System.AttributeUsage(System.AttributeTargets.Property)]
    public class PropertyOrderAttribute : System.Attribute
    {
        /// <summary>
        /// Lower values appear higher in the grid.
        /// </summary>
        private readonly int _order;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="order">property order</param>
        public PropertyOrderAttribute(int order)
        {
            _order = order;
        }

        /// <summary>
        /// Property order
        /// </summary>
        public int Order
        {
            get { return _order; }
        }
    }

    /// <summary>
    /// A class that stores a property name and it's order in the grid.
    /// </summary>
    public class PropertyOrderPair : IComparable
    {
        private readonly int _order;
        private readonly string _name;

        /// <summary>
        /// Property Name
        /// </summary>
        public string Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name">property name</param>
        /// <param name="order">property order</param>
        public PropertyOrderPair(string name, int order)
        {
            _order = order;
            _name = name;
        }

        /// <summary>
        /// Compares this pair to another pair.  This is used to support the sorting code.
        /// </summary>
        /// <param name="obj">Pair to compare to</param>
        public int CompareTo(Object obj)
        {
            // The argument must be a PropertyOrderPair; any other type throws an invalid cast.
            int otherOrder = ((PropertyOrderPair)obj)._order;
            // Equal orders fall back to the name comparison, so 2/"B" sorts before 2/"C", and both
            // come after 1/"Z".
            if (otherOrder == _order)
            {
                // if the orders are the same sort alphabetically
                string otherName = ((PropertyOrderPair)obj)._name;
                return String.Compare(_name, otherName);
            }
            else if (otherOrder > _order)
            {
                return -1;
            }
            return 1;
        }
    }
}
