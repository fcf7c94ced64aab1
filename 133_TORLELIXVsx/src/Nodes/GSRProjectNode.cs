/*
 * Tree node for the GSR project that offers no property object and keeps the base label editing.
 */
using System.Windows;
using TORLELIX.Vsx.Globalization;
using ZalveLia.Acf.ProjectType.TreeNodes;

namespace TORLELIX.Vsx.Nodes
{
    public class GSRProjectNode : NodeProject
    {
        #region Constructors

        public GSRProjectNode()
        {
        }

        #endregion Constructors

        /// <summary>
        /// Returning null gives this node no property object.
        /// </summary>
        public override object GetPropertyObject()
        {
            return null;
        }

        public override void SetEditLabel(string label)
        {
            base.SetEditLabel(label);
        }
    }
}
