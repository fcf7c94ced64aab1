/*
 * A tree node kept hidden, whose caption and unique id come from the variable in its selection
 * tag.
 */
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Workbench.Aam;

namespace ZalveLia.Workbench.DependencyTree
{
    ///<summary>
    /// Dependency tree node
    ///</summary>
    public class DependencyTreeNode : AcfTreeNode
    {
        /// <summary>
        /// Hiding after the base call means the node ends up invisible whatever base PostInit set.
        /// </summary>
        public override void PostInit()
        {
            // Ancestor call.
            base.PostInit();
            
            // Not visible.
            Visible = false;
        }
        
        public override object GetPropertyObject()
        {
            // Hm...
            return null;
        }
        
        public override string Caption
        {
            get
            {
                var variable = Selection.Tag as IAcfVariable;
                if (variable != null)
                {
                    return variable.GetReferenceName();
                }

                return "Dependency";
            }
        }

        /// <summary>
        /// Example: a variable with reference name "X" gives "Dependency_X"; without a variable,
        /// Caption and UniqueId both fall back to "Dependency".
        /// </summary>
        public override string UniqueId
        {
            get
            {
                var variable = Selection.Tag as IAcfVariable;
                if (variable != null)
                {
                    return "Dependency_" + variable.GetReferenceName();
                }

                return "Dependency";
            }
        }
    }
}
