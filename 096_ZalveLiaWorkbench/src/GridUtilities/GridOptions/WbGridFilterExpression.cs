/*
 * Models one node of a filter tree: a field, a value and an operator, optional left and right
 * sub-expressions with their unifiers, and a link to a Parent group. Groups derive from this
 * class, so IsFilterExpression tells plain expressions from groups. The position helpers read the
 * Parent's Children list, and nothing here sets Parent when a node is added to that list.
 */
using System;
using ZalveLia.Acf;
using ZalveLia.Workbench.Aam.Dictionary;

namespace ZalveLia.Workbench.GridUtilities.GridOptions
{
    /// <summary>
    /// Defines a single expression. Can be used as a complex filter when added 
    /// as a child to a root node. 
    /// </summary>
    public class WbGridFilterExpression : AcfPart, IWbGridFilterExpression
    {
        /// <summary>
        /// Starts at None, so a new expression carries no comparison until one is assigned.
        /// </summary>
        private WbGridFilterOperator _operator = WbGridFilterOperator.None;
        public IWbGridFilterGroup Parent { get; set; } 
        
        public string Field { get; set; }

        public object Value { get; set; }

        public WbGridFilterOperator Operator
        {
            get { return _operator; }
            set { _operator = value; }
        }

        public IWbGridFilterExpression LeftHandExpression { get; set; }
        public IWbGridFilterExpression RightHandExpression { get; set; }

        /// <summary>
        /// Both unifiers start as Empty rather than null.
        /// </summary>
        private WbGridFilterUnifier _leftHandUnifier = WbGridFilterUnifier.Empty;
        public WbGridFilterUnifier LeftHandUnifier
        {
            get { return _leftHandUnifier; }
            set { _leftHandUnifier = value; }
        }

        private WbGridFilterUnifier _rightHandUnifier = WbGridFilterUnifier.Empty;
        public WbGridFilterUnifier RightHandUnifier
        {
            get { return _rightHandUnifier; }
            set { _rightHandUnifier = value; }
        }

        public bool IsFilterExpression
        {
            // True for plain expressions and false for WbGridFilterGroup and any subclass of it,
            // because the is test also matches derived types.
            get { return !(this is WbGridFilterGroup); }
        }

        public bool IsRootExpression
        {
            get
            {
                // Parent is only set from outside, so a node placed in a group's Children without
                // setting Parent still counts as root.
                return Parent == null;
            }
        }

        public bool IsLastParentGroupExpression
        {
            get
            {
                if (Parent == null)
                {
                    return false;
                }

                // The Contains check is needed: on an empty Children list IndexOf gives -1 and
                // Count - 1 is also -1, so without it a node not in the list would report true.
                if (Parent.Children.Contains(this))
                {
                    var index = Parent.Children.IndexOf(this);
                    // Example: with three children, only the child at index 2 returns true.
                    return index == Parent.Children.Count - 1; 
                }

                return false; 
            }
        }
    }
}
