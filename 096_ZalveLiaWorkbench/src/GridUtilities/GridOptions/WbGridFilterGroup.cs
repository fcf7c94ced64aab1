using System.Collections.Generic;
using ZalveLia.Workbench.Aam.Dictionary;

namespace ZalveLia.Workbench.GridUtilities.GridOptions
{
    /// <summary>
    /// Defines a grouping of filter expressions. All expressions within the group are applied in conjunction 
    /// based on the filter unifier and operator defined in each expression. 
    /// </summary>
    public class WbGridFilterGroup : WbGridFilterExpression, IWbGridFilterGroup
    {
        public List<IWbGridFilterExpression> Children
        {
            get { return _children; }
            set { _children = value; }
        }

        private List<IWbGridFilterExpression> _children = new List<IWbGridFilterExpression>();
    }
}
